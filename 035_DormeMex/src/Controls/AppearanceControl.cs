/*
 * Builds the preferences page in code and binds it to a new AppearanceVM. It makes one
 * three-column grid row per column setting: the column's name, a button for its text colour and a
 * button for its background. Each button keeps its colour in step with the setting and opens a
 * colour dialog when clicked.
 */
namespace DormeMex.Controls
{
    using System;
    using System.Windows.Controls;
    using System.Windows.Media;
    using DormeMex.ViewModel;

    /// <summary>
    /// The preferences window's page: each column of its AppearanceVM with a button for its text colour
    /// and one for its background; a button shows the colour and picks a new one.
    /// </summary>
    public class AppearanceControl : UserControl
    {
        public AppearanceControl()
        {
            AppearanceVM vm = new AppearanceVM();
            DataContext = vm;
            Grid grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            // Rows are added in the order of vm.Columns, so the row index is the row count before
            // the add: 0 for the first column, 1 for the second.
            foreach (ColumnUISettings c in vm.Columns)
            {
                int row = grid.RowDefinitions.Count;
                grid.RowDefinitions.Add(new RowDefinition());
                Add(grid, new TextBlock { Text = c.Name, Margin = new System.Windows.Thickness(2) }, row, 0);
                // The getter and setter lambdas let one ColourButton serve either property of the
                // same column.
                Add(grid, ColourButton(c, () => c.Foreground, v => c.Foreground = v), row, 1);
                Add(grid, ColourButton(c, () => c.Background, v => c.Background = v), row, 2);
            }
            // Past 500 pixels of rows the grid scrolls instead of growing the page.
            Content = new ScrollViewer { Content = grid, MaxHeight = 500 };
        }

        private static void Add(Grid grid, System.Windows.UIElement e, int row, int column)
        {
            Grid.SetRow(e, row);
            Grid.SetColumn(e, column);
            grid.Children.Add(e);
        }

        private static Button ColourButton(ColumnUISettings c, Func<Color> get, Action<Color> set)
        {
            Button b = new Button { Width = 40, Margin = new System.Windows.Thickness(2), Background = new SolidColorBrush(get()) };
            // Any property change of the column repaints both of its buttons, not only the one
            // whose colour changed.
            c.PropertyChanged += (s, e) => b.Background = new SolidColorBrush(get());
            b.Click += (s, e) =>
            {
                Color old = get();
                // Only R, G and B cross between the WPF and WinForms colour types, so the dialog
                // and the stored colour are always opaque.
                using (System.Windows.Forms.ColorDialog d = new System.Windows.Forms.ColorDialog { Color = System.Drawing.Color.FromArgb(old.R, old.G, old.B) })
                    if (d.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        set(Color.FromRgb(d.Color.R, d.Color.G, d.Color.B));
            };
            return b;
        }
    }
}
