// The members of ResourceStrings that the code reads. No .resx ships and the Designer class gives no texts:
// a message keeps only the slots its callers fill, and the solution-file templates are empty.
internal sealed partial class ResourceStrings
{
    internal static string ScriptCannotBeVerified() { return "{0}"; }
    internal static string StudyAlreadyExistError() { return "{0} ({1})"; }
    internal static string StudyDoesntExistError() { return "{0} ({1})"; }
    internal static string technique_s_name_is_wrong() { return string.Empty; }

    internal static string NotExportedType_Msg { get { return string.Empty; } }
    internal static string InvalidBaseClass_Msg { get { return "{0}: {1}"; } }
    internal static string ErrorMessageFormat { get { return "{0}: {1}\n"; } }

    internal static string SdkMSBuildVersion3_5() { return string.Empty; }
    internal static string SdkMSBuildVersion4_0() { return string.Empty; }
    internal static string SdkMSBuildVersion4_0_Expr() { return string.Empty; }
    internal static string VDPUnmanaged() { return string.Empty; }
    internal static string VDPUnmanaged_2010() { return string.Empty; }
    internal static string WhenReady() { return string.Empty; }
    internal static string WhenReady_2010() { return string.Empty; }
    internal static string VDPWrapperNet() { return string.Empty; }
    internal static string VDPWrapperNet_2010() { return string.Empty; }
    internal static string SLExporter_2010_exp() { return string.Empty; }
}
