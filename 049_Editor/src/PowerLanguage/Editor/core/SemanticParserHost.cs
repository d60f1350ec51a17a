// The other half of the code-parser host (EditorParserHost.cs): the .NET project of the parser,
// with the system references and the cache folder, and the studies' sources it knows.
using System.Collections.Generic;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom;
using PowerLanguage.Common;

/// <summary>Base of the services that the editor starts with the main form and ends with it.</summary>
internal abstract class EditorServiceBase
{
    protected EditorServiceBase(MainForm form) { Form = form; }
    protected MainForm Form { get; private set; }
}

internal sealed partial class SemanticParserHost
{
    private readonly DotNetProjectResolver projectResolver = new DotNetProjectResolver();
    private readonly Dictionary<StudyID, string> sources = new Dictionary<StudyID, string>();
    private bool disposed;

    public SemanticParserHost(MainForm form) : base(form)
    {
        InitializeCache();
    }

    /// <summary>Keeps the parser's copy of a study's source in step with the server.</summary>
    public void UpdateStudy(IStudy study, EStudyChangeAttributes change)
    {
        if (change == EStudyChangeAttributes.Deleted) sources.Remove(study.ID);
        else sources[study.ID] = study.Text;
        foreach (string reference in study.References ?? new string[0]) AddSystemReferences(new[] { reference });
    }
}
