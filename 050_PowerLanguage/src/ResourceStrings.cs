// The members of ResourceStrings that the code reads. No .resx ships and the Designer class gives no texts:
// each string is its own name followed by the slots its callers fill; the error list keeps its line layout.
internal sealed partial class ResourceStrings
{
    internal static string ScriptCannotBeVerified() { return "ScriptCannotBeVerified {0}"; }
    internal static string StudyAlreadyExistError() { return "StudyAlreadyExistError {0} {1}"; }
    internal static string StudyDoesntExistError() { return "StudyDoesntExistError {0} {1}"; }
    internal static string technique_s_name_is_wrong() { return "technique_s_name_is_wrong"; }

    internal static string NotExportedType_Msg { get { return "NotExportedType_Msg"; } }
    internal static string InvalidBaseClass_Msg { get { return "InvalidBaseClass_Msg {0} {1}"; } }
    internal static string ErrorMessageFormat { get { return "{0}: {1}\n"; } }

    internal static string SdkMSBuildVersion3_5() { return "SdkMSBuildVersion3_5"; }
    internal static string SdkMSBuildVersion4_0() { return "SdkMSBuildVersion4_0"; }
    internal static string SdkMSBuildVersion4_0_Expr() { return "SdkMSBuildVersion4_0_Expr"; }
    internal static string VDPUnmanaged() { return "VDPUnmanaged"; }
    internal static string VDPUnmanaged_2010() { return "VDPUnmanaged_2010"; }
    internal static string WhenReady() { return "WhenReady"; }
    internal static string WhenReady_2010() { return "WhenReady_2010"; }
    internal static string VDPWrapperNet() { return "VDPWrapperNet"; }
    internal static string VDPWrapperNet_2010() { return "VDPWrapperNet_2010"; }
    internal static string SLExporter_2010_exp() { return "SLExporter_2010_exp"; }
}
