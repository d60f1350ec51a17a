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
