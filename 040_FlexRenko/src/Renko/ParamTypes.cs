namespace Renko
{
    /// <summary>Numbers of the plug-in's parameters in the host's IParams store.</summary>
    public enum EParamType
    {
        BoxSize,
        BoxSizeType,
        TrendOffset,
        ReversalOffset,
        InputType,
        ShowWick,
        ShowPhantomBars,
        ShowRealOpen,
        NewBarWhenExceeded,
        ShowTrendRealPriceOnly
    }

    /// <summary>How the box size is given. Unknown is what settings stored without a type hold;
    /// FixedPrice takes the box size as a price.</summary>
    public enum EBoxSizeType
    {
        Unknown,
        Points,
        Percent,
        FixedPrice
    }

    /// <summary>Which prices of a source bar feed the bricks.</summary>
    public enum EInputType
    {
        Close,
        OHLC
    }
}
