using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace DormeMex
{
    /// <summary>
    /// What a workspace file (.pws) holds: the portfolio manager's saved bytes, the tree's node states
    /// and the layouts of the AT-optimisation and strategy-details windows.
    /// </summary>
    [Serializable]
    public class WorkspaceData
    {
        public byte[] PortfolioManager;
        public byte[] Gui;
        public string ATOPT;
        public string StrategyDetailsState;
    }

    /// <summary>
    /// The most recently opened or saved workspace files, newest first, at most MaxCount; kept in the
    /// program's registry key (value RecentPortfolios).
    /// </summary>
    public class RecentPortfolioList
    {
        public const int MaxCount = 8;
        private const string RegValue = "RecentPortfolios";
        private readonly List<string> m_items = new List<string>();

        public RecentPortfolioList()
        {
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(PortfolioCommon.RegistryUtils.SubKeyPath))
            {
                string[] saved = key.GetValue(RegValue) as string[];
                if (saved != null)
                    m_items.AddRange(saved);
            }
        }

        public IList<string> Items { get { return m_items.AsReadOnly(); } }

        public event EventHandler Changed;

        public void OnWspOpertion(string _path)
        {
            string full = Path.GetFullPath(_path);
            m_items.RemoveAll(p => string.Equals(p, full, StringComparison.OrdinalIgnoreCase));
            m_items.Insert(0, full);
            if (m_items.Count > MaxCount)
                m_items.RemoveRange(MaxCount, m_items.Count - MaxCount);
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(PortfolioCommon.RegistryUtils.SubKeyPath))
                key.SetValue(RegValue, m_items.ToArray(), Microsoft.Win32.RegistryValueKind.MultiString);
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }

    /// <summary>The save dialog for workspace files; a name without extension gets the default one.</summary>
    public class SaveAsEx
    {
        private readonly SaveFileDialog m_dialog = new SaveFileDialog();

        public SaveAsEx(string _defaultExt)
        {
            m_dialog.DefaultExt = _defaultExt;
            m_dialog.AddExtension = true;
            m_dialog.OverwritePrompt = true;
        }

        public string Filter { get { return m_dialog.Filter; } set { m_dialog.Filter = value; } }
        public string FileName { get { return m_dialog.FileName; } set { m_dialog.FileName = value; } }
        public DialogResult ShowDialog() { return m_dialog.ShowDialog(); }
    }
}
