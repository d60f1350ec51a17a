/*
 * Gives the program's localized strings and one drawn icon. Each string property looks its key up
 * through one ResourceManager that is created on first use, with Culture deciding the language; a
 * null Culture means the current UI culture. The icon is painted afresh on every read instead of
 * being loaded from the resources.
 */
namespace DormeMex.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>The program's strings (Properties/Resources.resx).</summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            // The base name must match the embedded resource's name; if it does not, lookups throw
            // MissingManifestResourceException instead of returning text.
            get { return resourceMan ?? (resourceMan = new ResourceManager("DormeMex.Properties.Resources", typeof(Resources).Assembly)); }
        }

        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// GetString returns null for a key the resources do not contain, so a property with a
        /// misspelt key yields null.
        /// </summary>
        private static string Get(string _name) { return ResourceManager.GetString(_name, Culture); }

        internal static string MainFormPortfolio_Backtester { get { return Get("MainFormPortfolio_Backtester"); } }
        internal static string warningCopyright { get { return Get("warningCopyright"); } }
        internal static string renameStrategyWarning { get { return Get("renameStrategyWarning"); } }
        internal static string Tools { get { return Get("Tools"); } }
        internal static string RTNotPossibleOnHistoricalData { get { return Get("RTNotPossibleOnHistoricalData"); } }
        internal static string ATNotPossibleOnHistoricalData { get { return Get("ATNotPossibleOnHistoricalData"); } }
        internal static string RTGraphForm_InitializeComponent_Performance_Graph { get { return Get("RTGraphForm_InitializeComponent_Performance_Graph"); } }
        internal static string Oxy_toolTip { get { return Get("Oxy_toolTip"); } }
        internal static string MsgResetToDefault { get { return Get("MsgResetToDefault"); } }
        internal static string DateTime { get { return Get("DateTime"); } }
    }

    /// <summary>The program's images.</summary>
    internal static class ResourceImagesManager
    {
        /// <summary>Icon of the symbol-list window: a plain list glyph.</summary>
        internal static Bitmap Tab_InstrumentList
        {
            get
            {
                // Each read makes a new bitmap, and the caller owns it and must dispose of it.
                Bitmap b = new Bitmap(16, 16);
                // y takes the values 3, 7, 11 and 15, giving four bars 12 pixels wide from x = 2;
                // the bitmap's edge cuts the last bar to one pixel row.
                using (Graphics g = Graphics.FromImage(b))
                    for (int y = 3; y < 16; y += 4)
                        g.FillRectangle(Brushes.SteelBlue, 2, y, 12, 2);
                return b;
            }
        }
    }
}
