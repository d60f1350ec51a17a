// The code-editor window of one study: its source in a SyntaxEditor, saved back to the study
// server, with the editing, printing and study commands of menus and tool bar.
using System;
using System.Drawing;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using PowerLanguage.Common;
using PowerLanguage.Server;

/// <summary>
/// Edits one study and keeps the main form's status bar and its own tab title in step with the
/// document's modified flag and the study's compiled flag.
/// </summary>
internal sealed class AbcEditor : DockableWindow, ActiveStudy, ICommandTarget
{
    /// <summary>
    /// Not readonly because Rebind and SaveAs point the window at another study object.
    /// </summary>
    private IStudy study;
    private readonly ServerProxy server;
    private readonly SyntaxEditor syntaxEditor = new SyntaxEditor { Dock = DockStyle.Fill };
    private string lastFind = string.Empty;

    public AbcEditor(MainForm form, IStudy study, ServerProxy server) : base(form)
    {
        this.study = study;
        this.server = server;
        // Closing disposes the window instead of hiding it, so the manager's FormClosed handler
        // can drop it.
        HideOnClose = false;
        Text = TabText = study.Name;
        UiHelperConfigure(syntaxEditor.Document);
        syntaxEditor.Document.Text = study.Text;
        // Built-in studies open read-only, which also turns off Cut, Paste and Delete in
        // CanExecute.
        syntaxEditor.Document.ReadOnly = study.BuiltIn;
        // Cleared after loading so the initial text does not count as an unsaved edit.
        syntaxEditor.Document.Modified = false;
        syntaxEditor.Document.TextChanged += (s, e) => UpdateIndicators();
        Controls.Add(syntaxEditor);
        FormClosing += OnClosing;
    }

    public SyntaxEditor SyntaxEditor => syntaxEditor;

    public IStudy GetStudy() { return study; }

    private static void UiHelperConfigure(Document document)
    {
        document.Outlining.Mode = OutliningMode.Automatic;
        document.SemanticParsingEnabled = true;
        document.LexicalParsingEnabled = true;
    }

    public void ApplySettings(EditorSettingsStorage settings)
    {
        syntaxEditor.Font = new Font(settings.FontName, settings.FontSize);
    }

    /// <summary>Reloads the text after the server changed the study, unless it has unsaved edits.</summary>
    public void ReloadStudy(IStudy changed)
    {
        // Unsaved edits win over the server's copy; the window only takes the new text when the
        // document is clean.
        if (!syntaxEditor.Document.Modified)
        {
            syntaxEditor.Document.Text = changed.Text;
            syntaxEditor.Document.Modified = false;
        }
        UpdateIndicators();
    }

    /// <summary>Shows another study (the same one under a new name) in this window.</summary>
    public void Rebind(IStudy renamed)
    {
        study = renamed;
        UpdateIndicators();
    }

    public void Save()
    {
        // Does nothing when there is no edit or the study is built-in; otherwise the text goes to
        // the server and only then is the flag cleared, so a throwing Change leaves the edit
        // marked unsaved.
        if (!syntaxEditor.Document.Modified || study.BuiltIn) return;
        study.Text = syntaxEditor.Document.Text;
        server.Change(study);
        syntaxEditor.Document.Modified = false;
        UpdateIndicators();
    }

    /// <summary>Saves the text as a new study of the same type under a name the user gives; this
    /// window then shows the copy, which is not compiled yet.</summary>
    private void SaveAs()
    {
        // Cancelling the name dialog leaves the study, the server and the window unchanged.
        using (var dialog = new SaveAsStudyDialog(mainForm, study.ID))
        {
            if (dialog.ShowDialog(this) != DialogResult.OK) return;
            IStudy copy = study.Clone(new StudyID(dialog.StudyName, study.Type));
            copy.Compiled = false;
            // Renames the study inside its own source to match the new name before the copy is
            // added to the server.
            copy.Text = StringReplacer.ReplaceName(syntaxEditor.Document.Text, study.ID.Name, copy.ID.Name);
            server.Add(copy);
            syntaxEditor.Document.Text = copy.Text;
            syntaxEditor.Document.Modified = false;
            // From here the window shows and saves the copy; the original study stays on the
            // server unchanged.
            Rebind(copy);
        }
    }

    public void UpdateIndicators()
    {
        IStatusIndicators status = mainForm;
        // Without a main form nothing is shown, not even the title.
        if (status == null) return;
        status.SetModifiedState(syntaxEditor.Document.Modified);
        status.SetCompiledState(study.Compiled);
        // For example, study Foo with unsaved edits shows as "Foo*".
        Text = TabText = study.Name + (syntaxEditor.Document.Modified ? "*" : string.Empty);
    }

    private void OnClosing(object sender, FormClosingEventArgs e)
    {
        // Yes saves and closes, No closes and drops the edits, Cancel keeps the window open.
        if (!syntaxEditor.Document.Modified) return;
        DialogResult answer = ProductPathInfo.ProductPathInfo.MessageBox(this, study.Name, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        if (answer == DialogResult.Yes) Save();
        e.Cancel = answer == DialogResult.Cancel;
    }

    public bool CanExecute(EditorCommand command)
    {
        switch (command)
        {
            case EditorCommand.SaveTechnique: return syntaxEditor.Document.Modified && !study.BuiltIn;
            case EditorCommand.SaveAsTechnique: return mainForm != null;
            case EditorCommand.Undo: return syntaxEditor.CanUndo;
            case EditorCommand.Redo: return syntaxEditor.CanRedo;
            // Editing commands follow the document's read-only flag, which the constructor sets
            // from BuiltIn.
            case EditorCommand.Cut: case EditorCommand.Paste: case EditorCommand.Delete: return !syntaxEditor.Document.ReadOnly;
            case EditorCommand.Copy: case EditorCommand.SelectAll: case EditorCommand.FindAndReplace:
            case EditorCommand.Print: case EditorCommand.PrintPreview: case EditorCommand.PageSetup:
            case EditorCommand.CloseTechnique: case EditorCommand.Properties:
                return true;
            // Unlisted commands are disabled, and Execute ignores them.
            default: return false;
        }
    }

    public void Execute(EditorCommand command)
    {
        switch (command)
        {
            case EditorCommand.SaveTechnique: Save(); break;
            case EditorCommand.SaveAsTechnique: SaveAs(); break;
            case EditorCommand.Undo: syntaxEditor.Undo(); break;
            case EditorCommand.Redo: syntaxEditor.Redo(); break;
            case EditorCommand.Cut: syntaxEditor.Cut(); break;
            case EditorCommand.Copy: syntaxEditor.Copy(); break;
            case EditorCommand.Paste: syntaxEditor.Paste(); break;
            case EditorCommand.Delete: syntaxEditor.Delete(); break;
            case EditorCommand.SelectAll: syntaxEditor.SelectAll(); break;
            case EditorCommand.FindAndReplace:
                // The prompt opens with the last search text; null means the user cancelled, and
                // lastFind is replaced only by an answered search, whose text is shown in a
                // message when nothing is found.
                string text = TextPrompt.Ask(this, lastFind);
                if (text != null && !syntaxEditor.FindNext(lastFind = text)) ProductPathInfo.ProductPathInfo.MessageBox(this, text);
                break;
            case EditorCommand.Print: syntaxEditor.Print(true); break;
            case EditorCommand.PrintPreview: syntaxEditor.PrintPreview(); break;
            case EditorCommand.PageSetup: syntaxEditor.ShowPageSetupForm(); break;
            case EditorCommand.CloseTechnique: Close(); break;
            case EditorCommand.Properties:
                // Function studies get their settings form; every other study is shown in a plain
                // property grid.
                if (study is IFunctionStudy)
                {
                    using (var settings = new StudySettingsForm(study, mainForm)) settings.ShowDialog(this);
                    break;
                }
                using (var dialog = new Form { Text = study.Name, StartPosition = FormStartPosition.CenterParent })
                {
                    dialog.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = study });
                    dialog.ShowDialog(this);
                }
                break;
        }
    }
}

/// <summary>A one-line text question.</summary>
internal static class TextPrompt
{
    /// <summary>
    /// Returns the entered text on OK and null when the dialog is closed any other way.
    /// </summary>
    public static string Ask(IWin32Window owner, string text)
    {
        using (var form = new Form { FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(300, 50), MinimizeBox = false, MaximizeBox = false })
        {
            var box = new TextBox { Text = text, Dock = DockStyle.Top };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            form.Controls.Add(box);
            form.Controls.Add(ok);
            form.AcceptButton = ok;
            return form.ShowDialog(owner) == DialogResult.OK ? box.Text : null;
        }
    }
}
