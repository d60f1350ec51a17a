using BrineLia;
using System;
using System.Windows;

namespace BeldeRia.WELVIVIK.View
{
    /// <summary>The splash window of COMSplashDlg; a nonzero parent handle becomes its owner.</summary>
    public partial class SplashView : Window
    {
        public SplashView(Int64 parent)
        {
            InitializeComponent();
            if (parent != 0L)
            {
                UIHelper.SetWindowOwner(this, parent, true);
                WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
        }
    }
}
