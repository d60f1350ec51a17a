/*
 * A COM dual interface for native callers of the history loader dialogs; its GUID matches
 * UUID_DEFINE_IHistoryLoaderDlg in GUIDS, and results come back through out parameters.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Guid("D31593AF-4940-4745-BDAB-6608B905E019")]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
public interface IHistoryLoaderDlg
{
  void SetStorage(
    [MarshalAs(UnmanagedType.Interface)] object storage);

  void PlanToLoad(
    long parent);

  void LoadNow(
    long parent,
    [MarshalAs(UnmanagedType.Interface)] object symbolTable,
    [MarshalAs(UnmanagedType.Interface)] object nativeListener);

  void StopLoad(
    [MarshalAs(UnmanagedType.Interface)] object selectedSymbols);

  void StopLoadAll();

  void FinalRelease();

  void GetPlanSymbols(
    out object ids, out object dates);

  void IsInProgress(
    out bool inProgress);

  void GetDataPath(
    out object path);
}
