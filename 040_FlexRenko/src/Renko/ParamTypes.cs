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
    /// Value is the name the brick code gives a fixed price (the box size taken as it is).</summary>
    public enum EBoxSizeType
    {
        Unknown,
        Points,
        Percent,
        FixedPrice,
        Value = FixedPrice
    }

    /// <summary>Which prices of a source bar feed the bricks.</summary>
    public enum EInputType
    {
        Close,
        OHLC
    }
}
