/*
 * Serializable container for two layout strings and the graph line settings.
 */
using System;
using PortfolioCommon.dialogs.controls;

namespace DormeMex.Persist
{
    [Serializable()]
    public class RTGUISettings
    {
        public string ATOPTLayout {get;set;}
        public string StrategyDetailsLayout { get; set; }

        public PerformanceLines graph_properties = null;
    }
}
