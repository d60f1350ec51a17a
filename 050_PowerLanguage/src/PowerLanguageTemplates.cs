// The default sources of a new study, per type and language (StudyFactoryBase writes them to
// "<type>Template.<language>" in the common data folder, where a user may change them).
// __CLASS_NAME__, __BASE_TYPE_NAME__ and __FUNC_TYPE__ are filled in by the factory.
internal static class PowerLanguageTemplates
{
    /// <summary>
    /// The C# indicator: an empty class deriving from IndicatorObject, with only __CLASS_NAME__ to
    /// fill in.
    /// </summary>
    internal const string TemplateIndicator_cs =
@"using System;
using System.Drawing;
using PowerLanguage.Function;

namespace PowerLanguage.Indicator
{
    public class __CLASS_NAME__ : IndicatorObject
    {
    }
}
";

    /// <summary>
    /// The C# signal, which lives in the PowerLanguage.Strategy namespace and derives from
    /// SignalObject.
    /// </summary>
    internal const string TemplateStrategy_cs =
@"using System;
using System.Drawing;
using PowerLanguage.Function;

namespace PowerLanguage.Strategy
{
    public class __CLASS_NAME__ : SignalObject
    {
    }
}
";

    /// <summary>
    /// The C# function needs all three placeholders: the base class is generic over the return
    /// type, the constructor passes the master on, and CalcBar returns that type's default value.
    /// </summary>
    internal const string TemplateFunction_cs =
@"using System;
using System.Drawing;

namespace PowerLanguage.Function
{
    public sealed class __CLASS_NAME__ : __BASE_TYPE_NAME__<__FUNC_TYPE__>
    {
        public __CLASS_NAME__(CStudyControl _master) : base(_master) { }

        protected override __FUNC_TYPE__ CalcBar()
        {
            return default(__FUNC_TYPE__);
        }
    }
}
";

    /// <summary>
    /// The VB counterparts keep the same namespaces, base classes and placeholders as the C#
    /// sources.
    /// </summary>
    internal const string TemplateIndicator_vb =
@"Imports System
Imports System.Drawing
Imports PowerLanguage.Function

Namespace PowerLanguage.Indicator
    Public Class __CLASS_NAME__
        Inherits IndicatorObject
    End Class
End Namespace
";

    internal const string TemplateStrategy_vb =
@"Imports System
Imports System.Drawing
Imports PowerLanguage.Function

Namespace PowerLanguage.Strategy
    Public Class __CLASS_NAME__
        Inherits SignalObject
    End Class
End Namespace
";

    /// <summary>
    /// Return Nothing in VB gives the return type's default value, as default() does in C#.
    /// </summary>
    internal const string TemplateFunction_vb =
@"Imports System
Imports System.Drawing

Namespace PowerLanguage.Function
    Public NotInheritable Class __CLASS_NAME__
        Inherits __BASE_TYPE_NAME__(Of __FUNC_TYPE__)

        Public Sub New(ByVal _master As CStudyControl)
            MyBase.New(_master)
        End Sub

        Protected Overrides Function CalcBar() As __FUNC_TYPE__
            Return Nothing
        End Function
    End Class
End Namespace
";

    /// <summary>
    /// The Python sources import their base class from the namespace it lives in.
    /// </summary>
    internal const string TemplateIndicator_py =
@"from PowerLanguage.Indicator import IndicatorObject

class __CLASS_NAME__(IndicatorObject):
    pass
";

    internal const string TemplateStrategy_py =
@"from PowerLanguage.Strategy import SignalObject

class __CLASS_NAME__(SignalObject):
    pass
";

    /// <summary>
    /// CalcBar calls the filled-in type with no arguments, so for int it returns 0.
    /// </summary>
    internal const string TemplateFunction_py =
@"from PowerLanguage.Function import __BASE_TYPE_NAME__

class __CLASS_NAME__(__BASE_TYPE_NAME__[__FUNC_TYPE__]):
    def CalcBar(self):
        return __FUNC_TYPE__()
";
}
