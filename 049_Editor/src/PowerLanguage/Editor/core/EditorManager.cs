// The open study editors: which study each window shows, the active one, their settings per
// language, and the workspace's output.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using ActiproSoftware.SyntaxEditor;
using PowerLanguage.Common;
using WeifenLuo.WinFormsUI.Docking;

/// <summary>What the editor settings apply to: the open editors.</summary>
internal interface EditorHost
{
    IEnumerable<AbcEditor> OpenEditors { get; }
}

internal interface IEditorManager : EditorHost, IDisposable
{
    IStudy[] Studies { get; }
    IStudy Technique(StudyID id);
    bool IsOpenTechStudy(IStudy tech);
    AbcEditor OpenTechStudy(IStudy tech);
    void OpenTechStudy(AbcEditor editor);
    List<IStudy> GetOpenStudies();
    void SaveAllSettings();
    void EditorActivated(object sender, EventArgs e);
    LanguageContext GetLanguageContext(StudyLanguage language);
    ActiveStudy GetActiveStudy();
    event TOnOutput EOutput;
    void Add(IStudy study);
    void Change(IStudy study);
    void Delete(StudyID id);
    StudyDocument GetDocument(IStudy study);
}

/// <summary>A study as a document: its editor window, if one is open, follows changes made in batches.</summary>
internal sealed class StudyDocument
{
    /// <summary>
    /// Null when the study has no open window, in which case ChangeStudyName does nothing.
    /// </summary>
    private readonly AbcEditor editor;
    private int batch;

    public StudyDocument(AbcEditor editor) { this.editor = editor; }

    /// <summary>
    /// Nested batches count up, and EndBatchStudyChanges never takes the count below zero.
    /// </summary>
    public void BeginBatchStudyChanges() { batch++; }
    public void EndBatchStudyChanges() { if (batch > 0) batch--; }

    /// <summary>Points the open editor at the renamed study.</summary>
    public void ChangeStudyName(IStudy renamed)
    {
        if (editor != null) editor.Rebind(renamed);
    }
}

/// <summary>The default language of new code views.</summary>
internal static class EditorLanguage
{
    public static StudyLanguage GetDefault() { return LanguageSettings.GetDefaultLanguage(); }
}

/// <summary>State of a language's code services: loaded once the layout is restored.</summary>
internal sealed class LanguageContext
{
    public bool Loaded { get; private set; }
    public void SetLoaded(bool loaded) { Loaded = loaded; }
}

/// <summary>
/// Keeps the open AbcEditor windows and the active one, forwarding study storage and output to the
/// main form's server manager.
/// </summary>
internal sealed class EditorManager : IEditorManager
{
    private readonly MainForm form;
    /// <summary>
    /// Each window is added by the OpenTechStudy(AbcEditor) overload and removed when it closes.
    /// </summary>
    private readonly List<AbcEditor> editors = new List<AbcEditor>();
    private readonly Dictionary<StudyLanguage, LanguageContext> languages = new Dictionary<StudyLanguage, LanguageContext>();
    private AbcEditor active;

    public EditorManager(MainForm form) { this.form = form; }

    public IEnumerable<AbcEditor> OpenEditors => editors;
    public IStudy[] Studies => form.serverManager.Studies;
    public IStudy Technique(StudyID id) { return form.serverManager.Technique(id); }

    /// <summary>
    /// Handlers are attached to the server manager itself, so removing one needs the same delegate
    /// that was added.
    /// </summary>
    public event TOnOutput EOutput
    {
        add { form.serverManager.EOutput += value; }
        remove { form.serverManager.EOutput -= value; }
    }

    public bool IsOpenTechStudy(IStudy tech) { return OpenTechStudy(tech) != null; }

    /// <summary>
    /// Matches by study ID, so a different IStudy object for the same study finds its window; the
    /// first match wins.
    /// </summary>
    public AbcEditor OpenTechStudy(IStudy tech) { return editors.FirstOrDefault(e => e.GetStudy().ID.Equals(tech.ID)); }

    public void OpenTechStudy(AbcEditor editor)
    {
        editors.Add(editor);
        // Closing the active window clears the active editor and the status indicators.
        editor.FormClosed += (s, e) => { editors.Remove(editor); if (active == editor) Activate(null); };
        // Applies the font settings of the study's language as soon as the window is registered.
        editor.ApplySettings(form.GetEditorSettings(editor.GetStudy().Language));
    }

    public List<IStudy> GetOpenStudies() { return editors.ConvertAll(e => e.GetStudy()); }

    /// <summary>
    /// Calls Save on each open editor, which writes the unsaved text of every non-built-in study to
    /// the server.
    /// </summary>
    public void SaveAllSettings() { foreach (AbcEditor e in editors) e.Save(); }

    public void EditorActivated(object sender, EventArgs e)
    {
        DockPanel panel = sender as DockPanel;
        // A sender other than a DockPanel, or an active document other than an AbcEditor, leaves
        // no editor active.
        Activate(panel == null ? null : panel.ActiveDocument as AbcEditor);
    }

    private void Activate(AbcEditor editor)
    {
        active = editor;
        form.guiManager.SetActive(editor);
        if (editor == null) ((IStatusIndicators)form).ClearIndicators();
        else editor.UpdateIndicators();
    }

    public ActiveStudy GetActiveStudy() { return active; }

    public void Add(IStudy study) { form.serverManager.Add(study); }
    public void Change(IStudy study) { form.serverManager.Change(study); }
    public void Delete(StudyID id) { form.serverManager.Delete(id); }
    /// <summary>
    /// A new StudyDocument on each call, holding null when the study is not open.
    /// </summary>
    public StudyDocument GetDocument(IStudy study) { return new StudyDocument(OpenTechStudy(study)); }

    public LanguageContext GetLanguageContext(StudyLanguage language)
    {
        LanguageContext context;
        // Created on first request for a language and the same instance returned afterwards.
        if (!languages.TryGetValue(language, out context)) languages[language] = context = new LanguageContext();
        return context;
    }

    /// <summary>
    /// Only forgets the windows; it neither closes nor saves them.
    /// </summary>
    public void Dispose() { editors.Clear(); }
}

/// <summary>Settings of the code view of one language: its font. Kept as "family;size" bytes.</summary>
internal sealed class EditorSettingsStorage
{
    private readonly EditorHost host;
    private byte[] stored;

    public EditorSettingsStorage(EditorHost host, StudyLanguage language)
    {
        this.host = host;
        Language = language;
        FontName = FontFamily.GenericMonospace.Name;
        FontSize = 10f;
        // Writes the defaults to storage at once so GetStorage never returns null.
        Save();
    }

    [ReadOnly(true)]
    public StudyLanguage Language { get; private set; }
    public string FontName { get; set; }
    public float FontSize { get; set; }

    /// <summary>
    /// The size uses the invariant culture, so 10.5 is always stored as "10.5", for example
    /// "family;10.5".
    /// </summary>
    public void Save() { stored = Encoding.UTF8.GetBytes(FontName + ";" + FontSize.ToString(System.Globalization.CultureInfo.InvariantCulture)); }

    public byte[] GetStorage() { return stored; }

    public void set(byte[] data)
    {
        // Needs exactly two parts and an invariant-culture number; a font name holding ';' or a
        // size like "12,5" fails, and the call then changes nothing.
        string[] parts = Encoding.UTF8.GetString(data).Split(';');
        float size;
        if (parts.Length != 2 || !float.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out size))
            return;
        FontName = parts[0];
        FontSize = size;
        // Keeps the accepted bytes as they came; open editors only see the new font after Apply.
        stored = data;
    }

    public void Apply()
    {
        // Reaches only editors whose study is in this settings' language.
        foreach (AbcEditor editor in host.OpenEditors)
            if (editor.GetStudy().Language == Language) editor.ApplySettings(this);
    }
}
