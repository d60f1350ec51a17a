// The commands the main form carries out itself: new, open, compile, import and export of studies.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PowerLanguage.Common;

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
            case EditorCommand.NewStudy:
            case EditorCommand.NewIndicator: New(StudyType.Indicator); break;
            case EditorCommand.NewSignal: New(StudyType.Strategy); break;
            case EditorCommand.NewFunction: New(StudyType.Function); break;
            case EditorCommand.OpenTechnique: Open(); break;
            case EditorCommand.Compile: form.CompileStudies(); break;
            case EditorCommand.CompileAll: form.CompileAllStudies(); break;
            case EditorCommand.Import: Import(); break;
            case EditorCommand.Export: Export(); break;
        }
    }

    private void New(StudyType type)
    {
        string name = TextPrompt.Ask(form, string.Empty);
        if (name == null) return;
        try
        {
            form.ShowStudyWindow(form.CreateStudy(name.Trim(), type, EditorLanguage.GetDefault()));
        }
        catch (ApplicationException)
        {
            // NoOp has told the user why the name was refused.
        }
    }

    private void Open()
    {
        using (var dialog = new Form { Text = TechStatistics.GetAvailableTechsLabel(), StartPosition = FormStartPosition.CenterParent })
        {
            var list = new ListBox { Dock = DockStyle.Fill, Sorted = true };
            foreach (IStudy study in form.serverManager.Studies) list.Items.Add(new StudyItem(study));
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            list.DoubleClick += (s, e) => dialog.DialogResult = DialogResult.OK;
            dialog.Controls.Add(list);
            dialog.Controls.Add(ok);
            if (dialog.ShowDialog(form) == DialogResult.OK && list.SelectedItem != null)
                form.OpenStudy(((StudyItem)list.SelectedItem).Study.ID);
        }
    }

    private void Import()
    {
        using (var dialog = new OpenFileDialog())
        {
            if (dialog.ShowDialog(form) == DialogResult.OK) ImportFile(form, dialog.FileName);
        }
    }

    /// <summary>Imports all studies of a file into the study server.</summary>
    public static void ImportFile(MainForm form, string path)
    {
        try
        {
            form.serverManager.Exchanger.Importer.ImportAllFromFile(path);
        }
        catch (Exception ex)
        {
            ProductPathInfo.ProductPathInfo.MessageBox(form, ex.Message);
        }
    }

    private void Export()
    {
        using (var dialog = new SaveFileDialog())
        {
            if (dialog.ShowDialog(form) != DialogResult.OK) return;
            try
            {
                form.serverManager.Exchanger.Exporter.Write(form.serverManager.Studies.Where(s => !s.BuiltIn).ToArray(), dialog.FileName);
            }
            catch (Exception ex)
            {
                ProductPathInfo.ProductPathInfo.MessageBox(form, ex.Message);
            }
        }
    }

    private sealed class StudyItem
    {
        public readonly IStudy Study;
        public StudyItem(IStudy study) { Study = study; }
        public override string ToString() { return Study.Name + " (" + Study.Type + ")"; }
    }
}
