using System;
using System.Collections.Generic;
using System.Globalization;
using BrineLia;
using WFOReport.Enums;

namespace WFOReport.Model
{
    /// <summary>
    /// One column of the report: its name, kind, visibility (kept in the registry through its ColumnStateInfo),
    /// its values and the width the grid gives it. MeasureWidth is negative until the grid has measured it.
    /// </summary>
    public class WFOColumn : Notify
    {
        private readonly ColumnStateInfo _state;

        public WFOColumn(string name, TypeWFOData typeWFOData, IList<object> values, string format = null,
            WFOColumnWidth widthType = WFOColumnWidth.Auto)
        {
            Name = name;
            TypeWFOData = typeWFOData;
            Values = values;
            Format = format;
            WidthType = widthType;
            _state = GlobalSettings.Instance.GetColumnState(name, typeWFOData);
        }

        public string Name { get; private set; }
        public TypeWFOData TypeWFOData { get; private set; }
        public IList<object> Values { get; private set; }
        public string Format { get; private set; }
        public WFOColumnWidth WidthType { get; private set; }
        public int Width { get; set; }
        public int MeasureWidth { get; set; } = -1;

        public bool IsVisible
        {
            get { return _state.IsVisible; }
            set { _state.IsVisible = value; OnPropertyChanged(() => IsVisible); }
        }

        /// <summary>
        /// Dates are shown as dates, numbers in the column's format; anything else as its text.
        /// </summary>
        public string GetValueToStringFormat(object value)
        {
            if (value == null || value is DBNull)
                return string.Empty;
            if (value is DateTime)
                return ((DateTime)value).ToString(Format ?? "d", CultureInfo.CurrentCulture);
            var formattable = value as IFormattable;
            return formattable != null && Format != null
                ? formattable.ToString(Format, CultureInfo.CurrentCulture)
                : Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }
}
