/*
 * Base for optimization result sets: rows of function values and input values held in two 2D
 * arrays that share a row count, with a name for each column. The data is exported as
 * semicolon-separated CSV or as tab-separated clipboard text, both built by one routine that
 * writes a header and then the rows. Both exports can be restricted to chosen column indexes,
 * where function columns come first and input columns follow. Two normalization switches are read
 * from the registry once and cached, and they steer how CalcIsDataContainsHollow tests whether
 * each input column steps evenly. Subclasses fill the protected fields and provide disposal and
 * the MC-report flag.
 */
using ORV.Helper;
using OptimizeManager.interop;
using BrineLia;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;

namespace ORV.OResultData
{
    abstract class OResultDataBase : IORData
    {
        /// <summary>
        /// A null value means the registry has not been read yet; after the first read the value is
        /// cached for the life of the object.
        /// </summary>
        private bool? _isNormalizeData = null;
        private bool? _isNormalizeDataToDetectHollow = null;

        #region Fields

        /// <summary>
        /// Starts empty rather than null, so InputsInfo can be enumerated before a subclass fills
        /// it.
        /// </summary>
        protected InputHelper[] _inputsInfo = new InputHelper[0];
        protected string[] _funcNames;
        protected string[] _inputNames;
        protected string[] _signalNames;
        protected string[] _sigInpNames;
        protected double[,] _inputs;
        protected double[,] _values;
        protected bool _isFileMode = true;

        protected string _strategyInfo;

        protected string          _funcOptimizeName;
        protected ECriterionFunctorType _funcOptimizeType = ECriterionFunctorType.eCFT_Greater;

        protected ResultCompleteType _complete_type;
        #endregion

        #region Methods

        public abstract bool IsMCReport { get; }
        public bool IsNormalizeData
        {
            get
            {
                // Reads the registry once. An empty or unparsable value gives false; for example
                // "yes" yields false, while "True" or "true" yields true.
                if (_isNormalizeData == null)
                {
                    string valueS = "False";
                    RegHelpers.ReadRegistryString(Properties.Settings.Default.RegMain, "IsNormalizeData", ref valueS, "False");
                    bool isNormalizeData;
                    if (!string.IsNullOrWhiteSpace(valueS) && bool.TryParse(valueS, out isNormalizeData))
                        _isNormalizeData = isNormalizeData;
                    else
                        _isNormalizeData = false;
                    
                }
                return (bool)_isNormalizeData;
            }
        }
        public bool IsNormalizeDataToDetectHollow
        {
            get
            {
                // The registry default is "True", so a missing value enables the switch. An empty
                // or unparsable stored value gives false, not that default.
                if (_isNormalizeDataToDetectHollow == null)
                {
                    string valueS = "True";
                    RegHelpers.ReadRegistryString(Properties.Settings.Default.RegMain, "IsNormalizeDataToDetectHollow", ref valueS, "True");
                    bool isNormalizeDataToDetectHollow;
                    if (!string.IsNullOrWhiteSpace(valueS) && bool.TryParse(valueS, out isNormalizeDataToDetectHollow))
                        _isNormalizeDataToDetectHollow = isNormalizeDataToDetectHollow;
                    else
                        _isNormalizeDataToDetectHollow = false;

                }
                return (bool)_isNormalizeDataToDetectHollow;
            }
        }


        public abstract void Dispose();

        /// <summary>
        /// Both save methods do nothing here; subclasses that support these formats override them.
        /// </summary>
        public virtual void SaveAsORS(string filename)
        {
        }
        public virtual void SaveAsMCReport(string filename)
        {
        }

        /// <summary>
        /// Writes every column with ';' between fields.
        /// </summary>
        public virtual void SaveAsCSV(string filename)
        {
            List<string> lines = ToLines(";");
            File.WriteAllLines(filename, lines);
        }
        public virtual void SaveAsCSV(string filename, int[] indexCols)
        {
            List<string> lines = ToLines(";", indexCols);
            File.WriteAllLines(filename, lines);
        }

        /// <summary>
        /// Joins the items with the separator between them and none at the end. For example,
        /// {"a","b","c"} with ";" gives "a;b;c", and an empty array gives an empty line.
        /// </summary>
        private string makeLine<T>(T[] col, string Separator)
        {
            string line = "";
            for (int j = 0; j < col.Length; j++)
            {
                line += col[j];
                if (j < col.Length - 1)
                    line += Separator;
            }

            return line;
        }
        /// <summary>
        /// Column index j selects a function value while j is below the function count, and an
        /// input value after that. For example, with 2 functions and 3 inputs, j=3 reads
        /// _inputs[row,1]. Numbers use '.' as the decimal separator whatever the current culture,
        /// so ';' and tab stay unambiguous. With indexCols, only the listed columns are kept,
        /// always in ascending column order whatever the list order.
        /// </summary>
        private string[] extractRow(uint row_index, int[] indexCols = null)
        {
            uint columnsFromValues  = (uint)_funcNames.Length;//values
            uint columnCount        = columnsFromValues + (uint)_inputNames.Length; 
            List<string> lineValues = new List<string>();

            NumberFormatInfo numberFormatInfo = new System.Globalization.NumberFormatInfo();
            numberFormatInfo.NumberDecimalSeparator = ".";
            for (uint j = 0; j < columnCount; j++)
            {
                if (indexCols != null && !indexCols.Contains((int)j))
                    continue;
                if (j < columnsFromValues)
                    lineValues.Add(_values[row_index, j].ToString(numberFormatInfo));
                else
                    lineValues.Add(_inputs[row_index, j - columnsFromValues].ToString(numberFormatInfo));
            }
            return lineValues.ToArray();
        }
        /// <summary>
        /// Builds the header from the same indexCols, then one line per row. The row count comes
        /// from _inputs, so _values must have at least as many rows.
        /// </summary>
        private List<string> ToLines(string Separator, int[] indexCols = null)
        {
            int rowCount = this.RowCount;
            List<string> output = new List<string>(RowCount + 1);
            string[] FormattedFunctions;
            Utils.ExtractHeaders(this, out FormattedFunctions, indexCols);
            output.Add(makeLine(FormattedFunctions, Separator));
            for (uint row = 0; row < rowCount; row++)
            {
                output.Add(this.makeLine<string>(extractRow(row, indexCols), Separator));
            }
            return output;
        }

        /// <summary>
        /// Uses a tab separator, and every line including the last ends with a line break.
        /// </summary>
        public virtual void Copy2ClipboardAsText()
        {
            List<string> lines = ToLines("\t");
            StringBuilder strb = new StringBuilder();
            foreach (string line in lines)
            {
                strb.AppendLine(line);
            }
            ClipboardUtils.SetTextToClipboard(strb.ToString());
        }
        public virtual void Copy2ClipboardAsText(int[] indexCols)
        {
            List<string> lines = ToLines("\t",indexCols);
            StringBuilder strb = new StringBuilder();
            foreach (string line in lines)
            {
                strb.AppendLine(line);
            }
            ClipboardUtils.SetTextToClipboard(strb.ToString());
        }
        /// <summary>
        /// Does nothing here; subclasses that can apply a result row override it.
        /// </summary>
        public virtual void ApplyRow(int row_index, Window owner)
        {
        }
        #endregion

        #region Properties
        virtual public string[] FuncNames
        {
            get { return _funcNames; }
        }

        virtual public string[] InputNames
        {
            get { return _inputNames; }
        }
        
        virtual public string[] SignalNames
        {
            get { return _signalNames; }
        }

        virtual public string[] SingnalInputNames
        {
            get { return _sigInpNames; }
        }

        virtual public int RowCount
        {
            // Counts the first dimension of _inputs, so _inputs must be set before this is read.
            get { return _inputs.GetLength(0); }
        }

        virtual public double[,] Input
        {
            get { return _inputs; }
        }

        virtual public double[,] Value
        {
            get { return _values; }
        }

        virtual public string FileName
        {
            get { return ""; }
        }

        public ResultCompleteType DataTypeComplete
        {
            get { return _complete_type; }
        }

        public string StrategyInfo { get { return _strategyInfo; } }

        virtual public bool IsFileMode { get { return _isFileMode; } }

        public string FuncOptimizeName { get { return _funcOptimizeName; } }
        public ECriterionFunctorType FuncOptimizeType { get { return _funcOptimizeType; } }
        public InputHelper[] InputsInfo { get { return _inputsInfo; } }
        #endregion




        #region Methods
        /// <summary>
        /// Проверяется заужен ли результат отпимизации
        /// </summary>
        /// <returns>True - если диапазон входных параметров имеет пустотелое отверстие. 
        /// False - если результат перекрывает весь диапазон входных параметров.</returns>
        public bool CalcIsDataContainsHollow()
        {
            // Missing inputs count as hollow; one row or zero rows give false without any checks.
            bool isContainsHollow = _inputs == null;

            if (_inputs != null)
            {
                int countPoints = _inputs.GetLength(0);
                if (countPoints > 1)
                {
                    int countInpts = _inputs.GetLength(1);
                    decimal? deltaPrev; deltaPrev = null;
                    decimal? delta; delta = null;
                    decimal? inpPrev; inpPrev = null;
                    decimal? inp; inp = null;
                    decimal? inpFirst; inpFirst = null;
                    decimal? deltaRef; deltaRef = null;
                    int compare = 0;
                    for (int j = 0; j < countInpts; j++)
                    {
                        if (isContainsHollow)
                            break;
                        deltaPrev = null;
                        deltaRef = null;

                        // Values are rounded only when the hollow-detection switch is on and
                        // general normalization is off; the number of digits comes from
                        // StringHelpers. NaN counts as 0. Infinity or values beyond the decimal
                        // range throw OverflowException on the decimal cast.
                        if (IsNormalizeDataToDetectHollow && !IsNormalizeData)
                        {
                            inp =
                                double.IsNaN(_inputs[0, j])
                                ? 0
                                : (decimal)Math.Round(_inputs[0, j],
                                        StringHelpers.GetStringFormatDoubleCountForValue(_inputs[0, j]));
                            inpFirst = inp;
                        }
                        else
                        {
                            inp = double.IsNaN(_inputs[0, j]) ? 0 : (decimal)_inputs[0, j];
                            inpFirst = inp;
                        }

                        // Walks the column and reacts only when a value differs from the current
                        // one. The first step between distinct values becomes the expected step. A
                        // return to the column's first value, as in a repeating grid such as
                        // 0,1,2,0,1,2, is not checked. For example, 0,1,3 is hollow, because the
                        // step 2 is larger than 1.
                        for (int i = 1; i < countPoints; i++)
                        {
                            // This test compares against the raw value, while the value stored in
                            // inp below may be rounded.
                            if (inp.Value.CompareTo(double.IsNaN(_inputs[i, j]) ? 0 : (decimal)_inputs[i, j]) != 0)
                            {
                                inpPrev = inp;
                                if (IsNormalizeDataToDetectHollow && !IsNormalizeData)
                                {
                                    inp =
                                        double.IsNaN(_inputs[i, j])
                                        ? 0
                                        : (decimal)Math.Round(_inputs[i, j],
                                            StringHelpers.GetStringFormatDoubleCountForValue(_inputs[i, j]));
                                }
                                else
                                {
                                    inp = double.IsNaN(_inputs[i, j]) ? 0 : (decimal)_inputs[i, j];
                                }

                                if (deltaPrev == null)
                                    deltaPrev = inp - inpPrev;

                                if (inp.Value.CompareTo(inpFirst) != 0)
                                {
                                    delta = inp - inpPrev;
                                    compare = delta.Value.CompareTo(deltaPrev);
                                    if (compare != 0)
                                    {
                                        // A step smaller than the expected one is accepted once
                                        // and remembered, and later steps equal to it are also
                                        // accepted. For example, 0,2,3,4 passes with 1 as the
                                        // remembered step, while a third distinct step size marks
                                        // the data as hollow.
                                        if (compare < 0)
                                        {
                                            if (deltaRef == null)
                                            {
                                                deltaRef = delta;
                                                continue;
                                            }
                                            else if (deltaRef.Value.CompareTo(delta) == 0)
                                            {
                                                continue;
                                            }
                                        }
                                        isContainsHollow = true;
                                        // Leaves only the row loop; the column loop stops at its
                                        // next pass through the isContainsHollow check.
                                        break;
                                    }
                                }
                            }
                        }
                    }

                }
            }
            return isContainsHollow;
        }


        /// <summary>
        /// Builds a display name such as "inp1 (sig)" from an input name and a signal name.
        /// </summary>
        protected static string makeSignalInputName(string input, string signal)
        {
            return input + " (" + signal + ")";
        }

        /// <summary>
        /// Runs every check instead of stopping at the first failure, so each problem is logged.
        /// Returns true if any check failed. _inputs is tested before RowCount so that RowCount is
        /// never read on a null array.
        /// </summary>
        protected bool CheckDataHasError()
        {
            bool isDataHasError = false;
            if (this.SingnalInputNames == null || !this.SingnalInputNames.Any())
            {
                isDataHasError = true;
                Trace.TraceError("OResultDataBase:CheckDataHasError() \"SingnalInputNames Can not be empty\"");
            }
            if (this.FuncNames == null || !this.FuncNames.Any())
            {
                isDataHasError = true;
                Trace.TraceError("OResultDataBase:CheckDataHasError() \"FuncNames Can not be empty\"");
            }
            if (this.InputNames == null || !this.InputNames.Any())
            {
                isDataHasError = true;
                Trace.TraceError("OResultDataBase:CheckDataHasError() \"InputNames Can not be empty\"");
            }
            if (_inputs == null || this.RowCount <= 0)
            {
                isDataHasError = true;
                Trace.TraceError("OResultDataBase:CheckDataHasError() \"RowCount Can not be empty\"");
            }
            return isDataHasError;
        }



        #endregion



    }
}
