// Order kinds of the platform's property-objects interop assembly (PropObjectsInterop, which no
// part holds), as the editor's helpers map them.
namespace PropObjectsInterop
{
    internal enum EOrderAction { Buy, SellShort, BuyToCover, Sell }

    internal enum EMCOrderType { eBuy, eSellShort, eBuyToCover, eSell }
}

internal class UnknownActionException : System.ApplicationException { }

/// <summary>Patterns of study text.</summary>
internal static class RegularExpressions
{
    /// <summary>Bounds of a study name in code: a word boundary.</summary>
    public const string BeginStudyMask = @"\b";
}
