using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using HistoryLoaderLib;
using HistoryLoaderShedulerLib;
using Microsoft.Win32;

namespace HistoryLoader.Tests
{
    /// <summary>
    /// What the history loader changes on the machine: the tasks file, the entries of its logs
    /// folder (under Mono the backslashes of that path are part of names in its parent folder), the
    /// trace file that 046 opens for this process when 033's Main runs here, and the registry values
    /// it writes. Made before a test changes them, with the tasks file set aside so that the test
    /// starts from an empty store; Dispose puts them back.
    /// </summary>
    internal sealed class MachineState : IDisposable
    {
        private static readonly string LogsPath = ProductPathInfo.ProductPathInfo.HistoryLoaderDefaultLogsPath;
        private static readonly string[][] Values =
        {
            new[] { "", "Mode" }, new[] { HLUtils.RegMain, "HistoryLoader_Flag" }, new[] { HLUtils.RegMain, "HistoryLoader_LogsDir" }
        };

        private static readonly Process Self = Process.GetCurrentProcess();

        private readonly Dictionary<string, byte[]> m_files;
        private readonly string[] m_entries;
        private readonly object[] m_values;
        private readonly bool m_loaderKey;

        public MachineState()
        {
            var path = HlTaskSettingsManager.SerializationPath;
            m_entries = Entries();
            m_files = m_entries.Where(e => e.StartsWith(LogsPath) && File.Exists(e)).Concat(new[] { path })
                .ToDictionary(f => f, f => File.Exists(f) ? File.ReadAllBytes(f) : null);
            File.Delete(path);
            m_values = Values.Select(v => Registry.GetValue(Registry.CurrentUser.Name + "\\" + KeyName(v[0]), v[1], null)).ToArray();
            using (var key = Registry.CurrentUser.OpenSubKey(KeyName(HLUtils.RegMain)))
                m_loaderKey = key != null;
        }

        private static string[] Entries()
        {
            var folder = Path.GetDirectoryName(LogsPath + "\\x");
            var traces = ProductPathInfo.ProductPathInfo.ProductLogPath;
            return (Directory.Exists(folder) ? Directory.GetFileSystemEntries(folder).Where(e => e.StartsWith(LogsPath)) : new string[0])
                .Concat(Directory.Exists(traces) ? Directory.GetFiles(traces, Self.ProcessName + "_*_" + Self.Id + "_Trace.txt") : new string[0])
                .ToArray();
        }

        private static string KeyName(string subKey)
        {
            return (ProductPathInfo.ProductPathInfo.ProductRegistry.Trim('\\') + "\\" + subKey).Trim('\\');
        }

        public void Dispose()
        {
            foreach (var file in m_files)
            {
                if (file.Value != null)
                    File.WriteAllBytes(file.Key, file.Value);
                else
                    File.Delete(file.Key);
            }

            foreach (var entry in Entries().Except(m_entries))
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
