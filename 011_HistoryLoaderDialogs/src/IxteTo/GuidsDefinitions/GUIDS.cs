/*
 * GUID strings kept as constants; UUID_DEFINE_IHistoryLoaderDlg equals the GUID on
 * IHistoryLoaderDlg, and only the last two carry braces.
 */
using System.Diagnostics.CodeAnalysis;

namespace IxteTo.GuidsDefinitions
{
  public static class GUIDS
  {
    public const string CLSID_DEFINE_CHistoryLoaderDlg = "20AE1430-4B1D-42AF-AD76-A54A41E4203C";
    public const string UUID_DEFINE_IHistoryLoaderDlg = "D31593AF-4940-4745-BDAB-6608B905E019";
    public const string CLSID_Backup = "{1f3ac6c8-1cff-4cf8-9024-effb42485b65}";
    public const string CLSID_Restore = "{6228fbff-65d1-4e18-ac8f-509ba12a1e53}";
  }
}
