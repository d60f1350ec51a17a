using ResourcesManaged.EnumTypes;
using BrineLia;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Media;

namespace ResourcesManaged.ViewModel
{
    /// <summary>
    /// Drawing item
    /// </summary>
    public class DrawingsItem : Notify
    {
        private bool _status;
        private string _number;
        private string _name;
        private string _subChart;
        private string _baseData;
        private bool _locked;
        private ELineStyle _lineStyle;

        /// <summary>
        /// Mark as draw
        /// </summary>
        public bool Status
        {
            get { return _status; }
            set
            {
                _status = value;
                OnPropertyChanged(() => Status);
            }
        }
        
        /// <summary>
        /// Drawing number
        /// </summary>
        public string Number
        {
            get { return _number; }
            set
            {
                _number = value;
                OnPropertyChanged(() => Number);
            }
        }

        /// <summary>
        /// Drawing name
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged(() => Name);
            }
        }

        /// <summary>
        /// SubChart signal
        /// </summary>
        public string SubChart
        {
            get { return _subChart; }
            set
            {
                _subChart = value;
                OnPropertyChanged(() => SubChart);
            }
        }

        /// <summary>
        /// Signal base data
        /// </summary>
        public string BaseData
        {
            get { return _baseData; }
            set
            {
                _baseData = value;
                OnPropertyChanged(() => BaseData);
            }
        }

        /// <summary>
        /// Locked
        /// </summary>
        public bool Locked
        {
            get { return _locked; }
            set
            {
                _locked = value;
                OnPropertyChanged(() => Locked);
            }
        }

        /// <summary>
        /// New items are drawn in red until a color is set.
        /// </summary>
        private Color _drawingColor = Colors.Red;

        /// <summary>
        /// Drawing color
        /// </summary>
        public Color DrawingColor
        {
            get { return _drawingColor; }
            set
            {
                _drawingColor = value;
                OnPropertyChanged(() => DrawingColor);
            }
        }

        /// <summary>
        /// Drawing line style
        /// </summary>
        public ELineStyle LineStyle
        {
            get { return _lineStyle; }
            set
            {
                _lineStyle = value;
                OnPropertyChanged(() => LineStyle);
            }
        }

        /// <summary>
        /// List of line styles
        /// </summary>
        public ELineStyle[] LineStyles
        { get { return ((ELineStyle[])ELineStyle.GetValues(typeof(ELineStyle))).Cast<ELineStyle>().ToArray(); } }


        /// <summary>
        /// Starts at 1, the first entry of Weights.
        /// </summary>
        private int _weight = 1;
        /// <summary>
        /// Line width
        /// </summary>
        public int Weight
        {
            get { return _weight; }
            set
            {
                _weight = value;
                OnPropertyChanged(() => Weight);
            }
        }

        /// <summary>
        /// The fixed width choices. Weight itself is not limited to this set.
        /// </summary>
        public int[] Weights { get { return new int[] { 1,2,3,4,5,7,11 }; } }

        /// <summary>
        /// Standart constructor
        /// </summary>
        /// <param name="status">Mark as draw</param>
        /// <param name="number">Drawing number</param>
        /// <param name="name">Drawing name</param>
        /// <param name="subChart">SubChart signal</param>
        /// <param name="baseData">Signal base data</param>
        /// <param name="locked">Locked</param>
        public DrawingsItem(bool status, string number, string name, string subChart, string baseData, bool locked)
        {
            this._status = status;
            this._number = number;
            this._name = name;
            this._subChart = subChart;
            this._baseData = baseData;
            this._locked = locked;
        }

        /// <summary>
        /// Update item data
        /// </summary>
        /// <param name="status">Mark as draw</param>
        /// <param name="number">Drawing number</param>
        /// <param name="name">Drawing name</param>
        /// <param name="subChart">SubChart signal</param>
        /// <param name="baseData">Signal base data</param>
        /// <param name="locked">Locked</param>
        public void ApplyData(bool status, string number, string name, string subChart, string baseData, bool locked)
        {
            this.Status = status;
            this.Number = number;
            this.Name = name;
            this.SubChart = subChart;
            this.BaseData = baseData;
            this.Locked = locked;
        }

        public override string ToString()
        {
            return string.Format("Name: {0}, Number: {1}", this.Name, this.Number);
        }
    }
}
