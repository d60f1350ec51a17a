using System;

namespace PowerLanguage
{
    public enum DataLoadedEvent { None, Data, NewRTData, RTDataChanged, Completed, Error }

    /// <summary>A bar with the volume at each of its price levels.</summary>
    public struct BarPriceLevels
    {
        public Bar Bar;
    }

    /// <summary>A time-price-opportunity profile of one bar.</summary>
    public struct TPOProfile
    {
    }

    public struct StatusLineData
    {
    }

    /// <summary>What a data load has brought so far, and the event of this call.</summary>
    public interface IDataLoaderResult
    {
        bool IsCompleted { get; }
        object State { get; }
        Bar[] Data { get; }
        BarPriceLevels[] Data2 { get; }
        TPOProfile[] TPOData { get; }
        InstrumentDataRequest Request { get; }
        Bar? RTData { get; set; }
        BarPriceLevels? RTData2 { get; set; }
        TPOProfile? RTTPOData { get; set; }
        StatusLineData? SLData { get; set; }
        DataLoadedEvent Event { get; }
    }

    public delegate void LoadDataCallback(IDataLoaderResult result);

    /// <summary>TPO settings of a data stream.</summary>
    public interface ITPOSettings
    {
        bool IsTPOResolution { get; }
        double TPOTickSize { get; }
    }

    /// <summary>A data stream of TPO profiles: levels, point of control and blocks per price.</summary>
    public interface IInstrumentTPO
    {
        ITPOSettings Settings { get; }
        ISeries<double> LevelHigh { get; }
        ISeries<double> LevelLow { get; }
        ISeries<double> POCPrice { get; }
        ISeries<long> POCBlocks { get; }
        long BlocksByPrice(double price, int barsAgo);
    }
}

namespace PowerLanguage.DataLoader
{
    /// <summary>Loads the bars of a request, history first, then live updates, through the callback.</summary>
    public interface IDataLoader
    {
        IDataLoaderResult BeginLoadData(InstrumentDataRequest request, LoadDataCallback sink, object state);
        void EndLoadData(IDataLoaderResult result);
    }
}
