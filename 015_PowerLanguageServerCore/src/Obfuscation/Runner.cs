using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using PowerLanguage.Common;

namespace PowerLanguage.ServerCore.Obfuscation
{
    /// <summary>
    /// The study protectors found beside the program: each program in "<RootPath>Obfuscators" is one,
    /// named by its file name. A protector is run on one study source file at a time, with the
    /// folders of the study's assemblies to probe.
    /// </summary>
    internal sealed class Runner
    {
        private readonly Dictionary<string, string> m_protectors;

        private Runner(Dictionary<string, string> _protectors)
        {
            m_protectors = _protectors;
        }

        public static Runner Create()
        {
            var found = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var dir = new DirectoryInfo(Path.Combine(Utils.RootPath, "Obfuscators"));
            if (dir.Exists)
                foreach (FileInfo exe in dir.GetFiles("*.exe"))
                    found[Path.GetFileNameWithoutExtension(exe.Name)] = exe.FullName;
            return new Runner(found);
        }

        public string[] Names
        {
            get { return m_protectors.Keys.ToArray(); }
        }

        public string[] ProbePaths { get; set; }

        public void Execute(string _name, string _file)
        {
            string exe;
            if (!m_protectors.TryGetValue(_name, out exe))
                throw new ArgumentException("Unknown study protector: " + _name);
            var args = new List<string> { _file };
            if (ProbePaths != null)
                args.AddRange(ProbePaths);
            using (Process p = Process.Start(new ProcessStartInfo(exe, string.Join(" ", args.Select(a => "\"" + a + "\"")))
                { UseShellExecute = false, CreateNoWindow = true }))
            {
                p.WaitForExit();
                if (p.ExitCode != 0)
                    throw new InvalidOperationException(string.Format("Study protector {0} failed on {1} ({2}).", _name, _file, p.ExitCode));
            }
        }
    }
}
