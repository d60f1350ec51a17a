/*
 * Completeness kinds for a result set, and the IORData contract. IORData exposes loaded
 * optimization results as name arrays plus two-dimensional input and value arrays. It also offers
 * save, CSV export, clipboard and row-apply operations. Implementations are IDisposable, so
 * whoever holds one should dispose it when done.
 */
using System;
using OptimizationResultsDataProvider.interop;
using ORV.Helper;
using System.Xml.Serialization;
using OptimizeManager.interop;

namespace ORV.OResultData
{
    #region ENUMS
    /// <summary>
    /// None has the same value as Unknown, 0, so the two compare equal.
    /// </summary>
    [Serializable]
    public enum ResultCompleteType
    {
        Unknown,
        Full,
        Partial,
        GA,
        // The name the 2D chart uses for an unknown completeness (same value).
        None = Unknown
    }
    #endregion
    public interface IORData : IDisposable
    {
        #region Service
        bool IsNormalizeData { get; }
        bool IsNormalizeDataToDetectHollow { get; }
        ResultCompleteType DataTypeComplete { get; }
        string[] FuncNames { get; }
        string[] InputNames { get; }
        InputHelper[] InputsInfo { get; }
        string[] SignalNames { get; }
        string[] SingnalInputNames { get; }
        string StrategyInfo { get; }
        bool IsMCReport { get; }
        bool IsFileMode { get; }
        #endregion
        
        #region Data
        int RowCount { get; }
        double[,] Input { get; }
        double[,] Value { get; }
        string FileName { get; }
        #endregion

        #region FuncOptimize
        string FuncOptimizeName { get; }
        /// <summary>
        /// This is the same type that IReportContainer.GetCurrentOptCriterion returns through its
        /// out parameter.
        /// </summary>
        ECriterionFunctorType FuncOptimizeType { get; }
        #endregion
        
        #region Functions
        void SaveAsORS(string file_name);
        void SaveAsMCReport(string file_name);
        void SaveAsCSV(string file_name);
        void SaveAsCSV(string file_name, int[] indexCols);
        void Copy2ClipboardAsText();
        void Copy2ClipboardAsText(int[] indexCols);
        
        void ApplyRow(int row_index, System.Windows.Window owner);
        #endregion        
    }
}
