using System;
 
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace DormeMex.windows
{
    public partial class HelpForm : Form
    {
        public HelpForm()
        {
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentUICulture;
            InitializeComponent();
            CenterToParent();

            // The labels exist only after InitializeComponent, so these assignments must come
            // after it.
            this.Text = "About " + ProductPathInfo.ProductPathInfo.ProductName;
            labelVersion.Text = ProductPathInfo.ProductPathInfo.ProductVersion;
            labelCopyright.Text = ProductPathInfo.ProductPathInfo.ProductCopyright;
            labelWarningCopyright.Text = Properties.Resources.warningCopyright;
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
            Close();
        }
    }
}
