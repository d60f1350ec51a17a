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

        /// <summary>Removes cache files that no reference uses any more.</summary>
        public void PruneCache()
        {
            if (CachePath == null || !Directory.Exists(CachePath)) return;
            foreach (string file in Directory.GetFiles(CachePath))
                if (!ExternalReferences.Contains(Path.GetFileNameWithoutExtension(file))) File.Delete(file);
        }

        public void Dispose() { ExternalReferences.Clear(); }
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
