// Declarations of the native optimizer's COM objects that the report viewer creates itself.
// CClassicReportContainer is the classic optimizer's results object, created by the class id that
// 037's GUIDS gives (CClassicOptimizationResults_CLSID). The results manager's class id is in no part:
// its constructor fails as an unregistered class does, and the caller reports that error. Mono has no
// COM activation, so there both fail.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using OptimizeManager.interop;

namespace NetStgNetInterop
{
    /// <summary>The native results manager that opens a saved .ors/.tmp file.</summary>
    public class COptimizationResultsManager
    {
        public COptimizationResultsManager()
        {
            throw new COMException("Class not registered", ComErrors.REGDB_E_CLASSNOTREG);
        }

        /// <summary>Opens the file; the result is the data source (IOptimizationResultsDataSource).</summary>
        public object Load(string file_name)
        {
            throw new COMException("Class not registered", ComErrors.REGDB_E_CLASSNOTREG);
        }
    }

    internal static class ComErrors
    {
        public const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);
    }
}

namespace OptimizationResultsDataProvider.interop
{
    /// <summary>Saves the data source of a loaded results file under another name.</summary>
    public interface IOptimizationResultsDataSaver
    {
        void SaveAs(string file_name);
    }
}

namespace OptimizeManager.interop
{
    /// <summary>
    /// The native container of a classic report (.mcreport): the classic optimizer's results object
    /// (class id CClassicOptimizationResults_CLSID of 037's GUIDS).
    /// </summary>
    [ComImport, Guid("703c9bb8-2676-4a1b-ad71-30eef0c053e3"), ClassInterface(ClassInterfaceType.None)]
    public class CClassicReportContainer : IOptimizationResultsHelper, IReportContainer
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void GetRowCount(out uint pCount);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void GetColumnCount(out uint pCount);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void GetColumnCaption(uint colIndex, [MarshalAs(UnmanagedType.BStr)] out string pName);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void GetItemValue(uint rawIndex, uint colIndex, [MarshalAs(UnmanagedType.Struct)] out object pValue);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void GetInputsColumnCount(out uint count);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void GetInputValue(uint rawIndex, uint inp_col_Index, [MarshalAs(UnmanagedType.Struct)] out object pValue);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void ApplyRowInputs(uint uRowNumber);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void SaveResults([MarshalAs(UnmanagedType.BStr)] string file_name);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern int GetDataCompleteType();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern uint GetApplyInputsCnt();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void GetInputForApply(uint uRowNumber, uint uInputIdx, [MarshalAs(UnmanagedType.BStr)] out string input_name, [MarshalAs(UnmanagedType.BStr)] out string input_value, out bool is_Fixed);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void SaveMCReport([MarshalAs(UnmanagedType.BStr)] string file_name);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void LoadMCReport([MarshalAs(UnmanagedType.BStr)] string file_name);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void GetCurrentOptCriterion([MarshalAs(UnmanagedType.BStr)] out string _criterion_name, out ECriterionFunctorType _ctype);
    }
}

namespace ORVProxyInterface.Interop
{
    /// <summary>The interface through which the native optimizer shows a report (ORV.OptimizationReport).</summary>
    [ComVisible(true), Guid(IxteTo.GuidsDefinitions.GUIDS.UUID_DEFINE_IOptimizationReport), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IOptimizationReport
    {
        void ShowReport([MarshalAs(UnmanagedType.IUnknown)] object pObject, int hWnd, int isRealModal, [MarshalAs(UnmanagedType.BStr)] string report_file_path);
        void Close();
    }
}
