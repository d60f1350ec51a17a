// Declarations of the native optimizer's COM objects that the report viewer creates itself. Their
// class ids are in no part, and Mono has no COM activation: each constructor fails as an
// unregistered class does, and the callers report that error (see docs/readme/issue12.md).
using System;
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
    /// <summary>The native container of a classic report (.mcreport).</summary>
    public class CClassicReportContainer : IOptimizationResultsHelper, IReportContainer
    {
        public CClassicReportContainer()
        {
            throw new COMException("Class not registered", NetStgNetInterop.ComErrors.REGDB_E_CLASSNOTREG);
        }

        public void GetRowCount(out uint pCount) { throw new NotSupportedException(); }
        public void GetColumnCount(out uint pCount) { throw new NotSupportedException(); }
        public void GetColumnCaption(uint colIndex, out string pName) { throw new NotSupportedException(); }
        public void GetItemValue(uint rawIndex, uint colIndex, out object pValue) { throw new NotSupportedException(); }
        public void GetInputsColumnCount(out uint count) { throw new NotSupportedException(); }
        public void GetInputValue(uint rawIndex, uint inp_col_Index, out object pValue) { throw new NotSupportedException(); }
        public void ApplyRowInputs(uint uRowNumber) { throw new NotSupportedException(); }
        public void SaveResults(string file_name) { throw new NotSupportedException(); }
        public int GetDataCompleteType() { throw new NotSupportedException(); }
        public uint GetApplyInputsCnt() { throw new NotSupportedException(); }
        public void GetInputForApply(uint uRowNumber, uint uInputIdx, out string input_name, out string input_value, out bool is_Fixed) { throw new NotSupportedException(); }
        public void SaveMCReport(string file_name) { throw new NotSupportedException(); }
        public void LoadMCReport(string file_name) { throw new NotSupportedException(); }
        public void GetCurrentOptCriterion(out string _criterion_name, out ECriterionFunctorType _ctype) { throw new NotSupportedException(); }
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
