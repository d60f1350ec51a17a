/*
 * View model for comparing one criterion's current value with its optimized value, plus a list of
 * rows of name, current value, optimized value and two flags. The parameterless constructor fills
 * fixed sample data. The string[] constructor reads the input in groups of three: the first group
 * becomes the criterion and every later group becomes a row. Setters raise change notifications
 * through the base class; CriterionEqualsValue is computed and notified only where a constructor
 * does so explicitly.
 */
using System;
using System.Windows;

namespace ORWizard.ViewModel
{
    public class OptimizeComparsionVM : BrineLia.BaseViewModel
    {
        /// <summary>
        /// Each tuple is name, current value, optimized value and two flags. In the string[]
        /// constructor Item4 is whether the two values are equal text and Item5 is whether the
        /// current value is non-blank.
        /// </summary>
        public Tuple<string, string, string, bool, bool>[] ComparsionObjects { get; set; }

        /// <summary>
        /// Empty-string defaults let CriterionEqualsValue be read before any setter has run.
        /// </summary>
        private string _criterion = "", _criterionCurrentValue = "", _criterionOptimizationValue = "";
        public string Criterion
        {
            get { return _criterion; }
            set
            { _criterion = value; OnPropertyChanged(() => this.Criterion); }
        }
        public string CriterionCurrentValue
        {
            get { return _criterionCurrentValue; }
            set
            { _criterionCurrentValue = value; OnPropertyChanged(() => this.CriterionCurrentValue); }
        }
        public string CriterionOptimizationValue
        {
            get { return _criterionOptimizationValue; }
            set
            { _criterionOptimizationValue = value; OnPropertyChanged(() => this.CriterionOptimizationValue); }
        }

        /// <summary>
        /// Ordinal, case-sensitive text comparison, not numeric: "10" and "10.0" are unequal. The
        /// setters of its inputs do not notify for it, so bindings refresh only when
        /// OnPropertyChanged is raised for it explicitly.
        /// </summary>
        public bool CriterionEqualsValue
        {
            get { return CriterionCurrentValue.Equals(CriterionOptimizationValue); }
        }

        public OptimizeComparsionVM()
            :base(null)
        {
            _criterion = "";
            _criterionCurrentValue = "";
            _criterionOptimizationValue = "";

            // Sample criterion: "10" against "20", so CriterionEqualsValue is false; the
            // notification after it is needed because the setters do not raise it.
            this.Criterion = "NetProfit";
            this.CriterionCurrentValue = "10";
            this.CriterionOptimizationValue = "20";
            OnPropertyChanged(() => this.CriterionEqualsValue);

            // 60 slots are allocated but only indices 0 to 55 are filled below, so the last four
            // entries stay null.
            this.ComparsionObjects = new Tuple<string, string, string, bool,bool>[20 * 3];

            // Sample rows repeat a four-row pattern 14 times. Each block is a header row with
            // blank values and flags true,false, followed by a "Length" row with flags false,true.
            this.ComparsionObjects[ 0] = new Tuple<string, string, string, bool, bool>("Bollinger Bands LE", "", "", true, false);
            this.ComparsionObjects[ 1] = new Tuple<string, string, string, bool, bool>("Length", "15", "16", false, true);
            this.ComparsionObjects[ 2] = new Tuple<string, string, string, bool, bool>("Bollinger Bands SE", "", "", true, false);
            this.ComparsionObjects[ 3] = new Tuple<string, string, string, bool, bool>("Length", "20", "20", false, true);
            this.ComparsionObjects[4] = new Tuple<string, string, string, bool, bool>("Bollinger Bands LE", "", "", true, false);
            this.ComparsionObjects[5] = new Tuple<string, string, string, bool, bool>("Length", "15", "16", false, true);
            this.ComparsionObjects[6] = new Tuple<string, string, string, bool, bool>("Bollinger Bands SE", "", "", true, false);
            this.ComparsionObjects[7] = new Tuple<string, string, string, bool, bool>("Length", "20", "20", false, true);
            this.ComparsionObjects[8] = new Tuple<string, string, string, bool, bool>("Bollinger Bands LE", "", "", true, false);
            this.ComparsionObjects[9] = new Tuple<string, string, string, bool, bool>("Length", "15", "16", false, true);
            this.ComparsionObjects[10] = new Tuple<string, string, string, bool, bool>("Bollinger Bands SE", "", "", true, false);
            this.ComparsionObjects[11] = new Tuple<string, string, string, bool, bool>("Length", "20", "20", false, true);
            this.ComparsionObjects[12] = new Tuple<string, string, string, bool, bool>("Bollinger Bands LE", "", "", true, false);
            this.ComparsionObjects[13] = new Tuple<string, string, string, bool, bool>("Length", "15", "16", false, true);
            this.ComparsionObjects[14] = new Tuple<string, string, string, bool, bool>("Bollinger Bands SE", "", "", true, false);
            this.ComparsionObjects[15] = new Tuple<string, string, string, bool, bool>("Length", "20", "20", false, true);
            this.ComparsionObjects[16] = new Tuple<string, string, string, bool, bool>("Bollinger Bands LE", "", "", true, false);
            this.ComparsionObjects[17] = new Tuple<string, string, string, bool, bool>("Length", "15", "16", false, true);
            this.ComparsionObjects[18] = new Tuple<string, string, string, bool, bool>("Bollinger Bands SE", "", "", true, false);
            this.ComparsionObjects[19] = new Tuple<string, string, string, bool, bool>("Length", "20", "20", false, true);
            this.ComparsionObjects[20] = new Tuple<string, string, string, bool, bool>("Bollinger Bands LE", "", "", true, false);
            this.ComparsionObjects[21] = new Tuple<string, string, string, bool, bool>("Length", "15", "16", false, true);
            this.ComparsionObjects[22] = new Tuple<string, string, string, bool, bool>("Bollinger Bands SE", "", "", true, false);
            this.ComparsionObjects[23] = new Tuple<string, string, string, bool, bool>("Length", "20", "20", false, true);
            this.ComparsionObjects[24] = new Tuple<string, string, string, bool, bool>("Bollinger Bands LE", "", "", true, false);
            this.ComparsionObjects[25] = new Tuple<string, string, string, bool, bool>("Length", "15", "16", false, true);
            this.ComparsionObjects[26] = new Tuple<string, string, string, bool, bool>("Bollinger Bands SE", "", "", true, false);
            this.ComparsionObjects[27] = new Tuple<string, string, string, bool, bool>("Length", "20", "20", false, true);
            this.ComparsionObjects[28] = new Tuple<string, string, string, bool, bool>("Bollinger Bands LE", "", "", true, false);
            this.ComparsionObjects[29] = new Tuple<string, string, string, bool, bool>("Length", "15", "16", false, true);
            this.ComparsionObjects[30] = new Tuple<string, string, string, bool, bool>("Bollinger Bands SE", "", "", true, false);
            this.ComparsionObjects[31] = new Tuple<string, string, string, bool, bool>("Length", "20", "20", false, true);
            this.ComparsionObjects[32] = new Tuple<string, string, string, bool, bool>("Bollinger Bands LE", "", "", true, false);
            this.ComparsionObjects[33] = new Tuple<string, string, string, bool, bool>("Length", "15", "16", false, true);
            this.ComparsionObjects[34] = new Tuple<string, string, string, bool, bool>("Bollinger Bands SE", "", "", true, false);
            this.ComparsionObjects[35] = new Tuple<string, string, string, bool, bool>("Length", "20", "20", false, true);
            this.ComparsionObjects[36] = new Tuple<string, string, string, bool, bool>("Bollinger Bands LE", "", "", true, false);
            this.ComparsionObjects[37] = new Tuple<string, string, string, bool, bool>("Length", "15", "16", false, true);
            this.ComparsionObjects[38] = new Tuple<string, string, string, bool, bool>("Bollinger Bands SE", "", "", true, false);
            this.ComparsionObjects[39] = new Tuple<string, string, string, bool, bool>("Length", "20", "20", false, true);
            this.ComparsionObjects[40] = new Tuple<string, string, string, bool, bool>("Bollinger Bands LE", "", "", true, false);
            this.ComparsionObjects[41] = new Tuple<string, string, string, bool, bool>("Length", "15", "16", false, true);
            this.ComparsionObjects[42] = new Tuple<string, string, string, bool, bool>("Bollinger Bands SE", "", "", true, false);
            this.ComparsionObjects[43] = new Tuple<string, string, string, bool, bool>("Length", "20", "20", false, true);
            this.ComparsionObjects[44] = new Tuple<string, string, string, bool, bool>("Bollinger Bands LE", "", "", true, false);
            this.ComparsionObjects[45] = new Tuple<string, string, string, bool, bool>("Length", "15", "16", false, true);
            this.ComparsionObjects[46] = new Tuple<string, string, string, bool, bool>("Bollinger Bands SE", "", "", true, false);
            this.ComparsionObjects[47] = new Tuple<string, string, string, bool, bool>("Length", "20", "20", false, true);
            this.ComparsionObjects[48] = new Tuple<string, string, string, bool, bool>("Bollinger Bands LE", "", "", true, false);
            this.ComparsionObjects[49] = new Tuple<string, string, string, bool, bool>("Length", "15", "16", false, true);
            this.ComparsionObjects[50] = new Tuple<string, string, string, bool, bool>("Bollinger Bands SE", "", "", true, false);
            this.ComparsionObjects[51] = new Tuple<string, string, string, bool, bool>("Length", "20", "20", false, true);
            this.ComparsionObjects[52] = new Tuple<string, string, string, bool, bool>("Bollinger Bands LE", "", "", true, false);
            this.ComparsionObjects[53] = new Tuple<string, string, string, bool, bool>("Length", "15", "16", false, true);
            this.ComparsionObjects[54] = new Tuple<string, string, string, bool, bool>("Bollinger Bands SE", "", "", true, false);
            this.ComparsionObjects[55] = new Tuple<string, string, string, bool, bool>("Length", "20", "20", false, true);
        }

        public OptimizeComparsionVM(string[] arr)
            :base(null)
        {
            // mod is the position within the current group of three; index counts completed
            // groups, with group 0 being the criterion.
            int mod = 0;
            int index = 0;
            // One slot per group after the first. For example, 9 strings make 3 groups and 2 rows;
            // 3 to 5 strings make 0 rows. Fewer than 3 strings gives a negative size, which throws
            // OverflowException. Strings past the last full group are read into name or val1 but
            // never stored.
            this.ComparsionObjects = new Tuple<string, string, string, bool, bool>[(arr.Length / 3) - 1];
            string name = "";
            string val1 = "";
            string val2 = "";
            foreach (string str in arr)
            {
                switch(mod)
                {
                    case 0:
                        name = str;
                        break;
                    case 1:
                        val1 = str;
                        break;
                    case 2:
                        val2 = str;
                        break;
                }
                mod++;
                // A full group has been read; the values are stored and the counters advance.
                if(mod==3)
                {
                    // The first group fills the criterion properties through their setters, so
                    // each raises its notification. CriterionEqualsValue is not notified here.
                    if (index == 0)
                    {
                        this.Criterion = name;
                        this.CriterionCurrentValue = val1;
                        this.CriterionOptimizationValue = val2;
                    }
                    else
                    {
                        // index - 1 because the criterion used group 0. For example,
                        // ("Length","15","16") becomes flags false,true, and ("Header","","")
                        // becomes true,false.
                        this.ComparsionObjects[index - 1] = new Tuple<string, string, string, bool, bool>(name, val1, val2, val1.Equals(val2), !string.IsNullOrWhiteSpace(val1));
                    }
                    index++;
                    mod = 0;
                }
            }
        }

        /// <summary>
        /// Empty override; this class holds nothing that needs releasing.
        /// </summary>
        public override void Dispose()
        {
        }
    }
}
