/*
 * Provides a bindable record of six text fields describing one instrument entry, raising a change
 * notification for each field set through its property. Only Data affects behaviour: IsRemovable
 * is derived from it, so the Data setter also announces IsRemovable. The constructor fills the
 * fields without notifying, while ApplyData updates an existing instance through the setters so
 * bound views refresh.
 */
using System;

namespace ResourcesManaged.ViewModel
{
    public class InstrumentItem : BrineLia.Notify
    {
        private string _data = null;
        public String Data
        {
            get { return _data; }
            set
            {
                _data = value;
                OnPropertyChanged(() => Data);
                OnPropertyChanged(() => IsRemovable);
            }
        }

        private string _instrument = null;
        public String Instrument
        {
            get { return _instrument; }
            set
            {
                _instrument = value;
                OnPropertyChanged(() => Instrument);
            }
        }

        private string _range = null;
        public String Range
        {
            get { return _range; }
            set
            {
                _range = value;
                OnPropertyChanged(() => Range);
            }
        }

        private string _lastDate = null;
        public String LastDate
        {
            get { return _lastDate; }
            set
            {
                _lastDate = value;
                OnPropertyChanged(() => LastDate);
            }
        }




        private string _interval = null;
        public String Interval
        {
            get { return _interval; }
            set
            {
                _interval = value;
                OnPropertyChanged(() => Interval);
            }
        }



        private string _subChart = null;
        public String SubChart
        {
            get { return _subChart; }
            set
            {
                _subChart = value;
                OnPropertyChanged(() => SubChart);
            }
        }



        /// <summary>
        /// False only when Data is "1", compared ignoring case; null, empty or any other value
        /// makes the item removable.
        /// </summary>
        public bool IsRemovable
        {
            get { return !string.Equals(_data, "1", StringComparison.InvariantCultureIgnoreCase); }
        }



        // Constructor
        public InstrumentItem(string data, string instrument, string range, string lastDate, string interval, string subChart)
        {
            _data = data;
            _instrument = instrument;
            _range = range;
            _lastDate = lastDate;
            _interval = interval;
            _subChart = subChart;
        }


        /// <summary>
        /// Each setter notifies, even for an unchanged value, so one call raises seven
        /// PropertyChanged events, Data's pair included.
        /// </summary>
        public void ApplyData(string data, string instrument, string range, string lastDate, string interval, string subChart)
        {
            Data = data;
            Instrument = instrument;
            Range = range;
            LastDate = lastDate;
            Interval = interval;
            SubChart = subChart;
        }

        /// <summary>
        /// Uses only Data and Instrument; the other four fields are left out.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Data: {0}, Instrument: {1}", Data, Instrument);
        }
    }
}
