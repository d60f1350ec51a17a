// The commands the main form carries out itself: new, open, compile, import and export of studies.
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using PowerLanguage.Common;
using PowerLanguage.Editor.windows.Exchange;
using PowerLanguage.Server;

/// <summary>
/// Answers only for new, open, compile, compile-all, import and export. MenuCommandBinder asks this
/// object first, so every other command falls through to the active document window.
/// </summary>
internal sealed class MainFormCommands : IMainFormGuiManager
{
    private readonly MainForm form;

    public MainFormCommands(MainForm form) { this.form = form; }

    public bool CanExecute(EditorCommand command)
    {
        switch (command)
        {
            case EditorCommand.NewStudy: case EditorCommand.NewFunction: case EditorCommand.NewIndicator: case EditorCommand.NewSignal:
            case EditorCommand.OpenTechnique: case EditorCommand.Compile: case EditorCommand.CompileAll:
            case EditorCommand.Import: case EditorCommand.Export:
                return true;
            default:
                return false;
        }
    }

    public void Execute(EditorCommand command)
    {
        switch (command)
        {
            // NewStudy falls through to the indicator case, so a plain new study is always an
            // indicator.
            case EditorCommand.NewStudy:
            case EditorCommand.NewIndicator: New(StudyType.Indicator); break;
            case EditorCommand.NewSignal: New(StudyType.Strategy); break;
            // Functions go through the study settings form instead of the name prompt, and a
            // window opens only when that form closes with OK.
            case EditorCommand.NewFunction:
                using (var settings = new StudySettingsForm(form))
                {
                    if (settings.ShowDialog(form) == DialogResult.OK) form.ShowStudyWindow((IStudy)settings.GetFunctionStudy());
                }
                break;
            case EditorCommand.OpenTechnique: Open(); break;
            case EditorCommand.Compile: form.CompileStudies(); break;
            case EditorCommand.CompileAll: form.CompileAllStudies(); break;
            case EditorCommand.Import: Import(); break;
            case EditorCommand.Export: Export(); break;
        }
    }

    private void New(StudyType type)
    {
        // A null answer ends the command without creating anything.
        string name = TextPrompt.Ask(form, string.Empty);
        if (name == null) return;
        try
        {
            // The name is trimmed before use, and the language is the current editor default. A
            // refused name throws ApplicationException, which is caught below.
            form.ShowStudyWindow(form.CreateStudy(name.Trim(), type, EditorLanguage.GetDefault()));
        }
        catch (ApplicationException)
        {
            // NoOp has told the user why the name was refused.
        }
    }

    private void Open()
    {
        // The picker is built here in code. It is disposed with the using block, together with its
        // list and button.
        using (var dialog = new Form { Text = TechStatistics.GetAvailableTechsLabel(), StartPosition = FormStartPosition.CenterParent })
        {
            var list = new ListBox { Dock = DockStyle.Fill, Sorted = true };
            // Each row wraps the study in a StudyItem, so the sorted list orders rows by "Name
            // (Type)".
            foreach (IStudy study in form.serverManager.Studies) list.Items.Add(new StudyItem(study));
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // Setting DialogResult on a modal form closes it, so a double-click works like the OK
            // button.
            list.DoubleClick += (s, e) => dialog.DialogResult = DialogResult.OK;
            dialog.Controls.Add(list);
            dialog.Controls.Add(ok);
            // OK with no row selected opens nothing.
            if (dialog.ShowDialog(form) == DialogResult.OK && list.SelectedItem != null)
                form.OpenStudy(((StudyItem)list.SelectedItem).Study.ID);
        }
    }

    private void Import()
    {
        using (var dialog = new OpenFileDialog { Multiselect = true })
        {
            // Multiselect lets one import read studies from several files at once.
            if (dialog.ShowDialog(form) == DialogResult.OK) ImportFiles(form, dialog.FileNames);
        }
    }

    /// <summary>Imports a file's studies into the study server (the file given at start-up).</summary>
    public static void ImportFile(MainForm form, string path) { ImportFiles(form, new[] { path }); }

    /// <summary>Lets the user pick studies from files, resolves the conflicts with the server's
    /// studies, and adds or changes the accepted ones.</summary>
    public static void ImportFiles(MainForm form, string[] paths)
    {
        // Any failure while loading, choosing or writing is shown as a message box and ends the
        // import. Candidates already added before the failure stay on the server.
        try
        {
            var loader = new StudyListLoader();
            loader.LoadFromPaths(paths, form.serverManager.Exchanger.Importer);
            using (var dialog = new ExchangeDialog<DiffImportPresenter.ImportCandidate>(loader))
            {
                // Cancelling the choice leaves the server unchanged.
                if (dialog.ShowDialog(form) != DialogResult.OK) return;
                List<DiffImportPresenter.ImportCandidate> accepted =
                    new DiffImportPresenter(dialog.CompareSource).ResolveImports(form.serverManager, dialog.SelectedTechniques, form);
                // A null result from ResolveImports means nothing is imported.
                if (accepted != null) Import(form.serverManager, accepted);
            }
        }
        catch (Exception ex)
        {
            ProductPathInfo.ProductPathInfo.MessageBox(form, ex.Message);
        }
    }

    /// <summary>Adds the accepted candidates, or changes the server's study of the same ID.</summary>
    public static void Import(ServerProxy server, IEnumerable<DiffImportPresenter.ImportCandidate> accepted)
    {
        foreach (DiffImportPresenter.ImportCandidate candidate in accepted)
        {
            // The candidate's ImportedStudies is told before the server is changed.
            if (candidate.ImportedStudies != null) candidate.ImportedStudies.OnStudyImported(candidate.Study);
            // Each candidate is checked by ID: an existing study is changed in place, a new ID is
            // added.
            if (server.Exist(candidate.Study.ID)) server.Change(candidate.Study);
            else server.Add(candidate.Study);
        }
    }

    /// <summary>Writes the studies the user picks to a file, protected by the chosen obfuscator if asked.</summary>
    private void Export()
    {
        var group = new ServerStudyGroup();
        group.LoadServer(form.serverManager);
        using (var dialog = new ExchangeDialog<IStudy>(group))
        using (var save = new SaveFileDialog())
        {
            // The study choice comes first, then the target file. Cancelling either dialog ends
            // without writing.
            if (dialog.ShowDialog(form) != DialogResult.OK || save.ShowDialog(form) != DialogResult.OK) return;
            try
            {
                List<IStudy> studies = dialog.SelectedTechniques.ToList();
                string obfuscator;
                if (dialog.IsNeedProtectionCode(out obfuscator))
                    studies = form.serverManager.ProtectTechniques(obfuscator, studies, new List<string>());
                // All chosen studies are written to the single file picked in the save dialog.
                form.serverManager.Exchanger.Exporter.Write(studies.ToArray(), save.FileName);
            }
            catch (Exception ex)
            {
                ProductPathInfo.ProductPathInfo.MessageBox(form, ex.Message);
            }
        }
    }

    /// <summary>
    /// Wraps a study so the ListBox can show it and sort it by the text that ToString returns.
    /// </summary>
    private sealed class StudyItem
    {
        public readonly IStudy Study;
        public StudyItem(IStudy study) { Study = study; }
        public override string ToString() { return Study.Name + " (" + Study.Type + ")"; }
    }
}
