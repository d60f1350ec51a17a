/*
 * Models one strategy node in a tree, holding its settings, calculation mode and position figures,
 * and raising change notifications from most setters, including for the derived display properties
 * that depend on each value. Three order lists are kept in step with snapshots pushed in through
 * the Append methods: GeneratedOrders, ActiveOrders, and a combined Orders list. The head of
 * Orders holds generated and/or active orders, depending on a cached orders-view setting, and its
 * tail holds finalized orders, newest first. When the global view setting changes, the head of
 * Orders is rebuilt and the finalized tail is kept. Dispose detaches the handler that the
 * constructor subscribes to the global settings event.
 */
using BrineLia;
using BrineLia.SimplesWinForms;
using StrategyOrdersMonitor.Interop;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using FTOProxy.Helper;
using System.Windows.Media;
using System.Text;
using FTOProxy.EnumsType;
using System.Windows.Input;
using System.Diagnostics;

namespace FTOProxy.Model.MCData {
    public class MCStrategy : MCBaseData
    {
        #region Fields

        private bool _isReadOnly;
        private int _id;
        
        private String _instrument = "";
        private String _resolution = "";
        private String _dataSource = "";
        private String _exchange = "";
        private String _name = "";
        private String _profile = "";
        private String _inputs = "";
        private FTO_StrategyCalcMode _mode;
        private Double _netProfit;
        private Double _equity;
        private Double _avgPositionPrice;
        private Int32 _marketPosition;
        private Double _openPl;
        private String _currency = "";
        private int _priceScaleCode;

        private bool _isFullData = false;
        private Int64 _startTime;
        private Double? _strategyStartTime = null;
        private Double? _strategyStopTime = null;

        private ExtBindingList<MCOrder> _generatedOrders;
        private ExtBindingList<MCOrder> _activeOrders;
        private ExtBindingList<MCOrder> _orders;

        /// <summary>
        /// Cached copy of the global orders-view setting. The Append methods lay out Orders by this
        /// value, and only CheckOrders updates it, after rebuilding Orders for the new setting, so
        /// the layout and the cached value agree.
        /// </summary>
        private ETypeOrdersView _typeOrdersView;
        /// <summary>
        /// Finalized orders, newest first, in the same order as the tail of Orders. Its count marks
        /// where that tail starts: Orders.Count minus this count.
        /// </summary>
        private List<MCOrder> _finalizedTempOrders = new List<MCOrder>();
        #endregion Fields

        #region Properties

        public MCInstance Instance {
            // Null when the first parent is not an MCInstance, because the as cast yields null.
            get { return FirstParent as MCInstance; }
        }

        public FTOGlobalSettings GlobalSettings {
            get { return FTOGlobalSettings.Instance; }
        }

        public override bool IsSelectable {
            get { return true; }
        }

        public override bool IsReadOnly 
        {
            get { return _isReadOnly; }
            // There is no equality check, so every assignment notifies. The mode colors and
            // description are re-announced because all three read IsReadOnly.
            set 
            {
                _isReadOnly = value;
                OnPropertyChanged(() => IsReadOnly);

                OnPropertyChanged(() => ModeBackColor);
                OnPropertyChanged(() => ModeForeColor);
                OnPropertyChanged(() => ModeDesc);
            }
        }

        public int ID 
        {
            get => _id;
            private set => _id = value;
        }

        public String Instrument 
        {
            get => _instrument;
            set 
            {
                // Like the other plain setters here, this notifies only when the value actually
                // changes.
                if (_instrument != value) 
                {
                    _instrument = value;
                    OnPropertyChanged(() => Instrument);
                }
            }
        }

        public String Resolution 
        {
            get => _resolution;
            set 
            {
                if (_resolution != value) 
                {
                    _resolution = value;
                    OnPropertyChanged(() => Resolution);
                }
            }
        }

        public String DataSource 
        {
            get => _dataSource;
            set 
            {
                if (_dataSource != value) 
                {
                    _dataSource = value;
                    OnPropertyChanged(() => DataSource);
                }
            }
        }

        public String Exchange 
        {
            get => _exchange;
            set 
            {
                if (_exchange != value) 
                {
                    _exchange = value;
                    OnPropertyChanged(() => Exchange);
                }
            }
        }

        public String Name 
        {
            get => _name;
            set 
            {
                if (_name != value) 
                {
                    _name = value;
                    OnPropertyChanged(() => Name);
                    // AggregatedNameAndInputs and ToolTip are computed from Name and Inputs, so
                    // both are re-announced here and in the Inputs setter.
                    OnPropertyChanged(() => AggregatedNameAndInputs);
                    OnPropertyChanged(() => ToolTip);
                }
            }
        }

        public String Profile 
        {
            get => _profile;
            set 
            {
                if (_profile != value) 
                {
                    _profile = value;
                    OnPropertyChanged(() => Profile);
                }
            }
        }

        public String Inputs 
        {
            get => _inputs;
            set 
            {
                if (_inputs != value) 
                {
                    _inputs = value;
                    OnPropertyChanged(() => Inputs);
                    OnPropertyChanged(() => AggregatedNameAndInputs);
                    OnPropertyChanged(() => ToolTip);
                }
            }
        }

        public String AggregatedNameAndInputs 
        {
            get 
            {
                // Pairs the ';'-separated entries of Name and Inputs by position, trims each one
                // and joins the pairs with "; ". For Name "A;B" and Inputs "1;2" the result is "A
                // 1; B 2". If the counts differ nothing is appended and the result is empty. If
                // both strings are empty, each split yields one empty entry, giving " ", which the
                // final Trim turns into empty.
                var sb = new StringBuilder();
                var names = Name.Split(';');
                var inputs = Inputs.Split(';');
                if (names.Length == inputs.Length) {
                    for (int i = 0; i < names.Length; i++) 
                    {
                        if (sb.Length > 0) 
                        {
                            sb.Append("; ");
                        }
                        sb.Append(names[i].Trim());
                        sb.Append(" ");
                        sb.Append(inputs[i].Trim());
                    }
                }
                return sb.ToString().Trim();
            }
        }

        public FTO_StrategyCalcMode Mode 
        {
            get => _mode;
            set 
            {
                if (_mode != value) 
                {
                    _mode = value;
                    OnPropertyChanged(() => Mode);
                    // ModeView, ModeDesc, IsATOn and both brushes are derived from Mode.
                    OnPropertyChanged(() => ModeView);
                    OnPropertyChanged(() => ModeDesc);

                    OnPropertyChanged(() => IsATOn);
                    OnPropertyChanged(() => ModeBackColor);
                    OnPropertyChanged(() => ModeForeColor);
                }
            }
        }

        public String ModeView 
        {
            get => Utils.ToResourceName(Mode);
        }

        public Boolean IsATOn 
        {
            // True for exactly four modes; IsDT below is a subset of two of them.
            get => Mode == FTO_StrategyCalcMode.FT_SCM_AA || Mode == FTO_StrategyCalcMode.FT_SCM_SA || Mode == FTO_StrategyCalcMode.FT_SCM_DTAA || Mode == FTO_StrategyCalcMode.FT_SCM_DTSA;
        }

        public Boolean IsDT 
        {
            get => Mode == FTO_StrategyCalcMode.FT_SCM_DTAA || Mode == FTO_StrategyCalcMode.FT_SCM_DTSA;
        }

        /// <summary>
        /// Transparent when read-only or when IsATOn is false. Otherwise it is blue for the two
        /// IsDT modes and green for the other two. A new brush is built on every read.
        /// </summary>
        public System.Windows.Media.Brush ModeBackColor => new SolidColorBrush(IsReadOnly ? Colors.Transparent : IsATOn ? (IsDT ? Colors.Blue : Colors.Green) : Colors.Transparent);

        /// <summary>
        /// White text only on the colored backgrounds, that is, when the strategy is editable and
        /// IsATOn is true; black otherwise.
        /// </summary>
        public System.Windows.Media.Brush ModeForeColor => new SolidColorBrush((!IsReadOnly) && IsATOn ? Colors.White : Colors.Black);

        public Double NetProfit 
        {
            get => _netProfit;
            set 
            {
                if (_netProfit != value) 
                {
                    _netProfit = value;
                    OnPropertyChanged(() => NetProfit);
                }
            }
        }

        public Double Equity 
        {
            get => _equity;
            set 
            {
                if (_equity != value) 
                {
                    _equity = value;
                    OnPropertyChanged(() => Equity);
                }
            }
        }

        public Double AvgPositionPrice 
        {
            get => _avgPositionPrice;
            set 
            {
                if (_avgPositionPrice != value)
                {
                    _avgPositionPrice = value;
                    OnPropertyChanged(() => AvgPositionPrice);
                    OnPropertyChanged(() => AvgPositionPriceFormat);
                }
            }
        }

        /// <summary>
        /// Depends on both PriceScaleCode and AvgPositionPrice, so both setters re-announce it.
        /// </summary>
        public String AvgPositionPriceFormat => FormatUtil.PriceFormat.ToString(PriceScaleCode, AvgPositionPrice);

        public Int32 MarketPosition 
        {
            get => _marketPosition;
            set 
            {
                if (_marketPosition != value) 
                {
                    _marketPosition = value;
                    OnPropertyChanged(() => MarketPosition);
                }
            }
        }

        public String PositionDirection 
        {
            get 
            {
                // The sign of MarketPosition picks the resource text: positive gives long,
                // negative gives short and zero gives flat.
                if (MarketPosition > 0) 
                {
                    return FTOProxy.Properties.Resources.Long;
                } else if (MarketPosition < 0) 
                {
                    return FTOProxy.Properties.Resources.Short;
                } else 
                {
                    return FTOProxy.Properties.Resources.Flat;
                }
            }
        }

        /// <summary>
        /// Math.Abs throws OverflowException for Int32.MinValue.
        /// </summary>
        public int PositionSize => Math.Abs(MarketPosition);

        public Double OpenPl 
        {
            get => _openPl;
            set 
            {
                if (_openPl != value) 
                {
                    _openPl = value;
                    OnPropertyChanged(() => OpenPl);
                }
            }
        }

        public String Currency 
        {
            get => _currency;
            set 
            {
                if (_currency != value) 
                {
                    _currency = value;
                    OnPropertyChanged(() => Currency);
                    // CurrencyCode is derived from Currency through the helper, so it is
                    // re-announced here.
                    OnPropertyChanged(() => CurrencyCode);
                }
            }
        }

        public String CurrencyCode => NorvoTor.EtagTSCURRENCYHelper.ToCodeByName(Currency);

        public int PriceScaleCode 
        {
            get => _priceScaleCode;
            set 
            {
                if (_priceScaleCode != value) 
                {
                    _priceScaleCode = value;
                    OnPropertyChanged(() => PriceScaleCode);
                    OnPropertyChanged(() => AvgPositionPriceFormat);
                }
            }
        }

        /// <summary>
        /// Puts each name/input pair on its own line, so "A 1; B 2" becomes "A 1\r\nB 2"; the
        /// trailing line-break trim drops any break left at the end.
        /// </summary>
        public override string ToolTip => AggregatedNameAndInputs.Replace("; ", "\r\n").TrimEnd('\r', '\n');
        #endregion Properties

        /// <summary>
        /// Depends on both Mode and IsReadOnly, and both setters re-announce it.
        /// </summary>
        public string ModeDesc => Utils.ToResourceDescription(Mode, IsReadOnly);

        public bool IsFullData 
        {
            get => _isFullData;
            set 
            {
                // Notifies on every assignment, even when the value is unchanged.
                _isFullData = value;
                OnPropertyChanged(() => IsFullData);
            }
        }

        public long StartTime 
        {
            get => _startTime;
            // Raises no change notification, unlike the other setters.
            set 
            {
                if(_startTime != value) {
                    _startTime = value;
                }
            }
        }

        public double? StrategyStartTime 
        {
            get => _strategyStartTime;
            set 
            {
                _strategyStartTime = value;
                OnPropertyChanged(() => StrategyStartTime);
                OnPropertyChanged(() => StrategyStartTimeStr);
            }
        }

        public String StrategyStartTimeStr 
        {
            get 
            {
                // A null or NaN time yields a fixed run of spaces instead of a date.
                if(StrategyStartTime == null || double.IsNaN(StrategyStartTime.Value))
                    return "              ";
                
                // The value is an OLE Automation date: a double counting days, whose fraction is
                // the time of day. DateTime.FromOADate throws ArgumentException for values outside
                // its range, and the text uses current-culture short date and long time formats.
                var dt = DateTime.FromOADate(StrategyStartTime.Value);
                return String.Format("{0} {1}", dt.ToShortDateString(), dt.ToLongTimeString());
            }
        }

        public double? StrategyStopTime 
        {
            get => _strategyStopTime;
            set 
            { 
                _strategyStopTime = value;
                OnPropertyChanged(() => StrategyStopTime);
                OnPropertyChanged(() => StrategyStopTimeStr);
            }
        }

        public String StrategyStopTimeStr 
        {
            get 
            {
                if(StrategyStopTime == null || double.IsNaN(StrategyStopTime.Value))
                    return "              ";

                // Uses the same conversion and blank placeholder as StrategyStartTimeStr.
                var dt = DateTime.FromOADate(StrategyStopTime.Value);
                return String.Format("{0} {1}", dt.ToShortDateString(), dt.ToLongTimeString());
            }
        }

        public ExtBindingList<MCOrder> GeneratedOrders { 
            get => _generatedOrders;
            // The list setters are private and are set only in the constructor, so callers can
            // change the lists' contents but cannot replace them.
            private set 
            {
                _generatedOrders = value;
                OnPropertyChanged(() => GeneratedOrders);
            }
        }

        public ExtBindingList<MCOrder> ActiveOrders { 
            get => _activeOrders;
            private set 
            {
                _activeOrders = value;
                OnPropertyChanged(() => ActiveOrders);
            }
        }
                
        public ExtBindingList<MCOrder> Orders 
        {
            get => _orders;
            private set 
            {
                _orders = value;
                OnPropertyChanged(() => Orders);
            }
        }

        /// <summary>
        /// Exposes the private list directly, newest first.
        /// </summary>
        public IEnumerable<MCOrder> FinalizedOrders => _finalizedTempOrders;

        /// <summary>
        /// Wraps this strategy in a one-element array for callers that need a collection.
        /// </summary>
        public MCStrategy[] Data => new MCStrategy[] { this };
        
        #region Constructors
        public MCStrategy(int id)
        {
            GeneratedOrders = new ExtBindingList<MCOrder>();
            ActiveOrders = new ExtBindingList<MCOrder>(); 
            Orders = new ExtBindingList<MCOrder>();

            // The settings singleton keeps a reference to this strategy through the handler until
            // Dispose removes it.
            GlobalSettings.PropertyChanged += GlobalSettings_PropertyChanged;
            // The snapshot of the view setting matches the still-empty Orders, whatever the view
            // is.
            _typeOrdersView = GlobalSettings.TypeOrdersView;

            _id = id;
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// Brings GeneratedOrders in line with the snapshot. An incoming order that matches an
        /// existing MCOrder through Equals reuses that object. Otherwise a new MCOrder is inserted
        /// at the incoming position i and, when the cached view shows generated orders, also into
        /// the head of Orders. A null or empty snapshot removes every generated order.
        /// </summary>
        public void AppendGeneratedOrders(IEnumerable<JS_Order> items) {
            var list = new List<MCOrder>();
            if(items != null && items.Any()) {
                var countItems = items.Count();
                for(int i = 0; i < countItems; i++) {
                    var item = items.ElementAt(i);
                    // SingleOrDefault throws InvalidOperationException if two existing orders both
                    // match the item.
                    var result = GeneratedOrders.SingleOrDefault(o => o.Equals(item));
                    if (result != null) {
                        list.Add(result);
                    } else {
                        result = new MCOrder(item, this);
                        // In that view the generated orders fill the head of Orders, so index i is
                        // the same position in both lists.
                        GeneratedOrders.Insert(i, result);
                        if(_typeOrdersView == ETypeOrdersView.GeneratedActivedFilled) {
                            Orders.Insert(i, result);
                        }
                        list.Add(result);
                    }
                }
            }
            // The prune pass drops every order absent from this snapshot. The i-- re-reads the
            // index just vacated by Remove, so the next item is not skipped.
            for (int i = 0; i < GeneratedOrders.Count; i++) {
                MCOrder item = GeneratedOrders[i];
                if(!list.Contains(item)) {
                    if (_typeOrdersView == ETypeOrdersView.GeneratedActivedFilled) {
                        Orders.Remove(item);
                    }
                    GeneratedOrders.Remove(item);
                    i--;
                }
            }
        }

        /// <summary>
        /// Uses the same reuse-or-insert and prune passes as AppendGeneratedOrders, applied to
        /// active orders.
        /// </summary>
        public void AppendActiveOrders(IEnumerable<JS_Order> items) {
            var list = new List<MCOrder>();
            // This is the offset of the active block in Orders: after the generated orders in the
            // generated view, otherwise at the head. For example, with 2 generated orders,
            // incoming active order i=0 goes to Orders index 2.
            var indexSincronize = (_typeOrdersView == ETypeOrdersView.GeneratedActivedFilled ? GeneratedOrders.Count : 0);
            if (items != null && items.Any()) {
                var countItems = items.Count();
                for(int i = 0; i < countItems; i++) {
                    var item = items.ElementAt(i);
                    var result = ActiveOrders.SingleOrDefault(o => o.Equals(item));
                    if (result != null) {
                        list.Add(result);
                    } else {
                        result = new MCOrder(item, this);
                        ActiveOrders.Insert(i, result);
                        // Active orders are added to Orders in the views that show them, after
                        // the generated orders when those lead Orders.
                        if (_typeOrdersView == ETypeOrdersView.DynamicFilled || _typeOrdersView == ETypeOrdersView.GeneratedActivedFilled) {
                            Orders.Insert(i + indexSincronize, result);
                        }
                        list.Add(result);
                    }
                }
            }
            // Removals are mirrored into Orders only in the two views that hold active orders.
            for (int i = 0; i < ActiveOrders.Count; i++) {
                MCOrder item = ActiveOrders[i];
                if (!list.Contains(item)) {
                    if (_typeOrdersView == ETypeOrdersView.DynamicFilled || _typeOrdersView == ETypeOrdersView.GeneratedActivedFilled) {
                        Orders.Remove(item);
                    }
                    ActiveOrders.Remove(item);
                    i--;
                }
            }
        }

        /// <summary>
        /// Finalized orders are added with no duplicate check and are never pruned here. Null or
        /// empty input changes nothing.
        /// </summary>
        public void AppendFinalizedOrders(IEnumerable<JS_Order> items) {
            if(items != null && items.Any()) {
                // This is the start of the finalized tail. Each item goes in at this same index
                // and at index 0 of the temp list, so later items land before earlier ones and
                // both lists stay newest first. For example, with 3 head orders and 2 finalized,
                // the index is 3; adding A then B gives B, A, then the two older ones from index
                // 3.
                var indexSincronize = Orders.Count - _finalizedTempOrders.Count;
                foreach(var item in items) {
                    var result = new MCOrder(item, this);
                    _finalizedTempOrders.Insert(0, result);
                    Orders.Insert(indexSincronize, result);
                }
            }
        }

        /// <summary>
        /// Empties all four lists; the cached view setting and the event subscription are left as
        /// they are.
        /// </summary>
        public void Reset() 
        {
            GeneratedOrders.Clear();
            ActiveOrders.Clear();
            _finalizedTempOrders.Clear();
            Orders.Clear();
        }

        /// <summary>
        /// Rebuilds the head of Orders only when the global view setting differs from the cached
        /// one.
        /// </summary>
        private void CheckOrders() {
            if (_typeOrdersView != GlobalSettings.TypeOrdersView) {
                try {
                    // Strips everything before the finalized tail and keeps the tail.
                    while (Orders.Count > _finalizedTempOrders.Count)
                        Orders.RemoveAt(0);
                    
                    // Any view other than these two leaves only the finalized orders in Orders.
                    var items = new MCOrder[0];
                    if(GlobalSettings.TypeOrdersView == ETypeOrdersView.DynamicFilled) {
                        items = ActiveOrders.ToArray();
                    } else if(GlobalSettings.TypeOrdersView == ETypeOrdersView.GeneratedActivedFilled) {
                        // Union puts the generated orders first, then the active ones not already
                        // present by equality.
                        items = GeneratedOrders.Union(ActiveOrders).ToArray();
                    }
                    // Inserting at 0 in reverse order keeps the items in their original order.
                    for(int i = items.Length - 1; i >= 0; i--) {
                        Orders.Insert(0, items[i]);
                    }
                    // The cached setting is updated only after the rebuild succeeds.
                    _typeOrdersView = GlobalSettings.TypeOrdersView;
                } catch(Exception ex) {
                    Trace.TraceError(ex.Message);
                    Reset();
                }
            }
        }

        public uint CountFinalizedOrders => (uint)_finalizedTempOrders.Count;
        #endregion Methods

        #region ICloneable Members
        /// <summary>
        /// Builds a copy outside the tree: a new strategy with the same ID, with its values
        /// assigned through the setters so they notify on the new object. Each order list is then
        /// copied with MCOrder.Copy bound to the new strategy. The copy subscribes to the settings
        /// event in its constructor, so it needs its own Dispose.
        /// </summary>
        public override MCBaseData CopyWithoutTree() {
            var newObj = new MCStrategy(ID) {
                CanDelete = this.CanDelete,

                IsReadOnly = this.IsReadOnly,
                IsSelected = this.IsSelected,
                OverDelete = this.OverDelete,

                AvgPositionPrice = this.AvgPositionPrice,
                Currency = this.Currency,
                DataSource = this.DataSource,
                Equity = this.Equity,
                Exchange = this.Exchange,
                Inputs = this.Inputs,
                Instrument = this.Instrument,
                IsFullData = this.IsFullData,
                MarketPosition = this.MarketPosition,
                Mode = this.Mode,
                Name = this.Name,
                NetProfit = this.NetProfit,
                OpenPl = this.OpenPl,
                PriceScaleCode = this.PriceScaleCode,
                Profile = this.Profile,
                Resolution = this.Resolution,
                StartTime = this.StartTime,
                StrategyStartTime = this.StrategyStartTime,
                StrategyStopTime = this.StrategyStopTime
            };
            ActiveOrders.ToArray().ForEach(o => newObj.ActiveOrders.Add(o.Copy(newObj)));
            GeneratedOrders.ToArray().ForEach(o => newObj.GeneratedOrders.Add(o.Copy(newObj)));

            // The finalized copies keep the source's newest-first order.
            FinalizedOrders.ToArray().ForEach(o => newObj._finalizedTempOrders.Add(o.Copy(newObj)));
            return newObj;
        }
        
        #endregion ICloneable Members

        private void GlobalSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to changes of TypeOrdersView and ignores other settings.
            if (e.PropertyName.Equals(Notify.GetPropertyName(() => GlobalSettings.TypeOrdersView)))
            {
                CheckOrders();
            }
        }

        public ICommand DeleteCommand 
        {
            // A new command object is built on every read; running it only sets CanDelete to true.
            get {
                return new BaseCommand(() => {
                    CanDelete = true;
                }, null);
            }
        }

        public override void Dispose() {
            // Detaches from the settings singleton before clearing the lists.
            GlobalSettings.PropertyChanged -= GlobalSettings_PropertyChanged;
            Reset();
        }
    }
}
