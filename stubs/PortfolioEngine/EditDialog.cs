// Stand-in for the host's dialogs that the portfolio engine opens to pick an instrument or a signal:
// a plain form of labelled text boxes with OK and Cancel.
using System.Linq;
using System.Windows.Forms;
using PMAdapterInterface.environment;

namespace PortfolioEngine
{
    public class EditDialog : Form
    {
        private readonly TextBox[] m_boxes;

        public EditDialog(string _title, string[] _labels, string[] _values)
        {
            Text = _title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(8) };
            m_boxes = new TextBox[_labels.Length];
            for (int i = 0; i < _labels.Length; i++)
            {
                table.Controls.Add(new Label { Text = _labels[i], AutoSize = true, Anchor = AnchorStyles.Left });
                table.Controls.Add(m_boxes[i] = new TextBox { Text = _values[i], Width = 220 });
            }
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true, Anchor = AnchorStyles.Right };
            buttons.Controls.AddRange(new Control[] { ok, cancel });
            table.Controls.Add(buttons);
            table.SetColumnSpan(buttons, 2);
            Controls.Add(table);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The values typed, trimmed, in the order of the labels.</summary>
        public string[] Values { get { return m_boxes.Select(b => b.Text.Trim()).ToArray(); } }

        /// <summary>Shows the dialog over the main window; the values, or null when it is cancelled.</summary>
        public static string[] Ask(IEnvironment _env, string _title, string[] _labels, string[] _values)
        {
            using (EditDialog d = new EditDialog(_title, _labels, _values))
                return d.ShowDialog(Control.FromHandle(_env.MainHwnd)) == DialogResult.OK ? d.Values : null;
        }
    }
}
