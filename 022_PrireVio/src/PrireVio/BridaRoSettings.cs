/*
 * Builds a fixed-size dialog with a two-column grid of labelled boxes and fills the boxes from the
 * stored settings or from built-in defaults. On OK it writes the values back through
 * Utils.WriteSettings. GetSettings turns the boxes into connection parameters, and Save uses it
 * together with GetSimulated, so the stored values are the same ones callers read from the dialog.
 * The simulated choice counts only when a separate SimulatedVisible setting is stored as true.
 */
using System;
using System.Windows.Forms;
using BrineLia.AdjustableHeightControls;
using IxteTo;

namespace PrireVio
{
    /// <summary>
    /// The connection settings dialog: the server's TCP and HTTP address and port, and simulated
    /// trading where the "SimulatedVisible" setting shows it. OK stores the values as the defaults.
    /// </summary>
    public sealed class BridaRoSettings : Form
    {
        /// <summary>
        /// The order of these names fixes the index of each value read and written: 0 is the TCP
        /// address, 1 the TCP port, 2 the HTTP address, 3 the HTTP port and 4 simulated.
        /// </summary>
        private static readonly string[] s_names = { Utils.PropName_TCPAddress, Utils.PropName_TCPPort, Utils.PropName_HttpAddress, Utils.PropName_HttpPort, Utils.PropName_Simulated };

        private readonly TextBoxAdjustableHeight m_ip = new TextBoxAdjustableHeight();
        private readonly MaskedTextBoxAdjustableHeight m_port = new MaskedTextBoxAdjustableHeight { Mask = "00000" };
        private readonly TextBoxAdjustableHeight m_http_ip = new TextBoxAdjustableHeight();
        private readonly MaskedTextBoxAdjustableHeight m_http_port = new MaskedTextBoxAdjustableHeight { Mask = "00000" };
        private readonly CheckBox m_simulated = new CheckBox { Text = "Simulated" };
        /// <summary>Whether the dialog shows the choice; the box's Visible turns false once the dialog closes.</summary>
        private readonly bool m_simulated_visible;

        public BridaRoSettings()
        {
            Text = "Connection settings";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;

            TableLayoutPanel grid = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
            AddRow(grid, "TCP address", m_ip);
            AddRow(grid, "TCP port", m_port);
            AddRow(grid, "HTTP address", m_http_ip);
            AddRow(grid, "HTTP port", m_http_port);
            grid.Controls.Add(m_simulated);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) => Save();
            grid.Controls.Add(ok);
            grid.Controls.Add(cancel);
            Controls.Add(grid);
            AcceptButton = ok;
            CancelButton = cancel;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            string[] values = null;
            // The result is not checked because ReadSettings allocates one slot per name even when
            // the key is missing, and each absent value stays null and falls back to a default
            // below.
            Utils.ReadSettings(s_names, ref values);
            m_ip.Text = values[0] ?? "localhost";
            m_port.Text = values[1] ?? "5333";
            m_http_ip.Text = values[2] ?? "localhost";
            m_http_port.Text = values[3] ?? "8333";
            bool simulated;
            // A missing or unparseable value leaves the box unchecked, since TryParse fails on
            // null.
            m_simulated.Checked = bool.TryParse(values[4], out simulated) && simulated;
            string[] visible = null;
            // The stored text must be true in any letter case. ReadSettings returns false when the
            // value is missing, so the && skips ToLower on null.
            m_simulated_visible = Utils.ReadSettings(new[] { "SimulatedVisible" }, ref visible) && visible[0].ToLower() == "true";
            m_simulated.Visible = m_simulated_visible;
        }

        private static void AddRow(TableLayoutPanel _grid, string _label, Control _box)
        {
            _grid.Controls.Add(new Label { Text = _label, AutoSize = true, Anchor = AnchorStyles.Left });
            // Every box gets the same width, so the second column lines up.
            _box.Width = 160;
            _grid.Controls.Add(_box);
        }

        private void Save()
        {
            // Saves the trimmed and parsed values rather than the raw text, so a port that failed
            // to parse is stored as 0.
            SConnectionParams p = GetSettings();
            Utils.WriteSettings(s_names, new[] { p.m_IP, p.m_port.ToString(), p.m_http_IP, p.m_http_port.ToString(), GetSimulated().Simulated.ToString() });
        }

        public SConnectionParams GetSettings()
        {
            ushort port, http_port;
            // On failure ushort.TryParse leaves 0. An empty box fails, and so does 70000, which
            // fits the five-digit mask but exceeds 65535.
            ushort.TryParse(m_port.Text.Trim(), out port);
            ushort.TryParse(m_http_port.Text.Trim(), out http_port);
            return new SConnectionParams { m_IP = m_ip.Text.Trim(), m_port = port, m_http_IP = m_http_ip.Text.Trim(), m_http_port = http_port };
        }

        public AdditionalParams GetSimulated()
        {
            return new AdditionalParams { Simulated = m_simulated_visible && m_simulated.Checked };
        }
    }
}
