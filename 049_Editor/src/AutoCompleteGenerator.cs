/*
 * Exposes the VB language's protected GetContext as a public method. ContextProvider builds a
 * single StudyContext from the main form's study host when it is constructed, and returns that
 * same instance on every request.
 */
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Context;
using ActiproSoftware.SyntaxEditor.Addons.VB;

internal sealed class DotNetVbLanguage: VBSyntaxLanguage {

    public DotNetContext GetDotNetContext(SyntaxEditor editor, int position, bool asType, bool allowMemberScopeAnalysis) {
        return base.GetContext(editor, position, asType, allowMemberScopeAnalysis);
    }
}

internal sealed class ContextProvider {
  private readonly StudyContext context;
  private readonly MainForm mainForm;

  public ContextProvider(MainForm mainForm) {
    this.mainForm = mainForm;
    context = new StudyContext(this.mainForm.GetStudyHost(), this.mainForm);
  }

  public IStudyContext GetContext() {
    return context;
  }
}
