/*
 * Small helpers and value types for portfolio settings. Extension methods build display names for
 * signals and strategies and raise a change event for every strategy slot. SDateInterval and
 * SBackInterval are mutable serializable structs whose Assign overloads copy another interval
 * while optionally keeping the receiver's own anchor date. SBackInterval also compares by value.
 * PotentialLossRules keeps one number per loss mode alongside the mode currently chosen.
 */
using PMAdapterInterface.enums;
using PMAdapterInterface.environment;
using PMAdapterInterface.portfolio;
using PortfolioCommon;
using System;

namespace PMAdapterInterface.portfolio
{
    public static class _PortfolioExt
    {
        /// <summary>
        /// Joins name and inputs with one space; for example, Name "X" and InputsStr "(5)" give "X
        /// (5)".
        /// </summary>
        public static string ReadeableName( this ISignal signal )
        {
            return string.Format( "{0} {1}", signal.Name, signal.InputsStr );
        }

        public static string ReadeableName( this IPortfolioStrategy strat )
        {
            return strat.Name;
        }

        /// <summary>
        /// Queues one StrategyChange event of type Change per index from 0 to Count - 1 through
        /// GenerateAsync, so the method returns without waiting for handlers; an empty collection
        /// raises nothing.
        /// </summary>
        public static void FireChangeForAll( this IPortfolioStrategies _coll, IEnvironment _env )
        {
            IEventGenerator gen = _env.EventsGenerators.GetGenerator( EventsID.StrategyChange );

            for ( int i = 0; i < _coll.Count; i++ )
                gen.GenerateAsync( new StrategyChangeInfo( i, ChangeType.Change ) );
        }
    }

    [Serializable]
    public struct SDateInterval
    {
        public DateTime From;
        public DateTime To;

        public SDateInterval( DateTime _from, DateTime _to )
        {
            From = _from;
            To = _to;
        }

        /// <summary>
        /// Copies only From, and the receiver keeps its own To; being a struct, only the variable
        /// Assign is called on changes, not a copy obtained from a property.
        /// </summary>
        public void Assign( SDateInterval _other ) { Assign( _other, false ); }

        /// <summary>
        /// Скопировать интервал даты
        /// </summary>
        /// <param name="_other">Интервал даты, копию которого нужно сделать</param>
        /// <param name="anchor_to_date">Если true, то правый диапазон тоже копируется</param>
        public void Assign( SDateInterval _other, bool anchor_to_date )
        {
            From = _other.From;
            if ( anchor_to_date )
                To = _other.To;
        }
    }

    [Serializable]
    public struct SBackInterval : IEquatable< SBackInterval >
    {
        public enum BackType
        {
            BarsBack = 2,
            DaysBack = 3
        }

        /// <summary>
        /// From is the date counting starts from and is the part Assign may leave untouched; Count
        /// is measured in the unit BT names.
        /// </summary>
        public BackType BT;
        public DateTime From;
        public int Count;

        public SBackInterval( BackType _BT, DateTime _From, int _Count )
        {
            BT = _BT;
            From = _From;
            Count = _Count;
        }

        /// <summary>
        /// Copies BT and Count but keeps the receiver's From.
        /// </summary>
        public void Assign( SBackInterval _other ) { Assign( _other, false ); }

        /// <summary>
        /// Скопировать интервал обратной истории
        /// </summary>
        public void Assign( SBackInterval _other, bool anchor_from_date )
        {
            // Kind and length are always taken; From is taken only when anchor_from_date is true,
            // so a new length can be applied without moving the start date.
            BT = _other.BT;
            Count = _other.Count;
            if ( anchor_from_date )
                From = _other.From;
        }

        #region Overrided operators

        public static bool operator ==( SBackInterval _left, SBackInterval _right ) { return _left.Equals( _right ); }

        public static bool operator !=( SBackInterval _left, SBackInterval _right ) { return !( _left == _right ); }

        #endregion
        #region Overrided methods

        #region IEquatable Members

        /// <summary>
        /// Value equality over all three fields; DateTime.Equals compares ticks only, so two dates
        /// differing only in Kind compare equal.
        /// </summary>
        public bool Equals( SBackInterval obj ) { return obj.BT == BT && obj.From.Equals( From ) && obj.Count == Count; }

        #endregion IEquatable Members

        #region Overrides

        public override bool Equals( object obj )
        {
            // The exact-type test rejects null and boxed values of any other type before unboxing,
            // so the cast cannot throw.
            if ( obj == null || obj.GetType() != typeof ( SBackInterval ) )
                return false;

            return Equals( ( SBackInterval ) obj );
        }

        public override int GetHashCode()
        {
            // Mixes the same three fields Equals compares, multiplying by 397 before each XOR;
            // with DaysBack (3), From hashing to h and Count 5, the result is ((3 * 397) ^ h) *
            // 397 ^ 5.
            int hash = ( int ) BT;
            hash = ( hash * 397 ) ^ From.GetHashCode();
            hash = ( hash * 397 ) ^ Count;
            return hash;
        }

        #endregion Overrides

        #endregion Overrided methods
    }

    [Serializable]
    public class PotentialLossRules
    {
        public enum EPotLossPerCntrctMode
        {
            Absolute,
            Relative
        }

        /// <summary>
        /// One slot per EPotLossPerCntrctMode member, indexed by its int value: Absolute is 0 and
        /// Relative is 1, so the length is 2; a mode value outside that range throws
        /// IndexOutOfRangeException in GetValue and SetValue.
        /// </summary>
        private readonly double[] Values = new double[ Enum.GetValues( typeof ( EPotLossPerCntrctMode ) ).Length ];

        public EPotLossPerCntrctMode Current;

        public double GetValue( EPotLossPerCntrctMode _mode ) { return Values[ (int) _mode ]; }

        public void SetValue( EPotLossPerCntrctMode _mode, double _value ) { Values[ (int) _mode ] = _value; }

        /// <summary>
        /// Copies every slot and the current mode from _other; both arrays have the enum's length,
        /// so the indices match.
        /// </summary>
        public void Assign( PotentialLossRules _other )
        {
            for ( int mode = 0; mode < Values.Length; mode++ )
                Values[ mode ] = _other.Values[ mode ];
            Current = _other.Current;
        }
    }

    public static class IPrefCurrencyExt
    {
        /// <summary>
        /// Only forwards to PrefCurrency.GetValueSign.
        /// </summary>
        public static string ValueSign( string _value ) { return PrefCurrency.GetValueSign( _value ); }
    }
}
