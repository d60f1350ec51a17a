/*
 * Describes data requests and bars. RTSymbolRequest adds a price field to the symbol and exchange
 * of its base. HDataRequest adds a resolution, a date range, session info and a request id for
 * history calls. HBar holds one OHLC bar with volume and ticks split into up, down and unchanged
 * parts, plus open interest. HBar is protobuf-serializable and converts to other bar structs
 * through shared Utils helpers.
 */
using System;
using System.Runtime.InteropServices;
using ProtoBuf;
using IxteTo;
using IxteTo.DataFeeds;

namespace QuandlServerProxy
{
	[Serializable]
	public class RTSymbolRequest : SymbolRequest, ICloneable<RTSymbolRequest>
	{
		public RTSymbolRequest(string symbol, string exchange, FieldType field) 
			: base(symbol, exchange)
		{
			Field = field;
		}

		public FieldType Field { get; set; }

		#region ICloneable<RTSymbolRequest> members
		/// <summary>
		/// Copies only Symbol, Exchange and Field, so cloning an HDataRequest through this yields a
		/// plain RTSymbolRequest without range, resolution, sessions or id.
		/// </summary>
		public RTSymbolRequest Clone()
		{
			return new RTSymbolRequest(Symbol, Exchange, Field);
		}
		#endregion

		public override string ToString()
		{
			return String.Format("{0}, Field: {1}",
				base.ToString(), Field);
		}
	}

	[Serializable]
	public class HDataRequest : RTSymbolRequest
	{
		public HDataRequest(string symbol, string exchange,
			FieldType field, Resolution resolution, 
			DateTime from, DateTime to,
			Sessions sessionsInfo, int mReqId)
			: base(symbol, exchange, field)
		{
			From = from;
			To = to;
			Resolution = resolution;
			RequestID = mReqId;
			SessionsInfo = sessionsInfo;
		}

		public Sessions SessionsInfo { get; set; }
		public DateTime From { get; set; }
		public DateTime To { get; set; }
		public Resolution Resolution { get; set; }
		/// <summary>
		/// Compares calendar dates only, against the UTC clock; To is used as stored, with no
		/// conversion of its Kind, so a local To near midnight can land on a different day than the
		/// UTC date.
		/// </summary>
		public bool ToIsNow { get { return DateTime.UtcNow.Date <= To.Date; } }
		/// <summary>
		/// Set once by the constructor; the private setter keeps callers from changing it.
		/// </summary>
		public int RequestID { get; private set; }

		/// <summary>
		/// Built from the inherited text plus Resolution, leaving out From, To, SessionsInfo and
		/// RequestID, so requests differing only in those share a Hash.
		/// </summary>
		public string Hash
		{
			get { return String.Format("{0} Res: {1}", base.ToString(), Resolution); }
		}

		public bool IsTickRequest { get { return Resolution.eR_TICK == Resolution; } }

		public override string ToString()
		{
			return String.Format("{0}, [{1},{2}], Res: {3}, ReqID:{4}",
				base.ToString(), From, To, Resolution, RequestID);
		}
	}

	[Serializable]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[ProtoContract]
	public struct HBar : IEquatable<HBar>
	{
		/// <summary>
		/// TimeStamp is the one field that is not readonly, so it alone can be reassigned after
		/// construction.
		/// </summary>
		[ProtoMember(1)] public DateTime TimeStamp;
		[ProtoMember(2)] public readonly double Open;
		[ProtoMember(3)] public readonly double High;
		[ProtoMember(4)] public readonly double Low;
		[ProtoMember(5)] public readonly double Close;
		[ProtoMember(6)] public readonly double UpVolume;
		[ProtoMember(7)] public readonly double DownVolume;
		[ProtoMember(8)] public readonly double UnchangedVolume;
		[ProtoMember(9)] public readonly double UpTicks;
		[ProtoMember(10)] public readonly double DownTicks;
		[ProtoMember(11)] public readonly double UnchangedTicks;
		[ProtoMember(12)] public readonly double OpenInterest;

		static readonly HBar s_empty = new HBar();

		/// <summary>
		/// Plain sum of the three parts, e.g. 10 up, 5 down and 2 unchanged give 17.
		/// </summary>
		public double TotalVolume { get { return UpVolume + DownVolume + UnchangedVolume; } }
		/// <summary>
		/// Each part is truncated to ulong before adding, so 1.6 + 1.6 + 0 gives 2 here but 3.2 in
		/// TotalVolume.
		/// </summary>
		public ulong TotalVolumeUI { get { return (ulong) UpVolume + (ulong) DownVolume + (ulong) UnchangedVolume; } }
		public double TotalTicks { get { return UpTicks + DownTicks + UnchangedTicks; } }
		/// <summary>
		/// Truncates each tick count to uint before adding, as TotalVolumeUI does.
		/// </summary>
		public uint TotalTicksUI { get { return (uint) UpTicks + (uint) DownTicks + (uint) UnchangedTicks; } }

		public static HBar Empty { get { return s_empty; } }
		public bool IsEmpty { get { return this == Empty; } }

		public HBar(DateTime timeStamp, double open, double high, double low, double close,
		            double upVolume, double downVolume, double unchangedVolume,
					double upTicks, double downTicks, double unchangedTicks, double openInterest)
		{
			TimeStamp = timeStamp;
			Open = open;
			High = high;
			Low = low;
			Close = close;
			UpVolume = upVolume;
			DownVolume = downVolume;
			UnchangedVolume = unchangedVolume;
			UpTicks = upTicks;
			DownTicks = downTicks;
			UnchangedTicks = unchangedTicks;
			OpenInterest = openInterest;
		}

		/// <summary>
		/// Puts the one volume in UnchangedVolume and sets up and down volume, all ticks and open
		/// interest to 0.
		/// </summary>
		public HBar(DateTime timeStamp, double open, double high, double low, double close, double unchangedVolume)
			: this(timeStamp, open, high, low, close, 0, 0, unchangedVolume, 0, 0, 0, 0)
		{
		}

		public HBar(DateTime timeStamp, double open, double high, double low, double close)
			: this(timeStamp, open, high, low, close, 0)
		{
		}

		public SBar2 AsSBar2()
		{
			return Utils.HBar2SBar(this);
		}

		public SBarEx2 AsSBarEx2()
		{
			return Utils.HBar2SBarEx(this);
		}

		public SBarEx4 AsSBarEx4()
		{
			return Utils.HBar4SBarEx(this);
		}

		/// <summary>
		/// Needs TimeStamp strictly inside the DateTime range and all four prices above 0; Empty
		/// fails, since its TimeStamp is MinValue and its prices 0. Volumes and the order of High
		/// and Low are not checked.
		/// </summary>
		public bool Valid { get { return DateTime.MinValue < TimeStamp && DateTime.MaxValue > TimeStamp
			&& Open > 0 && High > 0 && Close > 0 && Low > 0; } }

		public override string ToString()
		{
			return string.Format("TimeStamp: {0}, Open: {1}, High: {2}, Low: {3}, Close: {4}, UpVolume: {5}, DownVolume: {6}, UnchangedVolume: {7}, UpTicks: {8}, DownTicks: {9}, UnchangedTicks: {10}, OpenInterest: {11}", TimeStamp, Open, High, Low, Close, UpVolume, DownVolume, UnchangedVolume, UpTicks, DownTicks, UnchangedTicks, OpenInterest);
		}

		/// <summary>
		/// Compares all twelve fields, doubles with ==, so a NaN field makes a bar unequal to
		/// itself.
		/// </summary>
		public bool Equals(HBar obj)
		{
			return TimeStamp.Equals(obj.TimeStamp)
				&& Open == obj.Open
				&& High == obj.High
				&& Low == obj.Low
				&& Close == obj.Close
				&& UpVolume == obj.UpVolume
				&& DownVolume == obj.DownVolume
				&& UnchangedVolume == obj.UnchangedVolume
				&& UpTicks == obj.UpTicks
				&& DownTicks == obj.DownTicks
				&& UnchangedTicks == obj.UnchangedTicks
				&& OpenInterest == obj.OpenInterest;
		}

		public override bool Equals(object obj)
		{
			// A null obj throws NullReferenceException, since GetType runs before the type check.
			if (obj.GetType() != typeof(HBar))
				return false;

			return Equals((HBar)obj);
		}

		public override int GetHashCode()
		{
			int hashCode = TimeStamp.GetHashCode();
			hashCode = (hashCode * 397) ^ Open.GetHashCode();
			hashCode = (hashCode * 397) ^ High.GetHashCode();
			hashCode = (hashCode * 397) ^ Low.GetHashCode();
			hashCode = (hashCode * 397) ^ Close.GetHashCode();
			hashCode = (hashCode * 397) ^ UpVolume.GetHashCode();
			hashCode = (hashCode * 397) ^ DownVolume.GetHashCode();
			hashCode = (hashCode * 397) ^ UnchangedVolume.GetHashCode();
			hashCode = (hashCode * 397) ^ UpTicks.GetHashCode();
			hashCode = (hashCode * 397) ^ DownTicks.GetHashCode();
			hashCode = (hashCode * 397) ^ UnchangedTicks.GetHashCode();
			hashCode = (hashCode * 397) ^ OpenInterest.GetHashCode();
			return hashCode;
		}

		public static bool operator ==(HBar left, HBar right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(HBar left, HBar right)
		{
			return !left.Equals(right);
		}
	}
}
