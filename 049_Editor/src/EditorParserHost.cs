/*
 * Manages the C# semantic parser support. InitializeCache prepares a cache folder, starts the
 * parser service and loads mscorlib and the standard assemblies into projectResolver. Dispose
 * stops the service and then releases and prunes the resolver.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using ActiproSoftware.SyntaxEditor;

using PowerLanguage.Common;

internal sealed partial class SemanticParserHost : EditorServiceBase, IDisposable
{
    public void Dispose()
    {
        // The disposed flag makes repeat calls do nothing; failures during shutdown are only
        // logged.
        if (disposed)
            return;
        disposed = true;
        try
        {
            SemanticParserService.Stop();
            projectResolver.Dispose();
            projectResolver.PruneCache();
        }
        catch (Exception ex)
        {
            Trace.TraceError(ex.ToString());
        }
    }

    private void InitializeCache()
    {
        string path = Path.Combine(ProductPathInfo.ProductPathInfo.ApplicationData, "CSharp.ASTCache");
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
            // Only a newly created cache folder is opened to Everyone.
            DirectoryUtilities.SetUserAccess(path, true, false, false);
        }

        projectResolver.CachePath = path;
        projectResolver.CodeSnippetFolders.Clear();

        // The service is started before references are added. A failure adding mscorlib is logged,
        // and the standard assemblies are still added.
        SemanticParserService.Start();
        try
        {
            projectResolver.AddExternalReferenceForMSCorLib();
        }
        catch (Exception exception)
        {
            Trace.TraceError(exception.ToString());
        }

        AddSystemReferences(CSCompiler.StandardAssemblies);
    }

    public void AddSystemReferences(string[] assemblies)
    {
        // Each assembly is added on its own, so one failure is logged without stopping the rest.
        foreach (string str in assemblies)
        {
            try
            {
                projectResolver.AddExternalReferenceForSystemAssembly(str);
            }
            catch (Exception exception)
            {
                Trace.TraceError(exception.ToString());
            }
        }
    }
}
