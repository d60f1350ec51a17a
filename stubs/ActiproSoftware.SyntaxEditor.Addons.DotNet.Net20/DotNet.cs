// Stand-in for the SyntaxEditor .NET add-on: the project resolver that keeps the referenced
// assemblies and the cache folder of parsed code, and the VB language with its context lookup.
// No source is parsed: contexts are empty.
using System;
using System.Collections.Generic;
using System.IO;

namespace ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom
{
    public class DotNetProjectResolver : IDisposable
    {
        public string CachePath { get; set; }
        public List<string> CodeSnippetFolders { get; } = new List<string>();
        public List<string> ExternalReferences { get; } = new List<string>();

        public void AddExternalReferenceForMSCorLib() { AddExternalReferenceForSystemAssembly("mscorlib"); }

        public void AddExternalReferenceForSystemAssembly(string assemblyName)
        {
            if (!ExternalReferences.Contains(assemblyName)) ExternalReferences.Add(assemblyName);
        }

        /// <summary>Removes the cache files (named after their assembly) of assemblies no longer referenced.</summary>
        public void PruneCache()
        {
            if (CachePath == null || !Directory.Exists(CachePath)) return;
            var used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (string reference in ExternalReferences)
                used.Add(reference.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) ? Path.GetFileNameWithoutExtension(reference) : reference);
            foreach (string file in Directory.GetFiles(CachePath))
                if (!used.Contains(Path.GetFileNameWithoutExtension(file))) File.Delete(file);
        }

        /// <summary>Nothing is held open; the references stay known, so the cache can still be pruned.</summary>
        public void Dispose() { }
    }
}

namespace ActiproSoftware.SyntaxEditor.Addons.DotNet.Context
{
    public class DotNetContext
    {
        public int Offset { get; set; }
    }
}

namespace ActiproSoftware.SyntaxEditor.Addons.VB
{
    using ActiproSoftware.SyntaxEditor.Addons.DotNet.Context;

    public class VBSyntaxLanguage
    {
        public virtual DotNetContext GetContext(SyntaxEditor syntaxEditor, int offset, bool forTypeOnly, bool allowMemberScopeAnalysis)
        {
            return new DotNetContext { Offset = offset };
        }
    }
}
