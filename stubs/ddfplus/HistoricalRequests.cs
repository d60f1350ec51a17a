// Stand-in for the history request classes of the ddfplus client library (ddfplus.Historical.Client),
// which no registry serves. Only the members that 010_bcapi's request classes use: the requested
// symbol, the FormT switch of minute requests, and the end-of-day request built from EODData.
namespace ddfplus
{
    /// <summary>Base of the history requests: the symbol a request asks for.</summary>
    public abstract class HistoricalRequest
    {
        public string Symbol { get; set; }
    }
}

namespace ddfplus.Historical.Client
{
    public class TickRequest : HistoricalRequest
    {
    }

    public class MinuteRequest : HistoricalRequest
    {
        /// <summary>Asks for the minute bars in the "T" form (with trade time).</summary>
        public bool FormT { get; set; }
    }

    public class NearbyMinuteRequest : MinuteRequest
    {
    }

    /// <summary>What an end-of-day request asks for.</summary>
    public class EODData
    {
        public string Symbol { get; set; }
    }

    public class EODRequest : HistoricalRequest
    {
        public EODRequest(EODData data)
        {
            Data = data;
            Symbol = data?.Symbol;
        }

        public EODData Data { get; }
    }
}
