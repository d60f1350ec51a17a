using System.Collections.Generic;
using System.IO;
using System.Linq;
using PowerLanguage.Common;

namespace PowerLanguage.ServerCore
{
    /// <summary>
    /// Copies the studies to be protected, with the functions they name, and writes the copies'
    /// sources into a folder of their own, where a protector can work on them.
    /// </summary>
    internal static class ExportImpl
    {
        internal sealed class Data
        {
            private readonly Dictionary<string, IStudy> m_sources = new Dictionary<string, IStudy>();
            private readonly HashSet<string> m_asm_paths = new HashSet<string>();

            public void AddSource(string _path, IStudy _clone) { m_sources.Add(_path, _clone); }
            public void AddAssembly(string _path) { m_asm_paths.Add(Path.GetDirectoryName(Path.GetFullPath(_path))); }

            public string[] GetSourcePaths() { return m_sources.Keys.ToArray(); }
            public string[] GetAsmPaths() { return m_asm_paths.ToArray(); }

            /// <summary>Gives each clone the text that the protector left in its file.</summary>
            public void ReadProtectedSources()
            {
                foreach (KeyValuePair<string, IStudy> source in m_sources)
                    source.Value.Text = File.ReadAllText(source.Key);
            }
        }

        /// <summary>
        /// Clones every study of _techs whose type is not a function, or whose name is in _func_names,
        /// and writes each clone's text to the export folder.
        /// </summary>
        public static List<IStudy> Clone(List<IStudy> _techs, List<string> _func_names, ref Data _data)
        {
            Utils.ClearExportDirectory();
            string dir = Path.Combine(Utils.ExportCompiledAssembliesDataPath, Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            var clones = new List<IStudy>();
            foreach (IStudy tech in _techs)
            {
                if (tech.ID.IsFunction && (_func_names == null || !_func_names.Contains(tech.Name)))
                    continue;
                IStudy clone = tech.Clone(tech.ID);
                string file = Path.Combine(dir, tech.FileNameOnly);
                File.WriteAllText(file, clone.Text ?? string.Empty);
                _data.AddSource(file, clone);
                foreach (string reference in clone.References)
                    _data.AddAssembly(reference);
                clones.Add(clone);
            }
            return clones;
        }
    }
}
