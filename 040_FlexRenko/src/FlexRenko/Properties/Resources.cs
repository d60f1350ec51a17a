namespace FlexRenko.Properties
{
    /// <summary>
    /// The plug-in's display texts (no resource file of the part survived): its description,
    /// names for the settings panel's lists, and the range error of the panel's edits.
    /// </summary>
    internal static class Resources
    {
        internal static string Description { get { return "Renko bars with a box size in points, percent or fixed price, trend and reversal offsets, wicks and phantom bars"; } }
        internal static string Vendor { get { return "Vendor"; } }
        internal static string LocalName { get { return "FlexRenko"; } }
        internal static string Close { get { return "Close"; } }
        internal static string OHLC { get { return "OHLC"; } }
        internal static string FixedPrice { get { return "Fixed Price"; } }
        internal static string Percent { get { return "Percent"; } }
        internal static string Points { get { return "Points"; } }
        internal static string ErrorInvalidateParam { get { return "The value must be from {0} to {1}"; } }
    }
}
