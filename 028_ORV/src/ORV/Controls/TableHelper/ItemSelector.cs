/*
 * Describes one table column for the column chooser: header name, visibility, display position,
 * width and numeric display format, and saves or restores these under a per-column registry key.
 * The format (CountSimbols) and the formats offered for it (Range) are derived lazily from the
 * header name by GetCountSimbolsDefault unless set or loaded, and SelectedRangeIndex maps between
 * the two for a list control. GetValueToStringFormat turns a cell value into text with the chosen
 * format. TableInfo fills its ShowColumns from LoadFromRegistry and writes them back with
 * SaveFromRegistry.
 */
using System;
using System.IO;
using System.Linq;
using ORV.Properties;
using BrineLia;

namespace ORV.Controls.TableHelper
{
    public class ItemSelector : Notify
    {
        #region Fields

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged(() => Name);
            }
        }
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                OnPropertyChanged(() => IsChecked);
            }
        }
        /// <summary>
        /// Display position of the column; -1 means not placed. Raises no change notification;
        /// TableInfo sorts and renumbers columns by it.
        /// </summary>
        public int RealIndex { 
            get { return _realIndex; }
            set { _realIndex = value; } }
        /// <summary>
        /// If never set, the default for Name is computed and cached on first read, so Name must be
        /// set and non-null before this is read. Setting it also notifies SelectedRangeIndex
        /// because the format's position in Range changes with it.
        /// </summary>
        public EDigitFormatType CountSimbols
        {
            get
            {
                if (_countSimbols == null)
                {
                    EDigitFormatType[] range;
                    _countSimbols = GetCountSimbolsDefault(Name, out range);
                }
                return _countSimbols.Value;
            }
            set
            {
                _countSimbols = value;
                OnPropertyChanged(() => CountSimbols);
                OnPropertyChanged(() => SelectedRangeIndex);
            }
        }
        /// <summary>
        /// Индекс выбраного значения формата
        /// </summary>
        public int SelectedRangeIndex
        {
            // Returns the position of CountSimbols in Range, or -1 when the format is not offered
            // there. E.g. for Net Profit the range is D0..D6 and the default D2, giving 2; for %
            // Profitable the default Percent gives 0.
            get 
            {
                if (Range == null || !Range.Contains(CountSimbols))
                {
                    return -1;
                }

                return Range
                    .Select((v, i) => new { val = v, idx = i })
                    .Single(v => v.val == CountSimbols)
                    .idx;
            }
            // An out-of-range index or a null Range leaves the format unchanged; re-raising the
            // notification makes a bound control read the current valid index back.
            set
            {
                if (Range != null && value >= 0 && value < Range.Length)
                {
                    CountSimbols = Range[value];
                }
                else
                {
                    OnPropertyChanged(() => SelectedRangeIndex);
                }
            }
        }
        /// <summary>
        /// Помошник для синхронизации автоформата(сохраняется количество знаков, но формат меняется на дефолтный)
        /// </summary>
        public int CountSimbolsHelper
        {
            // Digit count that GetValueToStringFormat uses when CountSimbols is Auto; it defaults
            // to 0.
            get { return _countSimbolsHelper; }
            set { _countSimbolsHelper = value; }
        }
        /// <summary>
        /// Диапазон использования формата
        /// </summary>
        public EDigitFormatType[] Range
        {
            // Computed once from Name on first read and cached, so a later change of Name does not
            // refresh it. The copy constructor does not copy it, so a copy recomputes it from its
            // own Name.
            get {
                if (_range == null)
                {
                    GetCountSimbolsDefault(Name, out _range);
                }
                return _range;
            }
        }

        public string[] RangeStr
        {
            get
            {
                // Display texts for Range in the same order, so a position in this array matches
                // SelectedRangeIndex.
                return Range.Select(r=>Utils.ToFormatViewValue(r)).ToArray();
            }
        }

        public int Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        string _name;
        bool _isChecked;
        /// <summary>
        /// -1 marks a column with no position; TableInfo.GetShowIndexColumsVisible skips such
        /// columns.
        /// </summary>
        int _realIndex = -1;
        /// <summary>
        /// Null until set or first read; see CountSimbols.
        /// </summary>
        EDigitFormatType? _countSimbols;
        int _countSimbolsHelper; //При переключении с авто-формата
        EDigitFormatType[] _range;
        int _Width;
        #endregion

        #region Constructors

        public ItemSelector()
        {
        }
        /// <summary>
        /// Copies through the property setters, so change notifications fire. Reading the source's
        /// CountSimbols computes its default if unset, so the source needs a Name; Name is copied
        /// first so the new object's lazy Range uses it.
        /// </summary>
        public ItemSelector(ItemSelector itemSelector)
        {
            Name = itemSelector.Name;
            IsChecked = itemSelector.IsChecked;
            CountSimbols = itemSelector.CountSimbols;
            Width = itemSelector.Width;
            RealIndex = itemSelector.RealIndex;
            CountSimbolsHelper = itemSelector.CountSimbolsHelper;
        }

        /// <summary>
        /// Maps a metric header, compared case-insensitively, to its default format and the formats
        /// offered. Money and ratio metrics default to D2 with D0..D6, count metrics to D0 with
        /// D0..D6, and % Profitable to Percent with Percent and D2..D6; any other header gets Auto
        /// with Auto and D0..D10. header must not be null.
        /// </summary>
        public static EDigitFormatType GetCountSimbolsDefault(string header, out EDigitFormatType[] range)
        { 
            EDigitFormatType cs = EDigitFormatType.Auto;
            range = new [] {
                    EDigitFormatType.Auto, 
                    EDigitFormatType.D0, 
                    EDigitFormatType.D1, 
                    EDigitFormatType.D2, 
                    EDigitFormatType.D3, 
                    EDigitFormatType.D4, 
                    EDigitFormatType.D5, 
                    EDigitFormatType.D6, 
                    EDigitFormatType.D7, 
                    EDigitFormatType.D8, 
                    EDigitFormatType.D9, 
                    EDigitFormatType.D10};
            if (header.Equals("Net Profit", StringComparison.InvariantCultureIgnoreCase) ||
                header.Equals("Gross Profit", StringComparison.InvariantCultureIgnoreCase) ||
                header.Equals("Gross Loss", StringComparison.InvariantCultureIgnoreCase) ||
                header.Equals("Avg Trade", StringComparison.InvariantCultureIgnoreCase) ||
                header.Equals("Avg Winning Trade", StringComparison.InvariantCultureIgnoreCase) ||
                header.Equals("Avg Losing Trade", StringComparison.InvariantCultureIgnoreCase) ||
                header.Equals("Max Intraday Drawdown", StringComparison.InvariantCultureIgnoreCase) ||
                header.Equals("Win Loss Ratio", StringComparison.InvariantCultureIgnoreCase) ||
                header.Equals("Profit Factor", StringComparison.InvariantCultureIgnoreCase) ||
                header.Equals("Return on Account", StringComparison.InvariantCultureIgnoreCase) )
            {
                cs = EDigitFormatType.D2;
                range = new[] {
                    EDigitFormatType.D0, 
                    EDigitFormatType.D1, 
                    EDigitFormatType.D2, 
                    EDigitFormatType.D3, 
                    EDigitFormatType.D4, 
                    EDigitFormatType.D5, 
                    EDigitFormatType.D6};
            }
            else if (header.Equals("Total Trades", StringComparison.InvariantCultureIgnoreCase) ||
                header.Equals("Winning Trades", StringComparison.InvariantCultureIgnoreCase) ||
                header.Equals("Losing Trades", StringComparison.InvariantCultureIgnoreCase) ||
                header.Equals("Max Consecutive Winners", StringComparison.InvariantCultureIgnoreCase) ||
                header.Equals("Max Consecutive Losers", StringComparison.InvariantCultureIgnoreCase) ||
                header.Equals("Avg Bars in Winner", StringComparison.InvariantCultureIgnoreCase) ||
                header.Equals("Avg Bars in Loser", StringComparison.InvariantCultureIgnoreCase) )
            {
                cs = EDigitFormatType.D0;
                range = new[] {
                    EDigitFormatType.D0, 
                    EDigitFormatType.D1, 
                    EDigitFormatType.D2, 
                    EDigitFormatType.D3, 
                    EDigitFormatType.D4, 
                    EDigitFormatType.D5, 
                    EDigitFormatType.D6};
            }
            else if (header.Equals("% Profitable", StringComparison.InvariantCultureIgnoreCase))
            {
                cs = EDigitFormatType.Percent;
                range = new[] {
                    EDigitFormatType.Percent, 
                    EDigitFormatType.D2, 
                    EDigitFormatType.D3, 
                    EDigitFormatType.D4, 
                    EDigitFormatType.D5, 
                    EDigitFormatType.D6};
            }

            return cs;
        }

        /// <summary>
        /// Picks a decimal count from CountSimbols, parses the text of val as a double in the
        /// current culture and formats it with the N pattern, which adds group separators; e.g.
        /// 1234.5 with D2 gives 1,234.50 under an en-US culture. val must not be null.
        /// </summary>
        public string GetValueToStringFormat(object val)
        {
            int digit = -1;
            double valDouble = -1;

            string suffix = "";
            // A format with no case here leaves digit at -1, which skips number formatting and
            // returns the text of val as is.
            switch (CountSimbols)
            {
                // Percent always shows two decimals and appends a space plus the localized percent
                // text; the value is not scaled, so 12.5 shows as 12.50 followed by that text.
                case EDigitFormatType.Percent:
                    digit = 2;
                    suffix = String.Format(" {0}", Resources.DigitFormat_Percent);//Локализация
                    break;
                case EDigitFormatType.Currency:
                    digit = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalDigits;
                    break;
                // Auto takes its digit count from CountSimbolsHelper.
                case EDigitFormatType.Auto:
                    digit = CountSimbolsHelper;
                    break;
                case EDigitFormatType.D0:
                    digit = 0;
                    break;
                case EDigitFormatType.D1:
                    digit = 1;
                    break;
                case EDigitFormatType.D2:
                    digit = 2;
                    break;
                case EDigitFormatType.D3:
                    digit = 3;
                    break;
                case EDigitFormatType.D4:
                    digit = 4;
                    break;
                case EDigitFormatType.D5:
                    digit = 5;
                    break;
                case EDigitFormatType.D6:
                    digit = 6;
                    break;
                case EDigitFormatType.D7:
                    digit = 7;
                    break;
                case EDigitFormatType.D8:
                    digit = 8;
                    break;
                case EDigitFormatType.D9:
                    digit = 9;
                    break;
                case EDigitFormatType.D10:
                    digit = 10;
                    break;
            }

            // Text that does not parse as a double is returned unchanged; a NaN value is shown as
            // a dash.
            if (digit > -1 && double.TryParse(val.ToString(), out valDouble))
            {
                if (Double.IsNaN(valDouble)) return "-";
                if (Range.Contains(EDigitFormatType.Currency)) {
                    return valDouble.ToString(String.Format("N{0}", digit), System.Globalization.CultureInfo.CurrentCulture);
                }
                else
                {
                    return String.Format("{0}{1}", valDouble.ToString(String.Format("N{0}", digit), System.Globalization.CultureInfo.CurrentCulture), suffix);
                }
            }

            return val.ToString();
        }

        /// <summary>
        /// Writes under path\Name: with isAll it also writes visibility as 1 or 0 and the format
        /// through Utils.ToRegValue, while position and width are written every time.
        /// LoadFromRegistry reads the same four values back.
        /// </summary>
        public void SaveFromRegistry(string path, bool isAll)
        {
            if (isAll)
            {
                RegHelpers.SaveRegistryString(String.Format("{0}\\{1}", path, Name), "Visible", IsChecked ? "1" : "0");
                RegHelpers.SaveRegistryString(String.Format("{0}\\{1}", path, Name), "Digits", Utils.ToRegValue(CountSimbols));
            }
            RegHelpers.SaveRegistryString(String.Format("{0}\\{1}", path, Name), "IndexView", RealIndex.ToString());
            RegHelpers.SaveRegistryString(String.Format("{0}\\{1}", path, Name), "Width", Width.ToString());
        }

        /// <summary>
        /// Builds a column from the key path\name, each missing value falling back: visible when
        /// Visible is absent, the name's default format when Digits is absent or not accepted by
        /// Utils.FromRegValue, width 0 and position -1 when Width or IndexView are absent.
        /// </summary>
        public static ItemSelector LoadFromRegistry(string path, string name)
        {
            ItemSelector ret = new ItemSelector() {Name = name};
            string val = "";
            string cpath = "";
            try
            {
                cpath = Path.Combine(path, name);
            }
            catch (Exception)
            {
                cpath = String.Format("{0}\\{1}", path, name);
            }
            // Any stored text other than 1 means hidden.
            if (RegHelpers.ReadRegistryString(cpath, "Visible", ref val))
            {
                ret.IsChecked = val == "1";
            }
            else
            {
                ret.IsChecked = true;
            }

            EDigitFormatType cs = EDigitFormatType.Auto;
            EDigitFormatType[] range;
            if (RegHelpers.ReadRegistryString(cpath, "Digits", ref val) && Utils.FromRegValue(val, out cs))
            {
                ret.CountSimbols = cs;
            }
            else
            {
                ret.CountSimbols = GetCountSimbolsDefault(name, out range);
            }

            int width;
            if (RegHelpers.ReadRegistryString(cpath, "Width", ref val))
            {
                width = 0;
                // TryParse leaves width at 0 when the text is not a number, so a bad value reads
                // as 0 instead of failing.
                Int32.TryParse(val, out width);
                ret.Width = width;
            }

            int index;
            if (RegHelpers.ReadRegistryString(cpath, "IndexView", ref val))
            {
                index = 0;
                // As with width, a non-numeric IndexView yields position 0, not -1.
                Int32.TryParse(val, out index);
                ret.RealIndex = index;
            }

            return ret;
        }

        #endregion


        public ItemSelector Copy()
        {
            return new ItemSelector(this);
        }
    }
}
