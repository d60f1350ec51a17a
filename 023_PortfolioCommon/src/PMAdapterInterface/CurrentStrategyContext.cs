/*
 * Publishes the active strategy to subscribers through a single shared instance. Each strategy is
 * reduced to a value snapshot of its trader id, serialized symbol and profile. SetCurrent builds a
 * snapshot only while EChanged has subscribers. It compares the snapshot by value with the last
 * one raised and fires EChanged only when they differ. The snapshot keeps the strategy itself, so
 * its signals and order list are read live whenever asked.
 */
using System;
using System.Collections.Generic;

using PMAdapterInterface.portfolio;

namespace PMAdapterInterface
{
    public sealed class CurrentStrategyContext
    {
        /// <summary>
        /// Equality and hashing use only id, SerializedSymbol and Profile, never the wrapped
        /// strategy. Two snapshots of different strategy objects with the same three values
        /// therefore count as the same context, and no event is raised between them.
        /// </summary>
        public sealed class StrategyCtx : IEquatable<StrategyCtx>
        {
            IStrategyAT m_strategyAT;

            public bool Equals(StrategyCtx other)
            {
                if (ReferenceEquals(null, other)) return false;
                if (ReferenceEquals(this, other)) return true;
                return id == other.id && string.Equals(SerializedSymbol, other.SerializedSymbol) && string.Equals(Profile, other.Profile);
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj)) return false;
                if (ReferenceEquals(this, obj)) return true;
                return obj is StrategyCtx && Equals((StrategyCtx)obj);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    int hashCode = id;
                    // Multiply-by-397-and-xor mixing; a null string contributes 0, and unchecked
                    // lets the multiplication wrap instead of throwing on overflow.
                    hashCode = (hashCode * 397) ^ (SerializedSymbol != null ? SerializedSymbol.GetHashCode() : 0);
                    hashCode = (hashCode * 397) ^ (Profile != null ? Profile.GetHashCode() : 0);
                    return hashCode;
                }
            }

            public static bool operator ==(StrategyCtx left, StrategyCtx right)
            {
                // With two arguments this is the static object.Equals, which settles null and
                // same-reference cases first and then calls the Equals(object) override.
                return Equals(left, right);
            }

            public static bool operator !=(StrategyCtx left, StrategyCtx right)
            {
                return !Equals(left, right);
            }

            public StrategyCtx(IStrategyAT _strategy)
            {
                // A null strategy leaves id 0 and both strings null, so any two null snapshots
                // compare equal and a repeated null is raised only once.
                if (null == _strategy)
                    return;

                this.id = _strategy.ELTraderID;
                this.Profile = _strategy.Profile;
                this.SerializedSymbol = _strategy.SerializedInstrumentChartContent;
                this.m_strategyAT = _strategy;

            }
            public int id { get; private set; }
            public String SerializedSymbol { get; private set; }
            public String Profile { get; private set; }
            /// <summary>
            /// Builds a new list on every read from the strategy's current signals, taking
            /// SignalHelperPtr of each in signal order.
            /// </summary>
            public System.Collections.Generic.IList<object> StrategySignals
            {
                get
                {
                    List<Object> list  = new List<object>();
                    for (int i = 0; i < this.m_strategyAT.PortfolioStrategy.Signals.Count; ++i)
                    {
                        list.Add(this.m_strategyAT.PortfolioStrategy.Signals[i].SignalHelperPtr);
                    }
                    return list;
                }
            }
            public Object StrategyOrderList
            {
                get { return this.m_strategyAT.StrategyOrderList; }
            }
        }

        private readonly static CurrentStrategyContext s_instance = new CurrentStrategyContext();

        public static CurrentStrategyContext Instance {get{return s_instance;}}
        public delegate void Changed(StrategyCtx _new);
        /// <summary>
        /// Snapshot passed to EChanged most recently; used to suppress repeats of an unchanged
        /// context.
        /// </summary>
        StrategyCtx m_last_sended;
        public void SetCurrent(IStrategyAT _current) 
        {
            // With no subscribers nothing is built or remembered, so the first call after someone
            // subscribes always fires, even for the same strategy as before.
            if (!object.ReferenceEquals(null, EChanged))
            {
                StrategyCtx of_current = new StrategyCtx(_current);
                // object.Equals copes with the null m_last_sended of the very first call, which
                // therefore always counts as a change.
                if (!object.Equals(this.m_last_sended, of_current))
                {
                    this.m_last_sended = of_current;
                    EChanged.Invoke(of_current);
                }
            }
        }
        public event Changed EChanged;
    }
}
