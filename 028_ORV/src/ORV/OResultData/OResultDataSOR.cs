/*
 * Loads one optimization result from a COM results object into the base-class fields: function and
 * input names, a row-by-column value table for each, a text description of the optimized inputs,
 * and how complete the data is. The constructor performs the whole load in a fixed order:
 * criterion (report objects only), input description, column counts, captions, then the table. It
 * reports failure through its out parameters instead of throwing. The remaining methods save the
 * results, apply a row's inputs back after confirmation, and release the COM references in
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ORV.Helper;
using OptimizeManager.interop;
using ProductPathInfo;
using WPFControls;
using BrineLia;
using System.Diagnostics;

namespace ORV.OResultData
{
    class OResultDataSOR : OResultDataBase
    {  
        /// <summary>
        /// ReportContainer and OptContainer are casts of this same object, made lazily on first
        /// use. Each is null when the object lacks that interface.
        /// </summary>
        IOptimizationResultsHelper _strategy_results;

        IReportContainer _report_Container;
        IOptimizableSignalContainer _optContainer;

        IReportContainer ReportContainer
        {
            get
            {
                if (_report_Container == null)
                {
                    _report_Container = _strategy_results as IReportContainer;
                }
                return _report_Container;
            }
        }

        public IOptimizableSignalContainer OptContainer
        {
            get
            {
                if (_optContainer == null)
                {
                    _optContainer = _strategy_results as IOptimizableSignalContainer;
                }
                return _optContainer;
            }
        }

        /// <summary>
        /// True exactly when the results object also implements IReportContainer.
        /// </summary>
        public override bool IsMCReport { get { return ReportContainer != null; } }

        /// <summary>
        /// On success, isError is false and error is empty. Any exception during loading becomes a
        /// resource message rather than propagating.
        /// </summary>
        public OResultDataSOR(ref IOptimizationResultsHelper strategy_results, bool isFileMoode, out bool isError, out string error)
        {
            isError = false;
            error = "";

            _isFileMode = isFileMoode;
            _strategy_results = strategy_results;

            List<InputHelper> _ls_inputsInfo = new List<InputHelper>();

            try
            {
                if (IsMCReport)
                {
                    ReportContainer.GetCurrentOptCriterion(out _funcOptimizeName, out _funcOptimizeType);
                }

                Trace.TraceInformation("OResultDataSOR: Init load");

                if (OptContainer != null)
                {
                    Trace.TraceInformation("OResultDataSOR: Load Optimization User Info");
                    StringBuilder sbInfo = new StringBuilder();
                    // Only inputs that pass both checks below are described. Each is added to
                    // _ls_inputsInfo only when all four of its values parse.
                    for (uint i = 0; i < OptContainer.SignalCount; i++)
                    {
                        string signalName = OptContainer[i];

                        //получаем входы эл-ов
                        IOptimazableInputContainer signal_inputs = OptContainer.get_SignalInputs(i);
                        if (signal_inputs != null)
                        {
                            if (signal_inputs != null)
                            {
                                for (uint j = 0; j < signal_inputs.InputCount; j++)
                                {
                                    int iVal = signal_inputs[j];
                                    if (iVal == 1)
                                    {
                                        if (signal_inputs.get_IsInputOptimizable(j) == 1)
                                        {
                                            signal_inputs.get_InputValueType(j);

                                            string inputName = signal_inputs.get_InputName(j);
                                            string from, to, step;
                                            signal_inputs.GetInputValues(j, out from, out to, out step);
                                            string curVal = signal_inputs.get_LocalCurrentValue(j);

                                            double _curVal, _minVal, _maxVal, _stepVal;

                                            // When every value parses, a range line looks like
                                            // "Sig Len (5...20, 5)", and a fixed value (min equal
                                            // to max) looks like "Sig Len (10)". When parsing
                                            // fails, the raw strings are printed but no
                                            // InputHelper is added, so _inputsInfo can have fewer
                                            // entries than the description has lines.
                                            if (curVal.TryParseDoubleCustom(out _curVal) &&
                                                 from.TryParseDoubleCustom(out _minVal) &&
                                                   to.TryParseDoubleCustom(out _maxVal) &&
                                                     step.TryParseDoubleCustom(out _stepVal))
                                            {
                                                _ls_inputsInfo.Add(new InputHelper(signalName, inputName, _curVal, _minVal, _maxVal, _stepVal));

                                                if (_minVal != _maxVal)
                                                {
                                                    sbInfo.AppendLine(String.Format("{0} {1} ({2}...{3}, {4})", signalName, inputName, _minVal, _maxVal, _stepVal));
                                                }
                                                else
                                                {
                                                    sbInfo.AppendLine(String.Format("{0} {1} ({2})", signalName, inputName, _minVal));
                                                }
                                            }
                                            else
                                            {
                                                Trace.TraceError("Not parse inputs");
                                                if (!from.Equals(to))
                                                {
                                                    sbInfo.AppendLine(String.Format("{0} {1} ({2}...{3}, {4})", signalName, inputName, from, to, step));
                                                }
                                                else
                                                {
                                                    sbInfo.AppendLine(String.Format("{0} {1} ({2})", signalName, inputName, from));
                                                }
                                            }
                                        }
                                    }
                                }
                                // Releases the per-signal input container once its inputs have
                                // been read.
                                Utils.ReleaseComRef(signal_inputs);
                            }
                        }
                    }

                    _strategyInfo = sbInfo.ToString().Trim();
                }

                // LoadCaptions may later replace this array when there is no OptContainer.
                _inputsInfo = _ls_inputsInfo.ToArray();
    
                Trace.TraceInformation("OResultDataSOR: Get Column Count");

                //количество колонок (функций + входов)
                uint cols;
                strategy_results.GetColumnCount(out cols);

                Trace.TraceInformation("OResultDataSOR: Column Count got success");

                Trace.TraceInformation("OResultDataSOR: Get Inputs Column Count");
                uint inputCols;
                strategy_results.GetInputsColumnCount(out inputCols);
                Trace.TraceInformation("OResultDataSOR: Inputs Column Count got success");

                //количество функций
                uint fcnt = cols - inputCols;

                Trace.TraceInformation("OResultDataSOR: Load Captions");
                LoadCaptions(cols, fcnt);
                Trace.TraceInformation("OResultDataSOR: Captions loaded");


                Trace.TraceInformation("OResultDataSOR: Load Table");
                LoadTable(cols, fcnt, out _complete_type);
                Trace.TraceInformation("OResultDataSOR: Table loaded");
            }
            catch (OutOfMemoryException ex)
            {
                isError = true;
                error = ORV.Properties.Resources.OutOfMemoty;
                Trace.TraceError("OResultDataSOR: {0} \r\n{1}", ex.Message, ex.StackTrace);
            }
            catch (Exception ex)
            {
                isError = true;
                error = ORV.Properties.Resources.BrokenReport;
                Trace.TraceError("OResultDataSOR: {0} \r\n{1}", ex.Message, ex.StackTrace);
            }

            // The base-class data check runs only when loading itself raised no exception.
            if (!isError && CheckDataHasError())
            {
                isError = true;
                error = ORV.Properties.Resources.BrokenReport;
            }
        }

        /// <summary>
        /// Inputs are filled before values. Both use the same row count, so row r of _inputs and
        /// row r of _values describe the same individual.
        /// </summary>
        void LoadTable(uint cols, uint funcCount, out ResultCompleteType resultCompleteType)
        {
            //количество строк (индивидов)
            uint rows;
            _strategy_results.GetRowCount(out rows);

            //заполняем таблицу
            fillInputs(rows, cols - funcCount, out resultCompleteType);

            fillValues(rows, funcCount);
        }

        /// <summary>The input columns of every row, and how complete the results are.</summary>
        void fillInputs(uint rows, uint inputCount, out ResultCompleteType resultCompleteType)
        {
            // Input index j is relative to the input columns, so column j here is overall column
            // funcCount + j.
            _inputs = new double[rows, inputCount];
            for (uint r = 0; r < rows; r++)
            {
                for (uint j = 0; j < inputCount; j++)
                {
                    object v;
                    _strategy_results.GetInputValue(r, j, out v);
                    _inputs[r, j] = ToDouble(v);
                }
            }
            // Any completeness code outside the three known ones maps to Unknown.
            switch ((OptimizationResultsDataProvider.interop.DataTypeComplete)_strategy_results.GetDataCompleteType())
            {
                case OptimizationResultsDataProvider.interop.DataTypeComplete.FULL_DATA: resultCompleteType = ResultCompleteType.Full; break;
                case OptimizationResultsDataProvider.interop.DataTypeComplete.PARTIAL_DATA: resultCompleteType = ResultCompleteType.Partial; break;
                case OptimizationResultsDataProvider.interop.DataTypeComplete.GA_DATA: resultCompleteType = ResultCompleteType.GA; break;
                default: resultCompleteType = ResultCompleteType.Unknown; break;
            }
        }

        /// <summary>The function columns (the first funcCount) of every row.</summary>
        void fillValues(uint rows, uint funcCount)
        {
            _values = new double[rows, funcCount];
            for (uint r = 0; r < rows; r++)
            {
                for (uint j = 0; j < funcCount; j++)
                {
                    object v;
                    _strategy_results.GetItemValue(r, j, out v);
                    _values[r, j] = ToDouble(v);
                }
            }
        }

        /// <summary>A VARIANT cell: a number, a numeric text, or nothing (NaN).</summary>
        static double ToDouble(object v)
        {
            // null or DBNull gives NaN, "1.5" parsed by TryParseDoubleCustom gives 1.5, and
            // unparsable text gives NaN. Other values go through Convert with the invariant
            // culture. A type Convert cannot handle throws, which the constructor reports as a
            // broken report.
            if (v == null || v is DBNull)
                return double.NaN;
            if (v is string s)
                return s.TryParseDoubleCustom(out double d) ? d : double.NaN;
            return Convert.ToDouble(v, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Names are made unique case-insensitively, with functions and inputs handled separately.
        /// Captions "Profit", "profit" and "Profit" become "Profit", "profit#1" and "Profit#2",
        /// because "Profit#1" already matches "profit#1" and the counter moves on to 2.
        /// </summary>
        void LoadCaptions(uint cols, uint fcnt)
        {
            //полученные заголовки
            _funcNames = new string[fcnt];
            _inputNames = new string[cols - fcnt];
            _signalNames = null;
            _sigInpNames = new string[cols - fcnt];

            InputHelper[] _ar_inputsInfo = new InputHelper[cols - fcnt];

            for (uint i = 0; i < cols; i++)
            {
                //получаем заголовок очередной колонки
                string capt;
                _strategy_results.GetColumnCaption(i, out capt);

                // A blank caption is replaced by the current tick count so every name is non-empty
                // before the uniqueness check.
                if (String.IsNullOrWhiteSpace(capt))
                {
                    capt = DateTime.Now.Ticks.ToString();
                }

                if (i < fcnt)
                {
                    string tmpInpName = capt;
                    int j = 0;
                    string funcName;
                    // Slots not yet filled are null and never equal the non-null candidate, so
                    // only earlier names are compared.
                    while (null != (funcName = _funcNames.FirstOrDefault(s => string.Equals(s, tmpInpName, StringComparison.InvariantCultureIgnoreCase))))
                    {
                        tmpInpName = string.Concat(capt, "#", (++j).ToString(System.Globalization.CultureInfo.InvariantCulture));
                    }
                    _funcNames[i] = tmpInpName;
                }
                else
                {
                    string tmpInpName = capt;
                    int j = 0;
                    string inpName;
                    while (null != (inpName = _inputNames.FirstOrDefault(s => string.Equals(s, tmpInpName, StringComparison.InvariantCultureIgnoreCase))))
                    {
                        tmpInpName = string.Concat(capt, "#", (++j).ToString(System.Globalization.CultureInfo.InvariantCulture));
                    }
                    _inputNames[i - fcnt] = tmpInpName;
                    _sigInpNames[i - fcnt] = tmpInpName;
                    _ar_inputsInfo[i - fcnt] = new ORV.Helper.InputHelper(false) { Name = tmpInpName };
                }
            }

            // Without signal information, the description is the input column names, one per line,
            // and _inputsInfo holds entries carrying only those names.
            if (_inputNames.Any() && (OptContainer == null))
            {
                StringBuilder sb = new StringBuilder();
                foreach (string s in _inputNames)
                {
                    sb.AppendLine(s);
                }
                _inputsInfo = _ar_inputsInfo;
                _strategyInfo = sb.ToString().Trim();
            }
        }

        //сохранить стратегию как strategy_results (формат SOR)
        public sealed override void SaveAsORS(string file_name)
        {
            _strategy_results.SaveResults(file_name);
        }

        /// <summary>
        /// Does nothing when the results object is not a report container.
        /// </summary>
        public sealed override void SaveAsMCReport(string filename)
        {
            if (ReportContainer != null)
            {
                ReportContainer.SaveMCReport(filename);
            }   
        }

        //применить строку
        public sealed override void ApplyRow(int row_index, System.Windows.Window owner)
        {
            // Rows are never applied in file mode.
            if (IsFileMode)
            {
                return;
            }

            StringBuilder sb = new StringBuilder();
            sb.AppendLine(ORV.Properties.Resources.ApplyRowMsg);
            if (IsMCReport)
            {
                // Each input is placed in one of two lists according to the flag returned for it.
                // The second heading is written only when its list is non-empty.
                uint cnt = _strategy_results.GetApplyInputsCnt();

                List<string> strForOptimized = new List<string>();
                List<string> strForNonOptimized = new List<string>();

                string name = "", val = "";
                bool isOptimizible = false;
                for (uint i = 0; i < cnt; i++)
                {
                    _strategy_results.GetInputForApply((uint)row_index, i, out name, out val, out isOptimizible);
                    List<string> ls = isOptimizible ? strForNonOptimized : strForOptimized;
                    ls.Add(String.Format("{0}: {1}", name, val));
                }

                sb.AppendLine();
                sb.AppendLine(ORV.Properties.Resources.OptimizedInputValues);
                strForOptimized.ForEach(v => sb.AppendLine(v));


                if (strForNonOptimized.Any())
                {
                    sb.AppendLine();
                    sb.AppendLine(ORV.Properties.Resources.NonOptimizedInputValues);
                    strForNonOptimized.ForEach(v => sb.AppendLine(v));
                }
            }
            else
            {
                int cnt = _inputNames.Length;
                for (int i = 0; i < cnt; i++)
                {
                    // row_index must be below the row count of _inputs, or the array access
                    // throws.
                    sb.AppendLine(_inputNames[i] + ": " + _inputs[row_index, i].ToString());
                }
            }
            if (4 == (int)CustomMessageBox.Show(sb.ToString().Trim(), ProductPathInfo.ProductPathInfo.ProductName, CustomMessageBoxButtons.YesNo,
                                                                              CustomMessageBoxImage.Question, CustomMessageBoxResult.Yes, owner, 500, 400))
            {
                // The inputs are applied only for the confirming dialog result. Any other answer
                // leaves them unchanged.
                _strategy_results.ApplyRowInputs((uint)row_index);
            }
        }

        public override void Dispose()
        {
            // Releases all three cached references and nulls them, so later property reads make a
            // fresh cast of null and return null.
            Utils.ReleaseComRef(_strategy_results);
            _strategy_results = null;

            Utils.ReleaseComRef(_report_Container);
            _report_Container = null;

            Utils.ReleaseComRef(_optContainer);
            _optContainer = null;
        }
    }
}
