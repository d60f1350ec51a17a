namespace BrineLia
{
    /// <summary>How many decimals a number column shows: fixed D0..D10, by the data (Auto), currency or percent.</summary>
    public enum EDigitFormatType
    {
        Auto,
        D0,
        D1,
        D2,
        D3,
        D4,
        D5,
        D6,
        D7,
        D8,
        D9,
        D10,
        Currency,
        Percent,
    }
}
