/*
 * Three study factories, for C#, Visual Basic and Python, share StudyFactoryBase. Each one passes
 * its language value to the base constructor. It then returns that language's function, indicator
 * and strategy template texts from PowerLanguageTemplates.
 */
using PowerLanguage.Common;

/// <summary>
/// Uses the C# (_cs) template variants.
/// </summary>
internal sealed class CSharpStudyFactory : StudyFactoryBase
{
    public CSharpStudyFactory()
        : base(StudyLanguage.CS) { }

    protected override string TemplateFunctionText { get { return PowerLanguageTemplates.TemplateFunction_cs; } }
    protected override string TemplateIndicatorText { get { return PowerLanguageTemplates.TemplateIndicator_cs; } }
    protected override string TemplateStrategyText { get { return PowerLanguageTemplates.TemplateStrategy_cs; } }
}

/// <summary>
/// Uses the Visual Basic (_vb) template variants.
/// </summary>
internal sealed class VisualBasicStudyFactory : StudyFactoryBase
{
    public VisualBasicStudyFactory()
        : base(StudyLanguage.VB) { }

    protected override string TemplateFunctionText { get { return PowerLanguageTemplates.TemplateFunction_vb; } }
    protected override string TemplateIndicatorText { get { return PowerLanguageTemplates.TemplateIndicator_vb; } }
    protected override string TemplateStrategyText { get { return PowerLanguageTemplates.TemplateStrategy_vb; } }
}

/// <summary>
/// Uses the Python (_py) template variants.
/// </summary>
internal sealed class PythonStudyFactory : StudyFactoryBase
{
    public PythonStudyFactory()
        : base(StudyLanguage.PY) { }

    protected override string TemplateFunctionText { get { return PowerLanguageTemplates.TemplateFunction_py; } }
    protected override string TemplateIndicatorText { get { return PowerLanguageTemplates.TemplateIndicator_py; } }
    protected override string TemplateStrategyText { get { return PowerLanguageTemplates.TemplateStrategy_py; } }
}
