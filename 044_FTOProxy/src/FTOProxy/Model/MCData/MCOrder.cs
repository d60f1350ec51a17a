/*
 * View-model wrapper around one JS_Order and its MCStrategy that turns raw order fields into
 * display strings for binding. Times are OLE Automation dates, and GlobalSettings.IsLocalTimeZone
 * picks the local or raw field; prices are formatted with the strategy's PriceScaleCode. The
 * constructor subscribes to PropertyChanged on both the strategy and the global settings so that
 * time and price strings are re-announced when those change, and Dispose removes both handlers.
 * Equality and hashing rest entirely on the wrapped order.
 */
using System;
using StrategyOrdersMonitor.Interop;
using BrineLia;
using FTOProxy.Helper;
using FormatUtil;
using System.ComponentModel;

namespace FTOProxy.Model.MCData
{
    public class MCOrder: BaseViewModel, IEquatable<MCOrder>
    {
        #region Main properties

        /// <summary>
        /// The wrapped order; it is non-null after construction and only assigned there, so every
        /// getter reads it directly.
        /// </summary>
        private JS_Order _js_order;

        public JS_Order OrderOriginalSource
        {
            get
            {
                return _js_order;
            }
        }

        /// <summary>
        /// Supplies PriceScaleCode for price formatting; its change events refresh the price
        /// strings.
        /// </summary>
        private MCStrategy _strategyInfo;

        public MCStrategy StrategyInfo
        {
            get
            {
                return _strategyInfo;
            }
        }

        #endregion

        #region SpecialGetters

        /// <summary>
        /// Shared settings singleton; its IsLocalTimeZone decides which time fields the getters
        /// read.
        /// </summary>
        public FTOGlobalSettings GlobalSettings
        {
            get
            {
                return FTOGlobalSettings.Instance;
            }
        }

        #endregion

        #region Getters of values for binding
        
        /// <summary>
        /// A null or NaN time gives an empty string. Otherwise the OA date is shown as short date,
        /// long time and a separate "fff" millisecond part, since the long time string drops
        /// milliseconds; a fractional day of .5 reads as 12:00:00 in the current culture followed
        /// by .000.
        /// </summary>
        public String GeneratedTime
        {
            get
            {
                double? _time = GlobalSettings.IsLocalTimeZone ? _js_order.GeneratedTimeLocal: _js_order.GeneratedTime;

                if (_time == null || double.IsNaN(_time.Value))
                {
                    return "";
                }

                var date = DateTime.FromOADate(_time.Value);
                
                return String.Format("{0} {1}.{2}",
                date.ToShortDateString(), date.ToLongTimeString(), date.ToString("fff"));
            }
        }

        /// <summary>
        /// Same source and null/NaN rule as GeneratedTime, but returns the DateTime itself instead
        /// of text.
        /// </summary>
        public DateTime? GeneratedDateTime
        {
            get
            {
                double? _time = GlobalSettings.IsLocalTimeZone ? _js_order.GeneratedTimeLocal : _js_order.GeneratedTime;

                if (_time == null || double.IsNaN(_time.Value))
                {
                    return null;
                }

                return DateTime.FromOADate(_time.Value);
            }
        }

        public String Instruction
        {
            get
            {
                return _js_order.Instruction;
            }
        }

        public String Name
        {
            get
            {
                return _js_order.Name;
            }
        }

        public String State
        {
            get
            {
                return _js_order.State.ToResourceName();
            }
        }

        public FTO_OrderStatus StateType
        {
            get
            {
                return _js_order.State;
            }
        }

        public String Action
        {
            get
            {
                return _js_order.Action.ToResourceName();
            }
        }

        public String Type
        {
            get
            {
                return _js_order.Type.ToResourceName();
            }
        }

        /// <summary>
        /// Translates order type and action together as one resource name, unlike Action and Type,
        /// which translate each alone.
        /// </summary>
        public String ActionType
        {
            get
            {
                return Utils.ToResourceName(_js_order.Type, _js_order.Action);
            }
        }

        public String Category
        {
            get
            {
                return _js_order.Category.ToResourceName();
            }
        }

        /// <summary>
        /// Empty when the quantity is null; otherwise the number's default ToString.
        /// </summary>
        public String Quantity
        {
            get
            {
                if (_js_order.Quantity == null)
                {
                    return "";
                }
                return _js_order.Quantity.Value.ToString();
            }
        }

        public String FromEntry
        {
            get
            {
                return _js_order.FromEntry;
            }
        }

        /// <summary>
        /// Null and NaN both mean no stop price and give an empty string; any other value is
        /// formatted by the strategy's price scale.
        /// </summary>
        public String StopPrice
        {
            get
            {
                if (_js_order.StopPrice == null || Double.IsNaN(_js_order.StopPrice.Value))
                {
                    return "";
                }

                return FormatUtil.PriceFormat.ToString(_strategyInfo.PriceScaleCode, _js_order.StopPrice.Value);
            }
        }

        public String LimitPrice
        {
            get
            {
                if (_js_order.LimitPrice == null || Double.IsNaN(_js_order.LimitPrice.Value))
                {
                    return "";
                }

                return FormatUtil.PriceFormat.ToString(_strategyInfo.PriceScaleCode, _js_order.LimitPrice.Value);
            }
        }

        public String IogMode
        {
            get
            {
                return _js_order.IogMode.ToResourceName();
            }
        }

        /// <summary>
        /// Only filled, cancelled or rejected orders show a finalized time; any other state returns
        /// empty even if the time fields hold a value.
        /// </summary>
        public String FinalizedTime
        {
            get
            {
                switch (_js_order.State)
                {
                    case FTO_OrderStatus.FTOS_Filled:
                    case FTO_OrderStatus.FTOS_Cancelled:
                    case FTO_OrderStatus.FTOS_Rejected:
                        double? _time = GlobalSettings.IsLocalTimeZone ? _js_order.FinalizedTimeLocal : _js_order.FinalizedTime;

                        if (_time == null || double.IsNaN(_time.Value))
                        {
                            return "";
                        }

                        var date = DateTime.FromOADate(_time.Value);

                        return String.Format("{0} {1}.{2}",
                        date.ToShortDateString(), date.ToLongTimeString(), date.ToString("fff"));                        

                    default:
                        return "";
                }
            }
        }

        public DateTime? FinalizedDateTime
        {
            get
            {
                switch (_js_order.State)
                {
                    case FTO_OrderStatus.FTOS_Filled:
                    case FTO_OrderStatus.FTOS_Cancelled:
                    case FTO_OrderStatus.FTOS_Rejected:
                        double? _time = GlobalSettings.IsLocalTimeZone ? _js_order.FinalizedTimeLocal: _js_order.FinalizedTime;

                        if (_time == null || double.IsNaN(_time.Value))
                        {
                            return null;
                        }

                        return DateTime.FromOADate(_time.Value);

                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Orders in any other state show empty even if FilledQuantity holds a number.
        /// </summary>
        public String FilledQuantity
        {
            get
            {
                if (_js_order.State != FTO_OrderStatus.FTOS_Filled)
                {
                    return "";
                }

                return _js_order.FilledQuantity.ToString();
            }
        }

        /// <summary>
        /// Needs both a real fill price and the filled state; a null or NaN price, or any other
        /// state, gives an empty string.
        /// </summary>
        public String FillPrice
        {
            get
            {
                if (_js_order.FillPrice == null || Double.IsNaN(_js_order.FillPrice.Value))
                {
                    return "";
                }

                if (_js_order.State != FTO_OrderStatus.FTOS_Filled)
                {
                    return "";
                }

                return FormatUtil.PriceFormat.ToString(_strategyInfo.PriceScaleCode, _js_order.FillPrice.Value);
            }
        }

        #endregion

        /// <summary>
        /// Hooks both change sources, so each instance should be disposed to drop those handlers;
        /// until then the strategy and the settings singleton hold references to it through their
        /// events.
        /// </summary>
        public MCOrder(JS_Order js_order, MCStrategy strategyInfo)
        {
            if (js_order == null)
            {
                throw new Exception("Order can not be null");
            }

            this._strategyInfo = strategyInfo;
            this._strategyInfo.PropertyChanged += _strategyInfo_PropertyChanged;
            
            _js_order = js_order;
            
            GlobalSettings.PropertyChanged += GlobalSettings_PropertyChanged;
        }

        /// <summary>
        /// Two wrappers are equal when their orders are equal, whatever strategy each holds.
        /// </summary>
        public bool Equals(MCOrder other)
        {
            if (other == null)
            {
                return false;
            }

            return this._js_order.Equals(other._js_order);
        }

        /// <summary>
        /// A non-MCOrder argument goes to the wrapped order's Equals, so whether an MCOrder matches
        /// a bare JS_Order depends on JS_Order's own equality.
        /// </summary>
        public override Boolean Equals(Object obj)
        {
            MCOrder other = obj as MCOrder;
            if (other != null)
            {
                return Equals(other);
            }

            return _js_order.Equals(obj);
        }

        /// <summary>
        /// Hashes only the wrapped order, consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return _js_order.GetHashCode();
        }

        /// <summary>
        /// Copies the order and binds the copy to the given strategy, producing a new subscribed
        /// instance that needs its own Dispose.
        /// </summary>
        public MCOrder Copy(MCStrategy strategyInfo)
        {
            return new MCOrder(_js_order.Copy(), strategyInfo);
        }

        /// <summary>
        /// Only an IsLocalTimeZone change raises notices, for the two formatted time strings.
        /// </summary>
        void GlobalSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            FTOGlobalSettings settings = sender as FTOGlobalSettings;

            if (settings != null)
            {
                if (e.PropertyName.Equals(Notify.GetPropertyName(() => settings.IsLocalTimeZone)))
                {
                    OnPropertyChanged(() => GeneratedTime);
                    OnPropertyChanged(() => FinalizedTime);
                }
            }
        }

        /// <summary>
        /// A PriceScaleCode change re-announces the three formatted prices; other strategy
        /// properties are ignored.
        /// </summary>
        void _strategyInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            MCStrategy strategy = sender as MCStrategy;
            if (strategy != null)
            {
                if (e.PropertyName.Equals(Notify.GetPropertyName(() => strategy.PriceScaleCode)))
                {
                    OnPropertyChanged(() => LimitPrice);
                    OnPropertyChanged(() => FillPrice);
                    OnPropertyChanged(() => StopPrice);
                }
            }
        }

        public override void Dispose()
        {
            this._strategyInfo.PropertyChanged -= _strategyInfo_PropertyChanged;
            this.GlobalSettings.PropertyChanged -= GlobalSettings_PropertyChanged;
        }
    }
}
