using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ProtoBuf;

namespace QuandlServerProxy
{
    /// <summary>True inside the server process, where the proxy must not start another server.</summary>
    public static class ServerSide
    {
        public static bool Value;
    }

    /// <summary>A symbol of an exchange that a request is about.</summary>
    [Serializable]
    public class SymbolRequest : ICloneable<SymbolRequest>
    {
        public SymbolRequest(string symbol, string exchange)
        {
            Symbol = symbol;
            Exchange = exchange;
        }

        public string Symbol { get; set; }
        public string Exchange { get; set; }

        public SymbolRequest Clone()
        {
            return new SymbolRequest(Symbol, Exchange);
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        public override string ToString()
        {
            return String.Format("Symbol: {0}, Exchange: {1}", Symbol, Exchange);
        }
    }

    /// <summary>A price with its size, as the status line carries the best ask, best bid and last trade.</summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [ProtoContract]
    public struct PricePoint : IEquatable<PricePoint>
    {
        [ProtoMember(1)] public readonly double Price;
        [ProtoMember(2)] public readonly decimal Size;

        public PricePoint(double price, decimal size)
        {
            Price = price;
            Size = size;
        }

        public static PricePoint Empty { get { return default(PricePoint); } }

        public bool Equals(PricePoint other)
        {
            return Price == other.Price && Size == other.Size;
        }

        public override bool Equals(object obj)
        {
            return obj is PricePoint && Equals((PricePoint)obj);
        }

        public override int GetHashCode()
        {
            return (Price.GetHashCode() * 397) ^ Size.GetHashCode();
        }
    }

    /// <summary>
    /// The trading sessions of an instrument in a week: each opens on one day and time and closes
    /// on another.
    /// </summary>
    [Serializable]
    public sealed class Sessions
    {
        [Serializable]
        public struct Session
        {
            public DayOfWeek StartDay;
            public TimeSpan StartTime;
            public DayOfWeek EndDay;
            public TimeSpan EndTime;

            public Session(DayOfWeek startDay, TimeSpan startTime, DayOfWeek endDay, TimeSpan endTime)
            {
                StartDay = startDay;
                StartTime = startTime;
                EndDay = endDay;
                EndTime = endTime;
            }
        }

        private readonly List<Session> m_items = new List<Session>();

        public Sessions(IEnumerable<Session> items)
        {
            m_items.AddRange(items);
        }

        public IList<Session> Items { get { return m_items; } }

        /// <summary>
        /// The close of the session that ends on the day of <paramref name="time"/>; false when no
        /// session ends on that day of the week.
        /// </summary>
        public bool FindSessionEnd(DateTime time, out DateTime sessionEnd)
        {
            foreach (var session in m_items)
            {
                if (session.EndDay == time.DayOfWeek)
                {
                    sessionEnd = time.Date + session.EndTime;
                    return true;
                }
            }
            sessionEnd = DateTime.MinValue;
            return false;
        }
    }
}
