using System;
using System.IO;
using System.Linq;
using HistoryLoaderLib;
using HistoryLoaderShedulerLib;
using Microsoft.Win32;

namespace HistoryLoader.Tests
{
    /// <summary>
    /// What the history loader changes on the machine: the tasks file, the entries of its logs
    /// folder (under Mono the backslashes of that path are part of names in its parent folder) and
    /// the registry values it writes. Made before a test changes them; Dispose puts them back.
    /// </summary>
    internal sealed class MachineState : IDisposable
    {
        private static readonly string LogsPath = ProductPathInfo.ProductPathInfo.HistoryLoaderDefaultLogsPath;
        private static readonly string[][] Values =
        {
            new[] { "", "Mode" }, new[] { HLUtils.RegMain, "HistoryLoader_Flag" }, new[] { HLUtils.RegMain, "HistoryLoader_LogsDir" }
        };

        private readonly byte[] m_tasks;
        private readonly string[] m_logs;
        private readonly object[] m_values;
        private readonly bool m_loaderKey;

        public MachineState()
        {
            var path = HlTaskSettingsManager.SerializationPath;
            m_tasks = File.Exists(path) ? File.ReadAllBytes(path) : null;
            m_logs = LogsEntries();
            m_values = Values.Select(v => Registry.GetValue(Registry.CurrentUser.Name + "\\" + KeyName(v[0]), v[1], null)).ToArray();
            using (var key = Registry.CurrentUser.OpenSubKey(KeyName(HLUtils.RegMain)))
                m_loaderKey = key != null;
        }

        private static string[] LogsEntries()
        {
            var folder = Path.GetDirectoryName(LogsPath + "\\x");
            return Directory.Exists(folder) ? Directory.GetFileSystemEntries(folder).Where(e => e.StartsWith(LogsPath)).ToArray() : new string[0];
        }

        private static string KeyName(string subKey)
        {
            return (ProductPathInfo.ProductPathInfo.ProductRegistry.Trim('\\') + "\\" + subKey).Trim('\\');
        }

        public void Dispose()
        {
            var path = HlTaskSettingsManager.SerializationPath;
            if (m_tasks != null)
                File.WriteAllBytes(path, m_tasks);
            else
                File.Delete(path);

            foreach (var entry in LogsEntries().Except(m_logs))
            {
                if (Directory.Exists(entry))
                    Directory.Delete(entry, true);
                else
                    File.Delete(entry);
            }

            for (int i = 0; i < Values.Length; i++)
                using (var key = Registry.CurrentUser.CreateSubKey(KeyName(Values[i][0])))
                {
                    if (m_values[i] == null)
                        key.DeleteValue(Values[i][1], false);
                    else
                        key.SetValue(Values[i][1], m_values[i]);
                }
            if (!m_loaderKey)
                Registry.CurrentUser.DeleteSubKeyTree(KeyName(HLUtils.RegMain), false);
        }
    }
}
