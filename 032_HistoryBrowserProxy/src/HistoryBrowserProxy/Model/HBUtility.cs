/*
 * Static extension helpers that turn enum values into something the rest of the code can use.
 * TextViewType values are mapped to resource strings for display, and a name can be parsed back to
 * its TextViewType ignoring case. EPriceOrdersEmulation converts to its stop-order and limit-order
 * counterparts. An order status can be tested for whether it cancels a job. A single Random is
 * created when the type initializes and is shared through Rand.
 */
using CSGeneratorEnums;
using HistoryBrowserProxy.EnumTypes;
using HistoryBrowserProxy.Properties;
using ResourcesManaged.EnumTypes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace HistoryBrowserProxy.Model
{
    /// <summary>
    /// Статичский вспомогательный класс
    /// </summary>
    public static class HBUtility
    {
        /// <summary>
        /// Created once when the type is initialized; every caller of Rand gets this same instance
        /// rather than a freshly seeded one.
        /// </summary>
        static Random _rand = new Random();

        public static Random Rand { get { return _rand; } }
    #region IView
    /// <summary>
    /// Each listed member returns its resource string; any other value throws
    /// NotImplementedException naming that value, so adding a member to TextViewType needs a
    /// matching case here.
    /// </summary>
    public static string ToView(this TextViewType type)
    {
        switch (type)
        {
            case TextViewType.Code: return Properties.Resources.TextViewType_Code;
            case TextViewType.Date: return Properties.Resources.TextViewType_Date;
            case TextViewType.DirName: return Properties.Resources.TextViewType_DirName;
            case TextViewType.InterfacesTypeCode: return Properties.Resources.TextViewType_InterfacesTypeCode;
            case TextViewType.ModName: return Properties.Resources.TextViewType_ModName;
            case TextViewType.NameTypeCode: return Properties.Resources.TextViewType_NameTypeCode;
            case TextViewType.ProcessIdDec: return Properties.Resources.TextViewType_ProcessIdDec;
            case TextViewType.ProcessIdHex: return Properties.Resources.TextViewType_ProcessIdHex;
            case TextViewType.ThreadId: return Properties.Resources.TextViewType_ThreadId;
            case TextViewType.Time: return Properties.Resources.TextViewType_Time;
            default: throw new NotImplementedException(string.Format("TextViewType.{0} not implemented", type.ToString()));
        }
    }
    public static TextViewType ToTextViewType(this string name)
    {
        // Casting to the nullable type makes SingleOrDefault return null when no member name
        // matches, instead of the enum's default member; only names are compared, so a numeric
        // string such as "0" never matches and ends in KeyNotFoundException.
        TextViewType? result = Enum.GetValues(typeof(TextViewType)).Cast<TextViewType?>().SingleOrDefault(t => string.Equals(t.ToString(), name, StringComparison.InvariantCultureIgnoreCase));
        if (result != null) return result.Value;
        throw new KeyNotFoundException(string.Format("{0} not found", name));
    }


    /// <summary>
    /// Each of the three members maps to the stop value of the same name; any other value throws
    /// InvalidCastException.
    /// </summary>
    public static EStopOrdersEmulation ToEStopOrdersEmulation(this EPriceOrdersEmulation type)
    {
        switch (type)
        {
            case EPriceOrdersEmulation.Native: return EStopOrdersEmulation.Native;
            case EPriceOrdersEmulation.EmulateBidAsk: return EStopOrdersEmulation.EmulateBidAsk;
            case EPriceOrdersEmulation.EmulateTrade: return EStopOrdersEmulation.EmulateTrade;
            default: throw new InvalidCastException(string.Format("Not cast EPriceOrdersEmulation.{0} to EStopOrdersEmulation", type.ToString()));
        }
    }
    /// <summary>
    /// Names differ from the stop mapping: EmulateBidAsk becomes LimitByBidAsk and EmulateTrade
    /// becomes LimitByTrade.
    /// </summary>
    public static ELimitOrdersEmulation ToELimitOrdersEmulation(this EPriceOrdersEmulation type)
    {
        switch (type)
        {
            case EPriceOrdersEmulation.Native: return ELimitOrdersEmulation.Native;
            case EPriceOrdersEmulation.EmulateBidAsk: return ELimitOrdersEmulation.LimitByBidAsk;
            case EPriceOrdersEmulation.EmulateTrade: return ELimitOrdersEmulation.LimitByTrade;
            default: throw new InvalidCastException(string.Format("Not cast EPriceOrdersEmulation.{0} to ELimitOrdersEmulation", type.ToString()));
        }
    }

    /// <summary>
    /// True only for Cancelled, Filled and Rejected; every other status, PartiallyFilled included,
    /// gives false.
    /// </summary>
    public static bool IsCancelJobFromStatus(this MTPA_OrdrsStatus status)
    {
        switch (status)
        {
            case MTPA_OrdrsStatus.eMTPA_OS_Cancelled:
            case MTPA_OrdrsStatus.eMTPA_OS_Filled:
            case MTPA_OrdrsStatus.eMTPA_OS_Rejected:
                return true;
            default: 
                return false;
        }
    } 
    #endregion IView
    }
}
