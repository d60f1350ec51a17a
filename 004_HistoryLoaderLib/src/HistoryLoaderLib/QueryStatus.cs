/*
 * Tracks one history request for a SymbolToLoad: its field set, interval, time zone and request
 * type. The DataRecieved and Finished setters push progress into the parent symbol by adding
 * received-count deltas and decrementing its QueryCount. ToString turns the request into ADVISE
 * CHART text, using the static helpers that map TagHistoryFields to a field code, a resolution
 * code and a resolution name.
 */
using System;


namespace HistoryLoaderLib
{
	public class QueryStatus
	{
		/// <summary>
		/// Symbol must be assigned before DataRecieved, because that setter writes through Symbol.
		/// The finished field is set directly so the parent's QueryCount is not touched here.
		/// </summary>
		public QueryStatus(SymbolToLoad symbol, TagHistoryFields resolition, Interval interval, TsBaseEnums.TimeZoneTypes timeZone, TsBaseEnums.TagRequestType RequestType)
		{
			Symbol = symbol;
			finished = false;
			DataRecieved = 0;
			Interval = interval;
			this.RequestType = RequestType;
			Resolution = resolition;
			TimeZone = timeZone;
		}

		public SymbolToLoad Symbol { get; private set;}

		int dataRecieved;
		/// <summary>
		/// Forwards only the change to the symbol. Setting 100 and then 150 adds 100 and then 50 to
		/// Symbol.DataRecieved.
		/// </summary>
		public int DataRecieved 
		{ 
			get	{ return dataRecieved; }
			set
			{ 
				this.Symbol.DataRecieved += (value - dataRecieved);
				dataRecieved = value; 
			}
		}

		bool finished;
		/// <summary>
		/// Each assignment of true decrements the parent's QueryCount, even when the query was
		/// already finished. Assigning false never increments it.
		/// </summary>
		public bool Finished 
		{ 
			get	{ return finished; }
			set 
			{ 
				finished = value;
				if (value)
					this.Symbol.QueryCount--;
			}
		}

	    public TagHistoryFields Resolution { get; private set; }
	    public Interval Interval { get; private set; }
        public TsBaseEnums.TimeZoneTypes TimeZone { get; private set; }
        public TsBaseEnums.TagRequestType RequestType { get; private set; }

		/// <summary>
		/// Bid, ask and trade groups each map to their own code across all three resolutions.
		/// Anything else returns 0.
		/// </summary>
		public static int GetSymbolField(TagHistoryFields Fields)
		{
			switch(Fields)
			{
				case TagHistoryFields.exportBidTick:
				case TagHistoryFields.exportBidMinute :
				case TagHistoryFields.exportBidDay :
					return 200;
				case TagHistoryFields.exportAskTick :
				case TagHistoryFields.exportAskMinute :
				case TagHistoryFields.exportAskDay :
					return 202;
				case TagHistoryFields.exportTradeTick :
				case TagHistoryFields.exportTradeMinute :
				case TagHistoryFields.exportTradeDay :
					return 201;
			}
			return 0;
		}
		
		/// <summary>
		/// Tick fields give 1, minute fields give 2 and day fields give 4. ToString passes this
		/// value to GetResolutionName. Unlisted fields give 0.
		/// </summary>
		public static int GetSymbolResolution(TagHistoryFields Fields)
		{
			switch(Fields)
			{
				case TagHistoryFields.exportAskTick:
				case TagHistoryFields.exportBidTick:
				case TagHistoryFields.exportTradeTick:
					return 1;

				case TagHistoryFields.exportAskMinute:
				case TagHistoryFields.exportBidMinute:
				case TagHistoryFields.exportTradeMinute:
					return 2;

				case TagHistoryFields.exportAskDay:
				case TagHistoryFields.exportBidDay:
				case TagHistoryFields.exportTradeDay:
					return 4;
			}
			return 0;
		}

		/// <summary>
		/// Values other than Tick, Minute or Day give an empty string.
		/// </summary>
		public static string GetResolutionName(long resolution)
		{
			string result = "";

		    switch ((TsBaseEnums.TagTsResolutions)resolution)
			{
				case TsBaseEnums.TagTsResolutions.Tick:
					result = "TICK";
					break;
				case TsBaseEnums.TagTsResolutions.Minute:
					result = "MINUTE";
					break;
				case TsBaseEnums.TagTsResolutions.Day:
					result = "DAILY";
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Dates are written month/day/year with zero padding, so month 3, day 5 becomes 03/05
		/// followed by the four-digit year. GMT and Local both select LocalTimeZone, and the zone
		/// field is compared with an empty string.
		/// </summary>
		public override string ToString()
		{
			int symbol = this.Symbol.SymbolID;
			int symbolField = QueryStatus.GetSymbolField( Resolution );
			int symbolResolution = QueryStatus.GetSymbolResolution( Resolution );
            int dataFeed = this.Symbol.DataFeed;
			DateTime start = this.Interval.StartDate;
			DateTime finish = this.Interval.FinishDate;
            string sStart = String.Format("{0:d2}/{1:d2}/{2:d4}", start.Month, start.Day, start.Year);
			string sFinish = String.Format("{0:d2}/{1:d2}/{2:d4}", finish.Month, finish.Day, finish.Year);
		    TsEnums.TagTsFieldID zone = TsEnums.TagTsFieldID.LocalTimeZone;
		    switch (this.TimeZone)
		    {
                case TsBaseEnums.TimeZoneTypes.GMT:
                case TsBaseEnums.TimeZoneTypes.Local :
			        zone = TsEnums.TagTsFieldID.LocalTimeZone;
			        break;
                case TsBaseEnums.TimeZoneTypes.Exchange :
			        zone = TsEnums.TagTsFieldID.ExchangeTimeZone;
			        break;
		    }
		    // The data feed id fills both the ApplicationID and DataFeed conditions, and the
		    // symbol id fills both the Symbol and DataFeedExchange conditions.
		    string request = String.Format("ADVISE CHART(BARCHART,1,{0},{1}) FROM SYMBOL_DATA WHERE {2}=\"{3}\" AND {4}=\"{5}\" AND {6}=\"{7}\" AND {8}=\"{9}\" AND {10}=\"{11}\" AND {12}=\"{13}\" AND {14}=\"\"",
				GetResolutionName(symbolResolution), symbolField,
				(int)TsEnums.TagTsFieldID.ApplicationID, dataFeed,
				(int)TsEnums.TagTsFieldID.Symbol, symbol,
                (int)TsEnums.TagTsFieldID.DataFeed, dataFeed,
                (int)TsEnums.TagTsFieldID.DataFeedExchange, symbol,
                (int)TsEnums.TagTsFieldID.StartDateTime, sStart,
                (int)TsEnums.TagTsFieldID.EndDateTime , sFinish,
                (int)zone);
			return request;
		}

		/// <summary>
		/// Gives a readable label for the field set, and "Unknown Resolution" for anything
		/// unlisted.
		/// </summary>
		public string GetResolutionstring()
		{
			switch ( Resolution )
			{
				case	TagHistoryFields.exportAskTick: 	return "Tick-Ask";
				case	TagHistoryFields.exportBidTick: 	return "Tick-Bid";
				case	TagHistoryFields.exportTradeTick: 	return "Tick-Trade";
				case	TagHistoryFields.exportAskMinute: 	return "Minute-Ask";
				case	TagHistoryFields.exportBidMinute: 	return "Minute-Bid";
				case	TagHistoryFields.exportTradeMinute:	return "Minute-Trade";
				case	TagHistoryFields.exportAskDay: 		return "Day-Ask";
				case	TagHistoryFields.exportBidDay: 		return "Day-Bid";
				case	TagHistoryFields.exportTradeDay: 	return "Day-Trade";
			}
			return "Unknown Resolution";
		}
	}
}
