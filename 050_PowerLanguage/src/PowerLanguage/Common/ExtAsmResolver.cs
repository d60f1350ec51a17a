/*
 * Resolves assemblies the runtime cannot find on its own by looking them up in a list of files set
 * through AssemblyRefs. The constructor hooks the current AppDomain's AssemblyResolve event and
 * Dispose unhooks it. The setter rebuilds the name-to-file map under a lock, and the handler reads
 * a locked copy, so a resolve never sees a half-rebuilt map.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace PowerLanguage.Common
{
    public sealed class ExtAsmResolver : IDisposable
    {
        /// <summary>
        /// Copies the map under the lock so the handler can read it while AssemblyRefs is being
        /// reassigned.
        /// </summary>
        private Dictionary<string, FileInfo> GetReferences()
        {
            lock (_references)
            {
                return new Dictionary<string, FileInfo>(_references);
            }
        }
        
        private volatile bool _disposed = false;

        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            var refs = GetReferences();
            var name = new AssemblyName(args.Name);
            FileInfo file;
            
            if (refs.TryGetValue(name.Name.ToUpper(), out file))
                return Assembly.LoadFrom(file.FullName);
            
            return null;
        }

        public ExtAsmResolver()
        {
            AppDomain.CurrentDomain.AssemblyResolve += 
                CurrentDomain_AssemblyResolve;
        }

        public IEnumerable<string> AssemblyRefs
        {
            set
            {
                lock (_references)
                {
                    _references.Clear();
                    foreach (string ass in value)
                    {
                        var info = new FileInfo(ass);
                        string name = Path.GetFileNameWithoutExtension(info.Name).ToUpper();

                        // Paths that do not exist at assignment time are dropped. When two paths
                        // share a name, such as "a\X.dll" and "b\x.exe", only the first is kept
                        // under "X".
                        if (info.Exists && !_references.ContainsKey(name))
                            _references.Add(name, info);
                    }
                }
            }
        }

        public void Dispose()
        {
            // A second Dispose call returns here without detaching again.
            if (_disposed) return;
            _disposed = true;
            AppDomain.CurrentDomain.AssemblyResolve -= 
                CurrentDomain_AssemblyResolve;
        }

        private readonly Dictionary<string, FileInfo> _references = 
            new Dictionary<string, FileInfo>();
    }
}
