using System;

namespace PMAdapterInterface
{
    /// <summary>
    /// A cell of a strategy's symbol grid: column 0 holds the tradeable symbol, the others the
    /// informational ones.
    /// </summary>
    [Serializable]
    public struct GridRC
    {
        public int Row;
        public int Column;

        public GridRC(int _row, int _column)
        {
            Row = _row;
            Column = _column;
        }

        /// <summary>Marks "up to the last row/column" in a range's To.</summary>
        public const int End = int.MaxValue;
        public bool RowIsEnd { get { return Row == End; } }
        public bool ColumnIsEnd { get { return Column == End; } }
    }

    /// <summary>
    /// A block of grid cells from From to To, both included.
    /// </summary>
    [Serializable]
    public struct GridRange
    {
        public GridRC From;
        public GridRC To;

        public GridRange(GridRC _from, GridRC _to)
        {
            From = _from;
            To = _to;
        }
    }

    /// <summary>
    /// A grid range in the strategy with index ID; ordered by strategy, then by the range's cells.
    /// </summary>
    [Serializable]
    public struct GridRangeOwned : IComparable
    {
        public int ID;
        public GridRange Range;

        public GridRangeOwned(int _id, GridRange _range)
        {
            ID = _id;
            Range = _range;
        }

        public int CompareTo(object obj)
        {
            GridRangeOwned o = (GridRangeOwned)obj;
            int c = ID.CompareTo(o.ID);
            if (c == 0) c = Range.From.Row.CompareTo(o.Range.From.Row);
            if (c == 0) c = Range.From.Column.CompareTo(o.Range.From.Column);
            if (c == 0) c = Range.To.Row.CompareTo(o.Range.To.Row);
            if (c == 0) c = Range.To.Column.CompareTo(o.Range.To.Column);
            return c;
        }
    }

    /// <summary>
    /// A signal of the strategy with index StrategyID; Id is null when the strategy itself is meant.
    /// </summary>
    [Serializable]
    public struct SignalIdOwned : IComparable
    {
        public int StrategyID;
        public int? Id;

        public SignalIdOwned(int _strategyID, int? _id)
        {
            StrategyID = _strategyID;
            Id = _id;
        }

        public int CompareTo(object obj)
        {
            SignalIdOwned o = (SignalIdOwned)obj;
            int c = StrategyID.CompareTo(o.StrategyID);
            return c != 0 ? c : Nullable.Compare(Id, o.Id);
        }
    }

    /// <summary>
    /// What changed in the strategy with index StrategyId (EventsID.StrategyChange).
    /// </summary>
    public class StrategyChangeInfo : IChangeInfo<int>
    {
        public StrategyChangeInfo(int _strategyId, ChangeType _type)
        {
            StrategyId = _strategyId;
            ChangeType = _type;
            First = _strategyId;
        }

        public ChangeType ChangeType { get; private set; }
        public int StrategyId { get; private set; }
        public int First { get; private set; }
        public int Second { get; set; }
        public int LowerMoveBound { get; set; }
    }
}
