// Watches the studies' source folder for edits made outside the editor (for instance in Visual
// Studio through the studies' solution) and reloads the open editors of the changed studies.
using System;
using System.IO;
using System.Windows.Forms;
using PowerLanguage.Common;

internal sealed class StudyWatcher : IDisposable
{
    private readonly MainForm form;
    private readonly FileSystemWatcher watcher;

    public StudyWatcher(MainForm form)
    {
        this.form = form;
        try
        {
            string folder = Path.GetDirectoryName(Utils.SSln2010FullName);
            if (!Directory.Exists(folder)) return;
            watcher = new FileSystemWatcher(folder) { IncludeSubdirectories = true, NotifyFilter = NotifyFilters.LastWrite };
            watcher.Changed += OnChanged;
            watcher.EnableRaisingEvents = true;
        }
        catch (Exception ex)
        {
            System.Diagnostics.Trace.TraceError(ex.ToString());
        }
    }

    private void OnChanged(object sender, FileSystemEventArgs e)
    {
        if (!form.IsHandleCreated) return;
        form.BeginInvoke(new MethodInvoker(() =>
        {
            foreach (IStudy study in form.editorManager.GetOpenStudies())
            {
                if (string.Equals(study.FileName, e.FullPath, StringComparison.OrdinalIgnoreCase))
                    form.editorManager.OpenTechStudy(study).ReloadStudy(form.editorManager.Technique(study.ID));
            }
        }));
    }

    public void Dispose()
    {
        if (watcher != null) watcher.Dispose();
    }
}
