/*
 * Holds a strategy's performance figures as read from JSON. Most members are non-nullable, so an
 * absent field reads as 0 or false, while the start and stop times stay null. An absent calcMode
 * reads as 0, which is FT_SCM_BT, not FT_SCM_Off.
 */
using System;
using Newtonsoft.Json;
using StrategyOrdersMonitor.Interop;

namespace FTOProxy.Model.MCData
{
	public class JS_StrategyPerformance
	{
		[JsonProperty("calcMode")]
		public FTO_StrategyCalcMode CalcMode { get; set; }

		[JsonProperty("marketPosition")]
		public Int32 MarketPosition { get; set; }

		[JsonProperty("avgPositionPrice")]
		public double AvgPositionPrice { get; set; }

		[JsonProperty("netProfit")]
		public double NetProfit { get; set; }

		[JsonProperty("equity")]
		public double Equity { get; set; }

		[JsonProperty("openPL")]
		public double OpenPl { get; set; }

		[JsonProperty("currency")]
		public string Currency { get; set; }

		[JsonProperty("StrategyStartTime")]
		public double? StrategyStartTime { get; set; }

		[JsonProperty("StrategyStopTime")]
		public double? StrategyStopTime { get; set; }

		[JsonProperty("IsOn")]
		public bool IsOn { get; set; }
	}
}
