namespace BrineLia
{
    public partial class Notify
    {
        /// <summary>Whether a view model passes on the changes of the object it wraps (035's ColumnUISettings).</summary>
        public bool IsOnFireChange { get; set; } = true;
    }
}

namespace SimplesNET.GridUISettings
{
    /// <summary>The colours of one grid column, as colour numbers; a change raises PropertyChanged with the property's name.</summary>
    public class GridColumnSettingsRegistry : BrineLia.Notify
    {
        private int foreground;
        private int background;

        /// <summary>The column this entry colours.</summary>
        public string Name { get; set; }

        public int Foreground
        {
            get { return foreground; }
            set { foreground = value; OnPropertyChanged(() => Foreground); }
        }

        public int Background
        {
            get { return background; }
            set { background = value; OnPropertyChanged(() => Background); }
        }
    }
}

namespace BrineLia.GridUISettings
{
    using System.Collections.Generic;
    using SimplesNET.GridUISettings;

    /// <summary>
    /// The look of one grid: the header and data fonts and the colours of its columns. A change of a
    /// font or of a column's colours raises PropertyChanged.
    /// </summary>
    public class GridSettingsRegistry : Notify
    {
        private string fontNameHeader = "Microsoft Sans Serif";
        private float fontSizeHeader = 8.25f;
        private bool fontBoldHeader = true;
        private string fontNameData = "Microsoft Sans Serif";
        private float fontSizeData = 8.25f;
        private bool fontBoldData;

        public string FontNameHeader { get { return fontNameHeader; } set { fontNameHeader = value; OnPropertyChanged(() => FontNameHeader); } }
        public float FontSizeHeader { get { return fontSizeHeader; } set { fontSizeHeader = value; OnPropertyChanged(() => FontSizeHeader); } }
        public bool FontBoldHeader { get { return fontBoldHeader; } set { fontBoldHeader = value; OnPropertyChanged(() => FontBoldHeader); } }
        public string FontNameData { get { return fontNameData; } set { fontNameData = value; OnPropertyChanged(() => FontNameData); } }
        public float FontSizeData { get { return fontSizeData; } set { fontSizeData = value; OnPropertyChanged(() => FontSizeData); } }
        public bool FontBoldData { get { return fontBoldData; } set { fontBoldData = value; OnPropertyChanged(() => FontBoldData); } }

        /// <summary>The columns' colours, each under its column's name.</summary>
        public List<GridColumnSettingsRegistry> Columns { get; set; } = new List<GridColumnSettingsRegistry>();

        /// <summary>The colours of the named column, added with the given colours the first time it is asked for.</summary>
        public GridColumnSettingsRegistry Column(string name, int foreground, int background)
        {
            GridColumnSettingsRegistry c = Columns.Find(x => x.Name == name);
            if (c == null)
            {
                c = new GridColumnSettingsRegistry { Name = name, Foreground = foreground, Background = background };
                Columns.Add(c);
            }
            if (watched.Add(c))
                c.PropertyChanged += (s, e) => OnPropertyChanged(() => Columns);
            return c;
        }

        private readonly HashSet<GridColumnSettingsRegistry> watched = new HashSet<GridColumnSettingsRegistry>();
    }
}

namespace BrineLia
{
    /// <summary>Sizes in pixels at 96 dpi, scaled to the screen's dpi.</summary>
    public static class DisplaySetting
    {
        private static float? scale;

        public static int ScaleValue(int value)
        {
            if (!scale.HasValue)
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero))
                    scale = g.DpiY / 96f;
            return (int)System.Math.Round(value * scale.Value);
        }
    }
}
