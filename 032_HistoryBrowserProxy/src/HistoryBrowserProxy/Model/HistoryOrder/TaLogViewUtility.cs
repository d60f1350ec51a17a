/*
 * Turns enum values found in trading logs into text and colours for display. The GetView overloads
 * return localized resource strings for known members and fall back to the raw enum name,
 * sometimes with a prefix stripped, so an unlisted value never throws. The GetTrueValue overloads
 * only strip a prefix. The tagTSCATEGORIES predicates decide which instrument fields are shown.
 * EMCOrderType flags are decoded in a fixed priority order into a category and short text;
 * GetTextOrderType builds on GetTextCategory. Buy or sell direction, taken from either order enum
 * or found by reflection inside an arbitrary object, selects one of two background brushes through
 * BackgroundOrderType.
 */
using CSGeneratorEnums;
using HistoryBrowserProxy.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Media;

namespace HistoryBrowserProxy.Model.HistoryOrder
{
    internal static class TaLogViewUtility
    {
        #region Расширения на enum, которые требуется отобразить на локальном языке

        #region EATActionReason

        /// <summary>
        /// Thirteen reasons have resource strings; any other reason shows its enum name, so a new
        /// member appears untranslated instead of failing.
        /// </summary>
        public static string GetView(this EATActionReason status)
        {
            switch (status)
            {
                case EATActionReason.OrderPackageProcess: return HistoryOrderResources.EATActionReason_OrderPackageProcess;
                case EATActionReason.CorrectError: return HistoryOrderResources.EATActionReason_CorrectError;
                case EATActionReason.ReplaceToMarket: return HistoryOrderResources.EATActionReason_ReplaceToMarket;
                case EATActionReason.StopAT: return HistoryOrderResources.EATActionReason_StopAT;
                case EATActionReason.ChangeMarketPositionOrder: return HistoryOrderResources.EATActionReason_ChangeMarketPositionOrder;
                case EATActionReason.ClosePosition: return HistoryOrderResources.EATActionReason_ClosePosition;
                case EATActionReason.NewOrdersIsEmpty: return HistoryOrderResources.EATActionReason_NewOrdersIsEmpty;
                case EATActionReason.PlaceMarketOrderCmd: return HistoryOrderResources.EATActionReason_PlaceMarketOrderCmd;
                case EATActionReason.ChartOrderExecuted: return HistoryOrderResources.EATActionReason_ChartOrderExecuted;
                case EATActionReason.TickFromBroker: return HistoryOrderResources.EATActionReason_TickFromBroker;
                case EATActionReason.TickFromChart: return HistoryOrderResources.EATActionReason_TickFromChart;
                case EATActionReason.OrderForReplaceAllreadyProcessed: return HistoryOrderResources.EATActionReason_OrderForReplaceAllreadyProcessed;
                case EATActionReason.OrderForReplaceNotFounded: return HistoryOrderResources.EATActionReason_OrderForReplaceNotFounded;
                default: return status.ToString();
            }
        }

        #endregion

        #region MTPA_OrdrsStatus

        /// <summary>
        /// For unlisted statuses every occurrence of "eMTPA_OS_" is removed from the name, leaving
        /// the bare member suffix.
        /// </summary>
        public static string GetView(this MTPA_OrdrsStatus status)
        {
            switch (status)
            {
                case MTPA_OrdrsStatus.eMTPA_OS_PreSubmitted: return HistoryOrderResources.OrderState_PreSubmitted;
                case MTPA_OrdrsStatus.eMTPA_OS_Submitted: return HistoryOrderResources.OrderState_Submitted;
                case MTPA_OrdrsStatus.eMTPA_OS_Cancelled: return HistoryOrderResources.OrderState_Cancelled;
                case MTPA_OrdrsStatus.eMTPA_OS_Filled: return HistoryOrderResources.OrderState_Filled;
                case MTPA_OrdrsStatus.eMTPA_OS_Rejected: return HistoryOrderResources.OrderState_Rejected;
                case MTPA_OrdrsStatus.eMTPA_OS_Sent: return HistoryOrderResources.OrderState_Sent;
                case MTPA_OrdrsStatus.eMTPA_OS_PreCancelled: return HistoryOrderResources.OrderState_PreCancelled;
                case MTPA_OrdrsStatus.eMTPA_OS_PartiallyFilled: return HistoryOrderResources.OrderState_PartiallyFilled;
                case MTPA_OrdrsStatus.eMTPA_OS_PreModified: return HistoryOrderResources.OrderState_PreModified;
                case MTPA_OrdrsStatus.eMTPA_OS_Ignored: return HistoryOrderResources.OrderState_Ignored;
                case MTPA_OrdrsStatus.eMTPA_OS_Test: return HistoryOrderResources.OrderState_Test;
                default: return status.ToString().Replace("eMTPA_OS_", "");
            }
        }
        #endregion
        #region ConfirmResult

        /// <summary>
        /// Only crOk, crIgnore, crAbort and crAtOff are localized; other results show the raw name.
        /// </summary>
        public static string GetView(this ConfirmResult status)
        {
            switch (status)
            {
                case ConfirmResult.crOk: return HistoryOrderResources.OK;
                case ConfirmResult.crIgnore: return HistoryOrderResources.Ignore;
                case ConfirmResult.crAbort: return HistoryOrderResources.Abort;
                case ConfirmResult.crAtOff: return HistoryOrderResources.ATOff;
                default: return status.ToString();
            }
        }
        #endregion

        #region OrderStatus
        /// <summary>
        /// The fallback removes every "os" substring anywhere in the name, not only the leading
        /// one, and the match is case-sensitive.
        /// </summary>
        public static string GetView(this OrderStatus status)
        {
            switch (status)
            {
                case OrderStatus.osNew: return HistoryOrderResources.OrderState_New;
                case OrderStatus.osTransmitted: return HistoryOrderResources.OrderState_Transmitted;
                case OrderStatus.osAccepted: return HistoryOrderResources.OrderState_Accepted;
                case OrderStatus.osFilled: return HistoryOrderResources.OrderState_Filled;
                case OrderStatus.osPreCancelled: return HistoryOrderResources.OrderState_PreCancelled;
                case OrderStatus.osCancelled: return HistoryOrderResources.OrderState_Cancelled;
                case OrderStatus.osRejected: return HistoryOrderResources.OrderState_Rejected;
                case OrderStatus.osUnknown: return HistoryOrderResources.OrderState_Unknown;
                case OrderStatus.osUserIgnore: return HistoryOrderResources.OrderState_UserIgnore;
                case OrderStatus.osPartiallyFilled: return HistoryOrderResources.OrderState_PartiallyFilled;
                case OrderStatus.osTest: return HistoryOrderResources.OrderState_Test;
                default: return status.ToString().Replace("os", "");
            }
        }
        #endregion

        #region ObjectType
        /// <summary>
        /// Only order and position objects get localized words; other object types show their enum
        /// name.
        /// </summary>
        public static string GetView(this ObjectType value)
        {
            switch (value)
            {
                case ObjectType.eActObj_Order: return HistoryOrderResources._order;
                case ObjectType.eActObj_Position: return HistoryOrderResources._position;
                default: return value.ToString();
            }
        }
        #endregion
        #region ActionType
        /// <summary>
        /// Eight action types are localized; others show the raw name.
        /// </summary>
        public static string GetView(this ActionType value)
        {
            switch (value)
            {
                case ActionType.eAct_Close: return HistoryOrderResources.ActionType_Close;
                case ActionType.eAct_ChangePrice: return HistoryOrderResources.ActionType_ChangePrice;
                case ActionType.eAct_ChangeQuantity: return HistoryOrderResources.ActionType_ChangeQuantity;
                case ActionType.eAct_ReversePosition: return HistoryOrderResources.ActionType_ReversePosition;
                case ActionType.eAct_Format: return HistoryOrderResources.ActionType_Format;
                case ActionType.eAct_ChangePLView: return HistoryOrderResources.ActionType_ChangePLView;
                case ActionType.eAct_AttachATM: return HistoryOrderResources.ActionType_AttachATM;
                case ActionType.eAct_AttachATM2Pos: return HistoryOrderResources.ActionType_AttachATM2Pos;
                default: return value.ToString();
            }
        }
        #endregion
        #region EUIElementType
        /// <summary>
        /// The toolbar and the pause, resume and close-position buttons all give the same "button
        /// pressed" text, so the returned string does not tell these four elements apart.
        /// </summary>
        public static string GetView(this EUIElementType value)
        {
            switch (value)
            {
                case EUIElementType.eUIToolBar:
                case EUIElementType.eUIPauseBtn:
                case EUIElementType.eUIResumeBtn:
                case EUIElementType.eUIClosePositionBtn:
                    return HistoryOrderResources.ButtonPressed;
                case EUIElementType.eUIMenu: return HistoryOrderResources.MenuChoice;
                case EUIElementType.eUIHotKey: return HistoryOrderResources.KeyboardShortcutPressed;
                default: return value.ToString();
            }
        }
        #endregion
        #region MTPA_OrdrCtgry
        /// <summary>
        /// Unlisted categories drop every "eMTPA_OC_" occurrence from their name.
        /// </summary>
        public static string GetView(this MTPA_OrdrCtgry category)
        {
            switch (category)
            {
                case MTPA_OrdrCtgry.eMTPA_OC_Unsupported: return HistoryOrderResources.OrderCategory_Unsupported;
                case MTPA_OrdrCtgry.eMTPA_OC_Market: return HistoryOrderResources.OrderCategory_Market;
                case MTPA_OrdrCtgry.eMTPA_OC_Stop: return HistoryOrderResources.OrderCategory_Stop;
                case MTPA_OrdrCtgry.eMTPA_OC_Limit: return HistoryOrderResources.OrderCategory_Limit;
                case MTPA_OrdrCtgry.eMTPA_OC_StopLimit: return HistoryOrderResources.OrderCategory_StopLimit;
                case MTPA_OrdrCtgry.eMTPA_OC_MarketRange: return HistoryOrderResources.OrderCategory_MarketRange;
                default: return category.ToString().Replace("eMTPA_OC_", "");
            }
        }
        #endregion
        #endregion Расширения на enum, которые требуется отобразить на локальном языке\

        /// <summary>
        /// No localization here: the enum name is returned with "eOS_" removed wherever it occurs.
        /// </summary>
        public static string GetTrueValue(this EOrderStates status)
        {
            return status.ToString().Replace("eOS_", "");
        }

        /// <summary>
        /// Strips "TS_CATEGORY_" so, for example, TS_CATEGORY_FOREX becomes "FOREX".
        /// </summary>
        public static string GetTrueValue(this tagTSCATEGORIES status)
        {
            return status.ToString().Replace("TS_CATEGORY_", "");
        }


        /// <summary>
        /// True for futures, the option categories and their root categories; every other category,
        /// such as index or forex, gives false.
        /// </summary>
        public static bool GetViewExpirationDateValue(this tagTSCATEGORIES status)
        {
            switch (status)
            {
                case tagTSCATEGORIES.TS_CATEGORY_FUTURE:
                case tagTSCATEGORIES.TS_CATEGORY_FUTUREOPTION:
                case tagTSCATEGORIES.TS_CATEGORY_STOCKOPTION:
                case tagTSCATEGORIES.TS_CATEGORY_CURROPTION:
                case tagTSCATEGORIES.TS_CATEGORY_INDEXOPTION:
                case tagTSCATEGORIES.TS_CATEGORY_FUTUREROOT:
                case tagTSCATEGORIES.TS_CATEGORY_FUTUREOPTIONROOT:
                case tagTSCATEGORIES.TS_CATEGORY_STOCKOPTIONROOT:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Inverted default: only index, cash, spread and forex give false, and any category not
        /// listed, including new ones, gives true.
        /// </summary>
        public static bool GetViewCurrencyCodeValue(this tagTSCATEGORIES status)
        {
            switch (status)
            {
                case tagTSCATEGORIES.TS_CATEGORY_INDEX:
                case tagTSCATEGORIES.TS_CATEGORY_CASH:
                case tagTSCATEGORIES.TS_CATEGORY_SPREAD:
                case tagTSCATEGORIES.TS_CATEGORY_FOREX:
                    return false;
                default:
                    return true;
            }
        }
        /// <summary>
        /// Same list as the expiration-date check minus TS_CATEGORY_FUTURE and
        /// TS_CATEGORY_FUTUREROOT, so only option categories and option roots give true.
        /// </summary>
        public static bool GetViewStrikePriceValue(this tagTSCATEGORIES status)
        {
            switch (status)
            {
                case tagTSCATEGORIES.TS_CATEGORY_FUTUREOPTION:
                case tagTSCATEGORIES.TS_CATEGORY_STOCKOPTION:
                case tagTSCATEGORIES.TS_CATEGORY_CURROPTION:
                case tagTSCATEGORIES.TS_CATEGORY_INDEXOPTION:
                case tagTSCATEGORIES.TS_CATEGORY_FUTUREOPTIONROOT:
                case tagTSCATEGORIES.TS_CATEGORY_STOCKOPTIONROOT:
                    return true;
                default:
                    return false;
            }
        }


        /// <summary>
        /// Removes "TS_CURRENCY_" wherever it occurs in the enum name.
        /// </summary>
        public static string GetTrueValue(this tagTSCURRENCY status)
        {
            return status.ToString().Replace("TS_CURRENCY_", "");
        }
        /// <summary>
        /// Removes every "OS_" occurrence, not only a leading one.
        /// </summary>
        public static string GetTrueValue(this EOptimizeStatus status)
        {
            return status.ToString().Replace("OS_", "");
        }


        /// <summary>
        /// A new brush is allocated on each call. Sell gets RGB (227,161,161) and buy gets RGB
        /// (175,191,221); every Background overload and IsBuy result ends up here.
        /// </summary>
        public static System.Windows.Media.Brush BackgroundOrderType(bool isBuy)
        {
            if (!isBuy)
            {
                return new SolidColorBrush(Color.FromRgb(227, 161, 161));
            }
            return new SolidColorBrush(Color.FromRgb(175, 191, 221));
        }

        /// <summary>
        /// HasFlag requires all bits of its argument to be present. A value with either
        /// EOT_BuyEntry or EOT_SellExit counts as the buy side.
        /// </summary>
        public static bool IsBuy(this EMCOrderType orderType)
        {
            return orderType.HasFlag(EMCOrderType.EOT_BuyEntry) || orderType.HasFlag(EMCOrderType.EOT_SellExit);
        }

        /// <summary>
        /// Checks run in a fixed priority and the first match wins: Range, then Market, then
        /// StopLimit ahead of Stop and Limit, so a value carrying several category bits resolves to
        /// the earliest one. With none of them it stays Unsupported.
        /// </summary>
        public static MTPA_OrdrCtgry GetCategory(this EMCOrderType orderType)
        {
            MTPA_OrdrCtgry category = MTPA_OrdrCtgry.eMTPA_OC_Unsupported;
            if (orderType.HasFlag(EMCOrderType.EOT_Range))
            {
                category = MTPA_OrdrCtgry.eMTPA_OC_MarketRange;
            }
            else if (orderType.HasFlag(EMCOrderType.EOT_Market))
            {
                category = MTPA_OrdrCtgry.eMTPA_OC_Market;
            }
            else if (orderType.HasFlag(EMCOrderType.EOT_StopLimit))
            {
                category = MTPA_OrdrCtgry.eMTPA_OC_StopLimit;
            }
            else if (orderType.HasFlag(EMCOrderType.EOT_Stop))
            {
                category = MTPA_OrdrCtgry.eMTPA_OC_Stop;
            }
            else if (orderType.HasFlag(EMCOrderType.EOT_Limit))
            {
                category = MTPA_OrdrCtgry.eMTPA_OC_Limit;
            }
            return category;
        }
        /// <summary>
        /// Uses the same priority order as GetCategory but returns fixed English words; the empty
        /// string means no category flag matched.
        /// </summary>
        public static string GetTextCategory(this EMCOrderType orderType)
        {
            if (orderType.HasFlag(EMCOrderType.EOT_Range))
            {
                return "Range";
            }
            else if (orderType.HasFlag(EMCOrderType.EOT_Market))
            {
                return "Market";
            }
            else if (orderType.HasFlag(EMCOrderType.EOT_StopLimit))
            {
                return "Stop-limit";
            }
            else if (orderType.HasFlag(EMCOrderType.EOT_Stop))
            {
                return "Stop";
            }
            else if (orderType.HasFlag(EMCOrderType.EOT_Limit))
            {
                return "Limit";
            }
            return "";
        }

        /// <summary>
        /// Builds a short label. The test flag overrides everything. Entry orders get LE or SE plus
        /// the category, so Entry+Buy+Limit gives "LE Limit". Anything that is not an entry is
        /// treated as an exit and gets LX or SX plus at most one suffix.
        /// </summary>
        public static string GetTextOrderType(this EMCOrderType orderType)
        {
            StringBuilder sb = new StringBuilder();
            if (orderType.HasFlag(EMCOrderType.EOT_TestOrder))
            {
                sb.Append("Test order");
            }
            else if (orderType.HasFlag(EMCOrderType.EOT_Entry))
            {
                // A missing EOT_Buy flag is read as the short side; there is no separate sell
                // check.
                if (orderType.HasFlag(EMCOrderType.EOT_Buy))
                {
                    sb.Append("LE");
                }
                else
                {
                    sb.Append("SE");
                }
                // GetTextCategory may return "", which leaves a trailing space ("LE ") that the
                // final Trim removes.
                sb.Append(string.Format(" {0}", GetTextCategory(orderType)));
            }
            else
            {
                if (orderType.HasFlag(EMCOrderType.EOT_Buy))
                {
                    sb.Append("LX");
                }
                else
                {
                    sb.Append("SX");
                }
                // At most one suffix is appended, from the first spec-order branch that matches;
                // the exit-type checks below run only when this spec-order test fails.
                if (orderType.HasFlag(EMCOrderType.EOT_SpecOrdersMask))
                {
                    // Inside the profit-target/stop-loss kind, the Stop bit gives Stoploss and
                    // otherwise the Limit bit gives Profittarget. With neither bit nothing is
                    // appended, so the label stays "LX" or "SX".
                    if (orderType.HasFlag(EMCOrderType.EOT_SpecOrderProfitTargetStopLoss))
                    {
                        if (orderType.HasFlag(EMCOrderType.EOT_Stop))
                        {
                            sb.Append(" Stoploss");
                        }
                        else if (orderType.HasFlag(EMCOrderType.EOT_Limit))
                        {
                            sb.Append(" Profittarget");
                        }
                    }
                    else if (orderType.HasFlag(EMCOrderType.EOT_SpecOrderProfitTargetStopLossPt))
                    {
                        if (orderType.HasFlag(EMCOrderType.EOT_Stop))
                        {
                            sb.Append(" Stoploss_pt");
                        }
                        else if (orderType.HasFlag(EMCOrderType.EOT_Limit))
                        {
                            sb.Append(" Profittarget_pt");
                        }
                    }
                    else if (orderType.HasFlag(EMCOrderType.EOT_SpecOrderBreakEven))
                    {
                        sb.Append(" Break even");
                    }
                    else if (orderType.HasFlag(EMCOrderType.EOT_SpecOrderDollarTrailing))
                    {
                        sb.Append(" Dollar trailing");
                    }
                    else if (orderType.HasFlag(EMCOrderType.EOT_SpecOrderExitOnClose))
                    {
                        sb.Append(" Exit on close");
                    }
                    else if (orderType.HasFlag(EMCOrderType.EOT_SpecOrderPercentTrailing))
                    {
                        sb.Append(" Percent trailing");
                    }
                    else if (orderType.HasFlag(EMCOrderType.EOT_SpecOrderNetPosition))
                    {
                        sb.Append(" Net position");
                    }
                    else if (orderType.HasFlag(EMCOrderType.EOT_SpecOrderBreakEvenPt))
                    {
                        sb.Append(" Break even_pt");
                    }
                    else if (orderType.HasFlag(EMCOrderType.EOT_SpecOrderTrailingStopPt))
                    {
                        sb.Append(" Trailing stop_pt");
                    }
                    else if (orderType.HasFlag(EMCOrderType.EOT_SpecOrderPercentTrailingPt))
                    {
                        sb.Append(" Percent trailing_pt");
                    }

                }
                else if (orderType.HasFlag(EMCOrderType.EOT_ExitTypeAll))
                {
                    sb.Append(" All");
                }
                else if (orderType.HasFlag(EMCOrderType.EOT_ExitTypeFromEntry))
                {
                    sb.Append(" From entry");
                }
                else if (orderType.HasFlag(EMCOrderType.EOT_ExitTypeTotal))
                {
                    sb.Append(" Total");
                }
                else if (orderType.HasFlag(EMCOrderType.EOT_ExitTypeFromEntryIndex))
                {
                    sb.Append(" From entry index");
                }
                else if (orderType.HasFlag(EMCOrderType.EOT_ExitTypeTotalFromEntry))
                {
                    sb.Append(" Total from entry");
                }
            }

            // Trim removes the space left when no category or suffix was added after "LE"/"SE".
            return sb.ToString().Trim();
        }
        /// <summary>
        /// Colour follows IsBuy, so a sell-exit value also gets the buy colour.
        /// </summary>
        public static Brush Background(this EMCOrderType orderType)
        {
            return BackgroundOrderType(orderType.IsBuy());
        }

        /// <summary>
        /// Only the eMTPA_OA_Buy flag decides; every other action counts as sell.
        /// </summary>
        public static bool IsBuy(this MTPA_OrdrActn orderType)
        {
            return orderType.HasFlag(MTPA_OrdrActn.eMTPA_OA_Buy);
        }
        public static Brush Background(this MTPA_OrdrActn orderType)
        {
            return BackgroundOrderType(orderType.IsBuy());
        }
        /// <summary>
        /// Returns a direction only when one order can be identified. The CManualOrder lookup is
        /// tried first. CSimplePlacedOrder is tried only if the first lookup did not yield exactly
        /// one match. Zero or several matches in both leave null, which callers must treat as
        /// unknown.
        /// </summary>
        public static bool? IsBuy(object obj)
        {
            bool? result = null;
            //CManualOrder.type
            {
                List<KeyValuePair<string, eltavio.CManualOrder>> dataOrders;
                if (BrineLia.ReflectionHelper.FindMemberValues<eltavio.CManualOrder>(obj, out dataOrders))
                {
                    if (dataOrders.Count == 1)
                    {
                        // The order's type field is converted to long and then to EMCOrderType so
                        // the flag-based IsBuy above can read it.
                        result = ((EMCOrderType)(long)dataOrders.First().Value.type).IsBuy();
                    }
                }
            }
            if (result == null)
            {
                List<KeyValuePair<string, eltavio.CSimplePlacedOrder>> dataOrders;
                if (BrineLia.ReflectionHelper.FindMemberValues<eltavio.CSimplePlacedOrder>(obj, out dataOrders))
                {
                    if (dataOrders.Count == 1)
                    {
                        // Here the action field is read as MTPA_OrdrActn, so direction comes from
                        // the eMTPA_OA_Buy flag instead.
                        result = ((MTPA_OrdrActn)dataOrders.First().Value.action).IsBuy();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Only values whose runtime type name is EMCOrderType, compared ignoring case, get special
        /// text; for null or any other type it returns false and value stays "".
        /// </summary>
        public static bool SpecTypeValue(this object data, out string value)
        {
            value = "";
            if (data == null) return false;
            Type type = data.GetType();
            if (string.Equals(type.Name, @"EMCOrderType", StringComparison.InvariantCultureIgnoreCase))
            {
                // The boxed value is unboxed and rendered through GetTextOrderType, giving labels
                // such as "LE Limit".
                value = ((EMCOrderType)data).GetTextOrderType();
                return true;
            }
            return false;
        }
    }
}
