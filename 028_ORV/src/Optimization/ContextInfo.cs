/*
 * Holds the data feed, exchange, resolution and symbol strings that describe one market data
 * context.
 */
namespace Optimization
{
    public class ContextInfo
    {
        public string DataFeed { get; set; }
        public string Exchange { get; set; }
        public string ResolutionName { get; set; }
        public string ResolutionSizeId { get; set; }
        public string Symbol { get; set; }
    }
}
