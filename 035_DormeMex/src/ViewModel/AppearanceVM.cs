namespace DormeMex.ViewModel
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Media;
    using BrineLia;

    /// <summary>
    /// What the preferences window edits: the colours of the grid columns. An edit goes straight to the
    /// column; ApplyAndSave keeps the colours, Revert puts back the ones kept last.
    /// </summary>
    public class AppearanceVM : Notify
    {
        private readonly Dictionary<ColumnUISettings, Color[]> kept = new Dictionary<ColumnUISettings, Color[]>();

        public ObservableCollection<ColumnUISettings> Columns { get; } = new ObservableCollection<ColumnUISettings>();

        public void ApplyAndSave()
        {
            kept.Clear();
            foreach (ColumnUISettings c in Columns)
                kept[c] = new[] { c.Foreground, c.Background };
        }

        public void Revert()
        {
            foreach (KeyValuePair<ColumnUISettings, Color[]> k in kept)
            {
                k.Key.Foreground = k.Value[0];
                k.Key.Background = k.Value[1];
            }
        }

        public void InitToDefault()
        {
            foreach (ColumnUISettings c in Columns)
            {
                c.Foreground = SystemColors.WindowTextColor;
                c.Background = SystemColors.WindowColor;
            }
        }
    }
}
