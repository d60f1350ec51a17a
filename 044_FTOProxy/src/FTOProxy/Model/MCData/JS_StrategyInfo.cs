/*
 * Holds one strategy's description as read from JSON, mostly as plain strings, with its numeric
 * results nested in a JS_StrategyPerformance.
 */
using Newtonsoft.Json;

namespace FTOProxy.Model.MCData
{
	public class JS_StrategyInfo
	{
		/// <summary>
		/// A non-nullable long, so a missing startTime reads as 0 rather than null.
		/// </summary>
		[JsonProperty("startTime")]
		public long StartTime { get; set; }

		[JsonProperty("wsp")]
		public string Wsp { get; set; }

		[JsonProperty("instrument")]
		public string Instrument { get; set; }

		[JsonProperty("exchange")]
		public string Exchange { get; set; }	

		[JsonProperty("datafeed")]
		public string Datafeed { get; set; }

		[JsonProperty("resolution")]
		public string Resolution { get; set; }

		[JsonProperty("priceScaleCode")]
		public int PriceScaleCode { get; set; }

		[JsonProperty("strategy")]
		public string Strategy { get; set; }

		[JsonProperty("profile")]
		public string Profile { get; set; }

		[JsonProperty("inputs")]
		public string Inputs { get; set; }

		[JsonProperty("performance")]
		public JS_StrategyPerformance Performance { get; set; }
	}
}
