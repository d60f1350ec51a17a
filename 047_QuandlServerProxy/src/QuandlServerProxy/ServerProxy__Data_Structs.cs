/*
 * Defines two protobuf-serializable value types: SymbolInfoHelper, which describes a symbol with
 * its exchange, dates, currency and price scale, and StatusLine, a quote snapshot with best ask,
 * best bid, last trade and daily figures. Both expose an Empty default instance and test IsEmpty
 * by equality with it. Because each Equals leaves one field out, a value whose other fields are
 * all default counts as empty even when that field is set.
 */
using System;
using System.Runtime.InteropServices;
using ProtoBuf;
using IxteTo;
using IxteTo.DataFeeds;

namespace QuandlServerProxy
{
	[Serializable]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[ProtoContract]
	public struct SymbolInfoHelper : IEquatable<SymbolInfoHelper>
	{
		/// <summary>
		/// Wire tags 1 to 12 follow declaration order; renumbering a tag changes the serialized
		/// layout, so data written under the old tags is read into the wrong fields.
		/// </summary>
		[ProtoMember(1)] public string Name;
		[ProtoMember(2)] public SymbolCategory Category;
		[ProtoMember(3)] public string Root;
		[ProtoMember(4)] public string Description;
		[ProtoMember(5)] public string Exchange;
		[ProtoMember(6)] public long Start_date;
		[ProtoMember(7)] public long Exp_date;
		[ProtoMember(8)] public string Currency;
		[ProtoMember(9)] public PriceScaleCodes PriceScale;
		[ProtoMember(10)] public double PointValue;
		[ProtoMember(11)] public double MinMovement;
		[ProtoMember(12)] public Resolution[] Resolutions;

		static readonly SymbolInfoHelper s_empty = default(SymbolInfoHelper);

		public static SymbolInfoHelper Empty { get { return s_empty; } }
		/// <summary>
		/// Compares through Equals, which treats null string fields as equal to each other, so
		/// Empty itself reports true.
		/// </summary>
		public bool IsEmpty { get { return this == Empty; } }

		/// <summary>
		/// Depends only on Name and Exchange, so category, dates and price settings never change
		/// the key.
		/// </summary>
		public string Key
		{
			get { return IxteTo.Utils.GetSymbolKey(Name, Exchange); }
		}

		public SymbolInfoHelper(string _name, SymbolCategory _category, string _root, string _description, string _exchange,
			long _start_date, long _exp_date, string _currency, PriceScaleCodes _priceScale, double _pointValue, double _minMovement, Resolution[] resolutions)
		{
			Name = _name;
			Category = _category;
			Root = _root;
			Description = _description;
			Exchange = _exchange;
			Start_date = _start_date;
			Exp_date = _exp_date;
			Currency = _currency;
			PriceScale = _priceScale;
			PointValue = _pointValue;
			MinMovement = _minMovement;
			Resolutions = resolutions;
		}

		#region IEquatable<SymbolInfoHelper> Members

		/// <summary>
		/// Resolutions is left out, so two symbols that differ only in their resolution lists
		/// compare equal. Null string fields compare equal to each other.
		/// </summary>
		public bool Equals(SymbolInfoHelper obj)
		{
			return String.Equals(Name, obj.Name)
			       && Category.Equals(obj.Category)
			       && String.Equals(Root, obj.Root)
			       && String.Equals(Description, obj.Description)
			       && String.Equals(Exchange, obj.Exchange)
			       && Start_date.Equals(obj.Start_date)
			       && Exp_date.Equals(obj.Exp_date)
			       && String.Equals(Currency, obj.Currency)
			       && PriceScale.Equals(obj.PriceScale)
			       && PointValue.Equals(obj.PointValue)
			       && MinMovement.Equals(obj.MinMovement);
		}

		/// <summary>
		/// Only a boxed SymbolInfoHelper can match, and a value of any other type returns false; a
		/// null obj throws NullReferenceException because GetType is called on it first.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj.GetType() != typeof (SymbolInfoHelper))
				return false;

			return Equals((SymbolInfoHelper) obj);
		}

		public override int GetHashCode()
		{
			// A null string field hashes as 0. Resolutions is left out here
			// too, matching Equals.
			int hashCode = Name != null ? Name.GetHashCode() : 0;
			// Each step multiplies the running hash by 397 before the XOR, so the same values in
			// different fields give different hashes.
			hashCode = (hashCode*397) ^ Category.GetHashCode();
			hashCode = (hashCode*397) ^ (Root != null ? Root.GetHashCode() : 0);
			hashCode = (hashCode*397) ^ (Description != null ? Description.GetHashCode() : 0);
			hashCode = (hashCode*397) ^ (Exchange != null ? Exchange.GetHashCode() : 0);
			hashCode = (hashCode*397) ^ Start_date.GetHashCode();
			hashCode = (hashCode*397) ^ Exp_date.GetHashCode();
			hashCode = (hashCode*397) ^ (Currency != null ? Currency.GetHashCode() : 0);
			hashCode = (hashCode*397) ^ PriceScale.GetHashCode();
			hashCode = (hashCode*397) ^ PointValue.GetHashCode();
			hashCode = (hashCode*397) ^ MinMovement.GetHashCode();
			return hashCode;
		}

		/// <summary>
		/// Compares by value, not identity; IsEmpty depends on this operator.
		/// </summary>
		public static bool operator ==(SymbolInfoHelper left, SymbolInfoHelper right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(SymbolInfoHelper left, SymbolInfoHelper right)
		{
			return !left.Equals(right);
		}

		#endregion

		public override string ToString()
		{
			return String.Format("Symbol={0}, Exchange={1}, Category={2}", Name, Exchange, Category);
		}
	}

	[Serializable]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[ProtoContract]
	public struct StatusLine : IEquatable<StatusLine>
	{
		/// <summary>
		/// Every field is readonly, so a changed snapshot must be built through a constructor.
		/// </summary>
		[ProtoMember(1)] public readonly string Symbol;
		[ProtoMember(2)] public readonly DateTime Time;
		[ProtoMember(3)] public readonly PricePoint BestAsk;
		[ProtoMember(4)] public readonly PricePoint BestBid;
		[ProtoMember(5)] public readonly PricePoint LastTrade;
		[ProtoMember(6)] public readonly double PrevClose;
		[ProtoMember(7)] public readonly double DailyOpen;
		[ProtoMember(8)] public readonly double DailyHigh;
		[ProtoMember(9)] public readonly double DailyLow;
		[ProtoMember(10)] public readonly decimal TotalSize;

		/// <summary>
		/// The parameterless form sets every field to its default: a null Symbol, a default Time
		/// and PricePoints, and zero prices and size.
		/// </summary>
		static readonly StatusLine s_empty = new StatusLine();
		public static StatusLine Empty { get { return s_empty; } }
		public bool IsEmpty { get { return this == Empty; } }

		public StatusLine(string symbol, DateTime time, PricePoint bestAsk, PricePoint bestBid, PricePoint lastTrade,
			double prevClose, double dailyOpen, double dailyHigh, double dailyLow, decimal totalSize)
		{
			Symbol = symbol;
			Time = time;
			BestAsk = bestAsk;
			BestBid = bestBid;
			LastTrade = lastTrade;
			PrevClose = prevClose;
			DailyOpen = dailyOpen;
			DailyHigh = dailyHigh;
			DailyLow = dailyLow;
			TotalSize = totalSize;
		}

		/// <summary>
		/// Leaves PrevClose, DailyOpen, DailyHigh and DailyLow at 0.
		/// </summary>
		public StatusLine(string symbol, DateTime time, PricePoint bestAsk, PricePoint bestBid, 
						  PricePoint lastTrade, decimal totalSize)
			: this(symbol, time, bestAsk, bestBid, lastTrade, 0, 0, 0, 0, totalSize)
		{
		}
		/// <summary>
		/// Trade-only snapshot: BestAsk and BestBid become PricePoint.Empty, the daily fields 0.
		/// </summary>
		public StatusLine(string symbol, DateTime time, PricePoint lastTrade, decimal totalSize)
			: this(symbol, time, PricePoint.Empty, PricePoint.Empty, lastTrade, totalSize)
		{
		}
		/// <summary>
		/// Quote-only snapshot: LastTrade becomes PricePoint.Empty and TotalSize 0.
		/// </summary>
		public StatusLine(string symbol, DateTime time, PricePoint bestAsk, PricePoint bestBid)
			: this(symbol, time, bestAsk, bestBid, PricePoint.Empty, 0)
		{
		}

		#region IEquatable<StatusLine> members

		/// <summary>
		/// TotalSize is not compared, so snapshots that differ only in size are equal. A null
		/// Symbol compares equal to another null Symbol.
		/// </summary>
		public bool Equals(StatusLine obj)
		{
			// Prices use ==, so a NaN in any daily field makes a StatusLine unequal to itself and
			// IsEmpty false for it.
			return String.Equals(Symbol, obj.Symbol)
			       && Time.Equals(obj.Time)
			       && BestAsk.Equals(obj.BestAsk)
			       && BestBid.Equals(obj.BestBid)
			       && LastTrade.Equals(obj.LastTrade)
			       && PrevClose == obj.PrevClose
			       && DailyOpen == obj.DailyOpen
			       && DailyHigh == obj.DailyHigh
			       && DailyLow == obj.DailyLow;
		}

		public override bool Equals(object obj)
		{
			// A null obj throws NullReferenceException, since GetType is called on it before any
			// type check.
			if (obj.GetType() != typeof (StatusLine))
				return false;

			return Equals((StatusLine) obj);
		}

		public override int GetHashCode()
		{
			// Uses the same fields as Equals, leaving TotalSize out.
			int hashCode = Symbol != null ? Symbol.GetHashCode() : 0;
			hashCode = (hashCode*397) ^ Time.GetHashCode();
			hashCode = (hashCode*397) ^ BestAsk.GetHashCode();
			hashCode = (hashCode*397) ^ BestBid.GetHashCode();
			hashCode = (hashCode*397) ^ LastTrade.GetHashCode();
			hashCode = (hashCode*397) ^ PrevClose.GetHashCode();
			hashCode = (hashCode*397) ^ DailyOpen.GetHashCode();
			hashCode = (hashCode*397) ^ DailyHigh.GetHashCode();
			hashCode = (hashCode*397) ^ DailyLow.GetHashCode();
			return hashCode;
		}

		public static bool operator ==(StatusLine left, StatusLine right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(StatusLine left, StatusLine right)
		{
			return !left.Equals(right);
		}
		#endregion
	}
}
