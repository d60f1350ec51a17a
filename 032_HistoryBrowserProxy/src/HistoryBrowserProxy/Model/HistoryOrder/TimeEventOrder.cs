/*
 * Presents one history-order log record as a timeline entry: it wraps a RecordData whose Data may
 * implement IViewHistoryOrder, and from it derives the display name, tooltip, background brush,
 * visibility and event time. Name and ToolTip share one lazy fill step. That step asks the record
 * for base text and then, for the codes T1, TB and t4, adds details taken from a related earlier
 * record found through FindRevertRelation. Background falls back from the record's own brush to
 * one inferred from the items in FlatFirstParent, and finally to white. Visibility rests on the
 * static AllPrintCodes list, except for code A9, which depends on finding a later AT relation.
 */
using HistoryBrowserProxy.Interface;
using HistoryBrowserProxy.Model.Logs;
using BrineLia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Media;
using eltavio;

namespace HistoryBrowserProxy.Model.HistoryOrder
{

    /// <summary>
    /// No member of this class carries a DataMember attribute, so under the data contract
    /// serializer _title and _toolTip are not part of the contract and are rebuilt on demand after
    /// deserialization.
    /// </summary>
    [DataContractAttribute]
    public class TimeEventOrder : TimeEventBase
    {
        /// <summary>
        /// Название корневой записи
        /// </summary>
        private string _title;
        /// <summary>
        /// Подсказка корневой записи
        /// </summary>
        private string _toolTip;

        /// <summary>
        /// Null whenever Data does not implement IViewHistoryOrder; GetTitle, GetToolTip and
        /// GetBackground each branch on this and use a fallback in that case.
        /// </summary>
        private IViewHistoryOrder RecordKnow
        {
            get
            {
                return RData.Data as IViewHistoryOrder;
            }
        }

        /// <summary>
        /// Reading either Name or ToolTip fills both caches at once, so the first read of either
        /// does the work for both.
        /// </summary>
        public override string Name
        {
            get
            {
                FillNameAndToolTip();
                return _title;
            }
        }

        public override string ToolTip
        {
            get
            {
                FillNameAndToolTip();
                return _toolTip;
            }
        }

        /// <summary>
        /// Holds no state of its own and always returns the wrapped record's RecTime.
        /// </summary>
        public override DateTime TimeEvent
        {
            get
            {
                return RData.RecTime;
            }
        }

        /// <summary>
        /// Not cached: each read calls GetBackground again, so the brush follows the current
        /// contents of FlatFirstParent.
        /// </summary>
        public override Brush Background
        {
            get
            {
                return GetBackground();
            }
        }

        /// <summary>
        /// Recomputed on every read, because the A9 case depends on relations that are searched
        /// each time.
        /// </summary>
        public override bool IsView
        {
            get
            {
                return GetIsView();
            }
        }

        public override string DebugInfo
        {
            get
            {
                // For example, a record with code TB and ATPOrderStatus data gives "ATPOrderStatus
                // (TB)".
                return string.Format("{0} ({1})", RData.Data.GetType().Name, RData.Code);
            }
        }

        /// <summary>
        /// Built once, when the type is first used, by passing null to the combinator; all
        /// instances share it, and GetIsView tests codes against it.
        /// </summary>
        public static string[] AllPrintCodes = LogsViewCombinator.GetCodesByGroupContentFromHistoryOrder(null);

        /// <summary>
        /// Создание корневой записи
        /// </summary>
        /// <param name="record"></param>
        public TimeEventOrder(RecordData record, string instanceName)
            : base(instanceName, null, record)
        {
            // Both checks matter because the members above and below call RData.Data.GetType() and
            // cast RData.Data without their own null checks.
            if (record == null || record.Data == null)
            {
                throw new Exception("Record and Data can not be null");
            }
        }

        private bool GetIsView()
        {
            // Membership is the default answer; LINQ Contains on strings compares ordinally and is
            // case-sensitive, so "t4" and "T4" are different codes.
            bool temp = AllPrintCodes.Contains(RData.Code);
            switch (RData.Code)
            {
                // For A9 the list result is discarded: the entry is visible only when
                // FindNextRelation from this entry finds an AT record, whether or not A9 is in
                // AllPrintCodes.
                case "A9":
                    temp = FindNextRelation(this, null, "AT") != null;
                    break;
            }
            return temp;
        }

        private Brush GetBackground()
        {
            // This white stays the result when Data does not implement IViewHistoryOrder.
            Brush result = Brushes.White;

            if (RecordKnow != null)
            {
                result = RecordKnow.GetBackground();
                // A null brush means the record leaves the colour open, so the code below tries to
                // infer it from other items before falling back to white.
                if (result == null)
                {
                    bool isResultFindOut = true;
                    // Exact type comparison: a subclass of ATAcceptedOrdersColl, or of any type in
                    // the list below, does not take its branch.
                    if (RData.Data.GetType().Equals(typeof(ATAcceptedOrdersColl)))
                    {
                        // Gathers every FlatFirstParent item whose Data implements IATMCOrder;
                        // only the first one found decides the colour, through its order's
                        // orderType.
                        List<IATMCOrder> dataOrders = FlatFirstParent.Cast<RecordViewBase>().Where(item => item.RData.Data is IATMCOrder).Select(item => item.RData.Data as IATMCOrder).ToList();
                        if (dataOrders.Any())
                        {
                            // The Any check above guarantees an element here, so FirstOrDefault
                            // does not return null at this point.
                            var dataOrderFilled = dataOrders.FirstOrDefault().order;
                            isResultFindOut = false;
                            result = TaLogViewUtility.Background(dataOrderFilled.orderType);
                        }
                    }
                    else if (RData.Data.GetType().Equals(typeof(OnTBMenuEvent)) ||
                        RData.Data.GetType().Equals(typeof(OnTBButtonEvent)) ||
                        RData.Data.GetType().Equals(typeof(CTBObjectCmd)) ||
                        RData.Data.GetType().Equals(typeof(OnDOMMenuEvent)) ||
                        RData.Data.GetType().Equals(typeof(OnTFCMenuEvent)) ||
                        RData.Data.GetType().Equals(typeof(OnTFCButtonEvent)) ||
                        RData.Data.GetType().Equals(typeof(OnDOMButtonEvent)) ||
                        RData.Data.GetType().Equals(typeof(OnMTGraphAction)) ||
                        RData.Data.GetType().Equals(typeof(CPlaceATMOrderCmd)) ||
                        RData.Data.GetType().Equals(typeof(CPlaceOrderCmd)) ||
                        RData.Data.GetType().Equals(typeof(CPlaceATMStrategyCmd)) ||
                        RData.Data.GetType().Equals(typeof(OnTACommandMenuEvent)) ||
                        RData.Data.GetType().Equals(typeof(CChartManagerCmd)))
                    {
                        // Items are scanned in FlatFirstParent order, and the first one for which
                        // IsBuy gives a value decides the colour. For example, if IsBuy gives
                        // null, then true, then false, the second item wins and the buy colour is
                        // used.
                        var dataOrders = FlatFirstParent.Cast<RecordViewBase>().ToList();
                        foreach (var dataOrder in dataOrders)
                        {
                            bool? isBuy = TaLogViewUtility.IsBuy(dataOrder.RData.Data);
                            if (isBuy.HasValue)
                            {
                                isResultFindOut = false;
                                result = TaLogViewUtility.BackgroundOrderType(isBuy.Value);
                                break;
                            }
                        }
                    }

                    // Reached when neither branch found a colour, and also when the data type
                    // matches neither branch, so a null brush from the record never escapes.
                    if (isResultFindOut)
                    {
                        result = Brushes.White;
                    }
                }
            }
            return result;
        }

        private void FillNameAndToolTip()
        {
            // Work is skipped only when both fields are non-blank. If the record yields a blank
            // title or tooltip, both are rebuilt, together with AdditionalInfo, on every read.
            if (string.IsNullOrWhiteSpace(_title) || string.IsNullOrWhiteSpace(_toolTip))
            {
                string title = GetTitle();
                string toolTip = GetToolTip();

                // The base text must come first, because AdditionalInfo appends to it or builds on
                // it rather than replacing it.
                AdditionalInfo(ref title, ref toolTip);

                _title = title;
                _toolTip = toolTip;
            }
        }

        private string GetTitle()
        {
            string title = "";
            if (RecordKnow != null)
            {
                title = RecordKnow.GetHistoryOrderTitle();
            }
            else
            {
                // Fallback text names the code and the data type, so records without
                // IViewHistoryOrder support still show something identifiable.
                title = string.Format("Record Not Title Supported: {0} - {1}", RData.Code, RData.Data.GetType().Name);
            }
            return title;
        }

        private string GetToolTip()
        {
            string toolTip = "";
            if (RecordKnow != null)
            {
                toolTip = RecordKnow.GetHistoryOrderToolTip();
            }
            else
            {
                // Same fallback as the title, with a line break between the label and the code and
                // type.
                toolTip = string.Format("Record Not ToolTip Supported:\r\n{0} - {1}", RData.Code, RData.Data.GetType().Name);
            }
            return toolTip;
        }

        /// <summary>
        /// Codes are compared case-sensitively: T1 and TB are uppercase, t4 is lowercase. Any other
        /// code leaves title and toolTip exactly as they arrive. One StringBuilder serves every
        /// branch, which is why each branch clears it before use.
        /// </summary>
        private void AdditionalInfo(ref string title, ref string toolTip)
        {
            StringBuilder buffer = new StringBuilder();
            switch (RData.Code)
            {
                // 1 Событие отправки ордера из платформы. 
                case "T1":
                    {
                        // Searches backwards for a related T0 record; if none is found, the
                        // tooltip keeps its base text.
                        var t0 = FindRevertRelation(this, null, "T0");
                        if (t0 != null)
                        {
                            var t0Record = t0.RData.Data as OrderStatusEvent;
                            // Appends one line naming where the status came from, choosing between
                            // the exchange and plugin resource strings by isStatusFromBroker.
                            toolTip = string.Format("{0}\r\n{1}", toolTip, string.Format(Properties.HistoryOrderResources.ReceivedFrom, t0Record.isStatusFromBroker ? Properties.HistoryOrderResources._exchange : Properties.HistoryOrderResources._plugin));
                        }
                    }
                    break;
                // 2 Событие получения статуса ордера на с сервера (исполнение или отказ)
                case "TB":
                    {
                        var t1 = FindRevertRelation(this, null, "T1");
                        if (t1 != null)
                        {
                            var t1Record = t1.RData.Data as ATPOrderStatus;

                            // Only filled orders get a fill line in the title. For example, a base
                            // title "Buy" with 2 of 5 filled gives "Buy", a line break, then
                            // "2/5@" and the average price formatted by
                            // GetStringViewFormatValue(2).
                            if (t1Record.filled > 0)
                            {
                                title = string.Format("{0}\r\n{1}/{2}@{3}", title, t1Record.filled, t1Record.order.qty, t1Record.avgPrice.GetStringViewFormatValue(2));
                            }

                            buffer.Clear();
                            // The tooltip is rebuilt from scratch: the base tooltip first, then
                            // the broker id, category, prices and contract counts, one per line.
                            buffer.AppendLine(toolTip);
                            buffer.AppendLine(string.Format("{0}\r\n{1} {2}", string.Format(Properties.HistoryOrderResources.BrokerId, t1Record.brokerOrderID), Properties.HistoryOrderResources.Category, TaLogViewUtility.GetView(t1Record.order.category)));
                            // Only stop, limit and stop-limit categories add price lines; any
                            // other category adds nothing between the category line and the
                            // contract total.
                            switch (t1Record.order.category)
                            {
                                case CSGeneratorEnums.MTPA_OrdrCtgry.eMTPA_OC_Stop:
                                    buffer.AppendLine(string.Format("{0} {1}", Properties.HistoryOrderResources.StopPrice, t1Record.order.stopPrice.GetStringViewFormatValue(2)));
                                    break;
                                case CSGeneratorEnums.MTPA_OrdrCtgry.eMTPA_OC_Limit:
                                    buffer.AppendLine(string.Format("{0} {1}", Properties.HistoryOrderResources.LimitPrice, t1Record.order.limitPrice.GetStringViewFormatValue(2)));
                                    break;
                                case CSGeneratorEnums.MTPA_OrdrCtgry.eMTPA_OC_StopLimit:

                                    buffer.AppendLine(string.Format("{0} {1}\r\n{2} {3}",
                                        Properties.HistoryOrderResources.StopPrice, t1Record.order.stopPrice.GetStringViewFormatValue(2),
                                        Properties.HistoryOrderResources.LimitPrice, t1Record.order.limitPrice.GetStringViewFormatValue(2)));
                                    break;
                            }

                            buffer.AppendLine(string.Format("{0} {1}", Properties.HistoryOrderResources.TotalСontracts, t1Record.order.qty));
                            if (t1Record.filled > 0)
                            {
                                // Filled count and average price are added only when something was
                                // filled, matching the condition used for the title.
                                buffer.AppendLine(string.Format("{0} {1}\r\n{2} {3}", Properties.HistoryOrderResources.FilledContracts, t1Record.filled, Properties.HistoryOrderResources.AvgFilledPrice, t1Record.avgPrice.GetStringViewFormatValue(2)));
                            }

                            // Trim removes the trailing line break left by the last AppendLine.
                            toolTip = buffer.ToString().Trim();
                        }
                    }
                    break;

                case "t4":
                    {
                        // Prefers a related t3 record; the TO record is used only when no t3 is
                        // found, and if neither exists the base text stays.
                        var t3 = FindRevertRelation(this, null, "t3");
                        if (t3 != null)
                        {
                            var t3Record = t3.RData.Data as ATCServerAcceptOrderEvent;

                            if (t3Record.order.filled_contracts > 0)
                            {
                                title = string.Format("{0}\r\n{1}/{2}@{3}", title, t3Record.order.filled_contracts, t3Record.order.contracts, t3Record.order.avg_fill_price.GetStringViewFormatValue(2));
                            }

                            buffer.Clear();
                            buffer.AppendLine(toolTip);

                            // The numeric order type is cast to EMCOrderType and mapped to a
                            // category, so the same stop, limit and stop-limit switch as the TB
                            // branch applies.
                            var category = TaLogViewUtility.GetCategory((CSGeneratorEnums.EMCOrderType)t3Record.order.type);
                            buffer.AppendLine(string.Format("{0}\r\n{1} {2}", string.Format(Properties.HistoryOrderResources.BrokerId, t3Record.order.broker_spec_id), Properties.HistoryOrderResources.Category, TaLogViewUtility.GetView(category)));
                            switch (category)
                            {
                                case CSGeneratorEnums.MTPA_OrdrCtgry.eMTPA_OC_Stop:
                                    buffer.AppendLine(string.Format("{0} {1}", Properties.HistoryOrderResources.StopPrice, t3Record.order.stop_price.GetStringViewFormatValue(2)));
                                    break;
                                case CSGeneratorEnums.MTPA_OrdrCtgry.eMTPA_OC_Limit:
                                    buffer.AppendLine(string.Format("{0} {1}", Properties.HistoryOrderResources.LimitPrice, t3Record.order.limit_price.GetStringViewFormatValue(2)));
                                    break;
                                case CSGeneratorEnums.MTPA_OrdrCtgry.eMTPA_OC_StopLimit:
                                    buffer.AppendLine(string.Format("{0} {1}\r\n{2} {3}",
                                        Properties.HistoryOrderResources.StopPrice, t3Record.order.stop_price.GetStringViewFormatValue(2),
                                        Properties.HistoryOrderResources.LimitPrice, t3Record.order.limit_price.GetStringViewFormatValue(2)));
                                    break;
                            }

                            buffer.AppendLine(string.Format("{0} {1}", Properties.HistoryOrderResources.TotalСontracts, t3Record.order.contracts));
                            if (t3Record.order.filled_contracts > 0)
                            {
                                buffer.AppendLine(string.Format("{0} {1}\r\n{2} {3}", Properties.HistoryOrderResources.FilledContracts, t3Record.order.filled_contracts, Properties.HistoryOrderResources.AvgFilledPrice, t3Record.order.avg_fill_price.GetStringViewFormatValue(2)));
                            }

                            toolTip = buffer.ToString().Trim();
                        }
                        else
                        {
                            // Same layout as the t3 branch, but the order details are read from an
                            // OnATMOrderStatusEvent.
                            var tO = FindRevertRelation(this, null, "TO");
                            if (tO != null)
                            {
                                var tORecord = tO.RData.Data as OnATMOrderStatusEvent;

                                if (tORecord.order.filled_contracts > 0)
                                {
                                    title = string.Format("{0}\r\n{1}/{2}@{3}", title, tORecord.order.filled_contracts, tORecord.order.contracts, tORecord.order.avg_fill_price.GetStringViewFormatValue(2));
                                }

                                buffer.Clear();
                                buffer.AppendLine(toolTip);

                                // Category is derived here exactly as in the t3 branch, so both
                                // sources produce identically shaped tooltips.
                                var category = TaLogViewUtility.GetCategory((CSGeneratorEnums.EMCOrderType)tORecord.order.type);
                                buffer.AppendLine(string.Format("{0}\r\n{1} {2}", string.Format(Properties.HistoryOrderResources.BrokerId, tORecord.order.broker_spec_id), Properties.HistoryOrderResources.Category, TaLogViewUtility.GetView(category)));
                                switch (category)
                                {
                                    case CSGeneratorEnums.MTPA_OrdrCtgry.eMTPA_OC_Stop:
                                        buffer.AppendLine(string.Format("{0} {1}", Properties.HistoryOrderResources.StopPrice, tORecord.order.stop_price.GetStringViewFormatValue(2)));
                                        break;
                                    case CSGeneratorEnums.MTPA_OrdrCtgry.eMTPA_OC_Limit:
                                        buffer.AppendLine(string.Format("{0} {1}", Properties.HistoryOrderResources.LimitPrice, tORecord.order.limit_price.GetStringViewFormatValue(2)));
                                        break;
                                    case CSGeneratorEnums.MTPA_OrdrCtgry.eMTPA_OC_StopLimit:
                                        buffer.AppendLine(string.Format("{0} {1}\r\n{2} {3}",
                                            Properties.HistoryOrderResources.StopPrice, tORecord.order.stop_price.GetStringViewFormatValue(2),
                                            Properties.HistoryOrderResources.LimitPrice, tORecord.order.limit_price.GetStringViewFormatValue(2)));
                                        break;
                                }

                                buffer.AppendLine(string.Format("{0} {1}", Properties.HistoryOrderResources.TotalСontracts, tORecord.order.contracts));
                                if (tORecord.order.filled_contracts > 0)
                                {
                                    buffer.AppendLine(string.Format("{0} {1}\r\n{2} {3}", Properties.HistoryOrderResources.FilledContracts, tORecord.order.filled_contracts, Properties.HistoryOrderResources.AvgFilledPrice, tORecord.order.avg_fill_price.GetStringViewFormatValue(2)));
                                }

                                // As in the other branches, trimming drops the final line break
                                // before the tooltip replaces the base text.
                                toolTip = buffer.ToString().Trim();
                            }
                        }
                    }
                    break;
            }
        }
    }
}
