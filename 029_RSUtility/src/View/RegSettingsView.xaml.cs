/*
 * Settings window that closes on Escape and, when its RegSettingsVM reports changes, asks before
 * closing whether to apply them.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using RSUtility.ViewModel;
using BrineLia.SyraRia;
using WPFControls;

namespace RSUtility.View
{
    /// <summary>
    /// Interaction logic for RegSettingsView.xaml
    /// </summary>
    public partial class RegSettingsView : Window
    {
        public RegSettingsView()
        {
            InitializeComponent();
            
            
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key==Key.Escape)
                this.Close();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // A missing or different DataContext skips the prompt.
            RegSettingsVM vb = DataContext as RegSettingsVM;
            if (vb != null && vb.IsChanged)
            {
                // Yes applies then closes, No closes without applying, and Cancel (also the
                // default) keeps the window open; Escape goes through this same path.
                var r = CustomMessageBox.Show(string.Format("Хотите применить настройки?\r\n{0}", vb.ToStringChange()),
                        "RSUtility",CustomMessageBoxButtons.YesNoCancel,CustomMessageBoxImage.Question,CustomMessageBoxResult.Cancel,this);
                if (r == CustomMessageBoxResult.Yes)
                    vb.Apply();
                else if (r == CustomMessageBoxResult.Cancel)
                    e.Cancel = true;
            }
            // Called after the decision so Closing handlers see the final Cancel value.
            base.OnClosing(e);
        }
    }
}
