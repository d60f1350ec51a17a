/*
 * Declares the four kinds of change and an internal generic interface that describes one change
 * within a strategy.
 */
namespace PMAdapterInterface
{
    public enum ChangeType
    {
        Insert, Delete, Change, Move
    }

    interface IChangeInfo<T>
    {
        PMAdapterInterface.ChangeType ChangeType { get; }
        int StrategyId { get; }
        T First { get; }
        T Second { get; }
        T LowerMoveBound { get; }
    }
}
