/*
 * JSON shape for a strategy: its ID under "strategyID" and its details under "info".
 */
using Newtonsoft.Json;
using StrategyOrdersMonitor.Interop;

namespace FTOProxy.Model.MCData
{
    public class JS_Strategy
    {
        [JsonProperty("strategyID")]
        public int StrategyId { get; set; }

        [JsonProperty("info")]
        public JS_StrategyInfo Info { get; set; }
    }
}
