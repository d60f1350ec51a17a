// The main form's members that its other files call and none of them holds.
using System;
using System.Collections.Generic;
using PowerLanguage.Common;

internal sealed partial class MainForm
{
    /// <summary>A start-up action run once the form has loaded (see Launcher).</summary>
    internal sealed class ResultItem
    {
        public ResultItem(FormCallback action) { Action = action; }
        public FormCallback Action { get; private set; }
    }

    public IEditorManager GetStudyWorkspace() { return editors; }

    /// <summary>Queues the start-up actions that are set.</summary>
    internal void RunAfterLoad(List<ResultItem> items)
    {
        RegisterPendingActions(items.FindAll(i => i != null && i.Action != null).ConvertAll(i => i.Action));
    }

    /// <summary>Shows a compile's result from the compile thread.</summary>
    private void ShowOutputAsync(AssemblyCompileResults results)
    {
        InvokeSynch(() => ShowOutput(results));
    }

    private void ResetIndicators()
    {
        ((IStatusIndicators)this).ClearIndicators();
        AbcEditor active = editors.GetActiveStudy() as AbcEditor;
        if (active != null) active.UpdateIndicators();
    }
}
