/*
 * Holds data feed settings: per-exchange defaults for category, price scale, point value and
 * minimum movement, and feed-wide API key, premium flag, exchange lists and cache lifetimes in
 * days. Both classes are serializable containers whose setters accept any value.
 */
using System;
using IxteTo.DataFeeds;

namespace QuandlServerProxy
{
	[Serializable]
	public class ExchangeSettings
	{
		public string Exchange { get; set; }

		public SymbolCategory Category { get; set; }

		public PriceScaleCodes PriceScale { get; set; }

		public double PointValue { get; set; }

		public double MinMovement { get; set; }

		/// <summary>
		/// Builds a new instance on each read, so changing the result never affects other callers;
		/// unlike the parameterless constructor it sets Exchange to an empty string.
		/// </summary>
		public static ExchangeSettings Default
		{
			get
			{
				return new ExchangeSettings(string.Empty
						 , SymbolCategory.eSC_STOCK
						 , PriceScaleCodes.BASECODE_E, 1, 1);
			}
		}

		/// <summary>
		/// Exchange is left null here.
		/// </summary>
		public ExchangeSettings()
		{
			Category = SymbolCategory.eSC_STOCK;
			PriceScale = PriceScaleCodes.BASECODE_E;
			PointValue = 1;
			MinMovement = 1.00;
		}

		public ExchangeSettings(string exchange,
			SymbolCategory category, PriceScaleCodes priceScale,
			double pointValue, double minMovement)
		{
			Exchange = exchange;
			Category = category;
			PriceScale = priceScale;
			PointValue = pointValue;
			MinMovement = minMovement;
		}
	}

	[Serializable]
	public sealed class SettingsDataFeed
	{
		public ExchangeSettings[] Exchanges { get; set; }
		public string[] AllExchanges { get; set; }
		public string ApiKey { get; set; }
		public bool IsPremiumCalls { get; set; }
		public int ExchangeCacheDays { get; set; }
		public int SymbolsCacheDays { get; set; }

		public SettingsDataFeed(string apiKey, bool isPremiumCalls,
			ExchangeSettings[] exchanges, string[] allExchanges, int exchangeCacheDays, int symbolsCacheDays)
		{
			ApiKey = apiKey;
			IsPremiumCalls = isPremiumCalls;
			Exchanges = exchanges;
			AllExchanges = allExchanges;
			ExchangeCacheDays = exchangeCacheDays;
			SymbolsCacheDays = symbolsCacheDays;
		}
	}
}
