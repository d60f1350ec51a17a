/*
 * Converts between the two order-emulation enums, their localized TradingResource labels and
 * zero-based integer indices. For each enum, ToIndex and its FromIndex method are inverses, so a
 * member converted to an index and back returns the same member. Stop indices run from 0 to 2 and
 * limit indices from 0 to 4. Each method throws a plain Exception for a value outside its switch,
 * such as an undefined int cast to the enum or an index of 5.
 */
namespace ResourcesManaged.ViewModel
{
    using ResourcesManaged;
    using ResourcesManaged.EnumTypes;
    using ResourcesManaged.Properties;
    using System;

    public class EPriceOrdersEmulationHelper
    {
        /// <summary>
        /// The stop enum has no limit/market split of its own, so isLimit chooses the label.
        /// EmulateBidAsk with isLimit false yields the same text as
        /// ELimitOrdersEmulation.MarketByBidAsk, and Native ignores isLimit.
        /// </summary>
        public static string ToString(EStopOrdersEmulation type, bool isLimit)
        {
            switch (type)
            {
                case EStopOrdersEmulation.Native:
                {
                    return TradingResource.EPriceOrdersEmulation_Native;
                }
                case EStopOrdersEmulation.EmulateBidAsk:
                {
                    if (isLimit)
                    {
                        return TradingResource.ELimitOrdersEmulation_LimitByBidAsk;
                    }
                    return TradingResource.ELimitOrdersEmulation_MarketByBidAsk;
                }
                case EStopOrdersEmulation.EmulateTrade:
                {
                    if (isLimit)
                    {
                        return TradingResource.ELimitOrdersEmulation_LimitByTrade;
                    }
                    return TradingResource.ELimitOrdersEmulation_MarketByTrade;
                }
            }
            throw new Exception("EStopOrdersEmulation Uknown");
        }

        /// <summary>
        /// Must stay in step with FromIndexForStop, because reordering one without the other breaks
        /// the round trip from member to index and back.
        /// </summary>
        public static int ToIndex(EStopOrdersEmulation type)
        {
            switch (type)
            {
                case EStopOrdersEmulation.Native:
                {
                    return 0;
                }
                case EStopOrdersEmulation.EmulateBidAsk:
                {
                    return 1;
                }
                case EStopOrdersEmulation.EmulateTrade:
                {
                    return 2;
                }
            }
            throw new Exception("EStopOrdersEmulation Uknown");
        }

        /// <summary>
        /// Native uses the same EPriceOrdersEmulation_Native text as the stop overload, so both
        /// enums show an identical native label.
        /// </summary>
        public static string ToString(ELimitOrdersEmulation type)
        {
            switch (type)
            {
                case ELimitOrdersEmulation.Native:
                {
                    return TradingResource.EPriceOrdersEmulation_Native;
                }
                case ELimitOrdersEmulation.LimitByBidAsk:
                {
                    return TradingResource.ELimitOrdersEmulation_LimitByBidAsk;
                }
                case ELimitOrdersEmulation.LimitByTrade:
                {
                    return TradingResource.ELimitOrdersEmulation_LimitByTrade;
                }
                case ELimitOrdersEmulation.MarketByBidAsk:
                {
                    return TradingResource.ELimitOrdersEmulation_MarketByBidAsk;
                }
                case ELimitOrdersEmulation.MarketByTrade:
                {
                    return TradingResource.ELimitOrdersEmulation_MarketByTrade;
                }
            }
            throw new Exception("ELimitOrdersEmulation Uknown");
        }

        /// <summary>
        /// Must stay in step with FromIndexForLimit. Indices are not shared across the enums:
        /// ToIndex(MarketByTrade) gives 4, and FromIndexForStop(4) throws.
        /// </summary>
        public static int ToIndex(ELimitOrdersEmulation type)
        {
            switch (type)
            {
                case ELimitOrdersEmulation.Native:
                {
                    return 0;
                }
                case ELimitOrdersEmulation.LimitByBidAsk:
                {
                    return 1;
                }
                case ELimitOrdersEmulation.LimitByTrade:
                {
                    return 2;
                }
                case ELimitOrdersEmulation.MarketByBidAsk:
                {
                    return 3;
                }
                case ELimitOrdersEmulation.MarketByTrade:
                {
                    return 4;
                }
            }
            throw new Exception("ELimitOrdersEmulation Uknown");
        }

        /// <summary>
        /// Accepts only 0 to 2, so an index such as -1 or 3 throws.
        /// </summary>
        public static EStopOrdersEmulation FromIndexForStop(int index)
        {
            switch (index)
            {
                case 0:
                {
                    return EStopOrdersEmulation.Native;
                }
                case 1:
                {
                    return EStopOrdersEmulation.EmulateBidAsk;
                }
                case 2:
                {
                    return EStopOrdersEmulation.EmulateTrade;
                }
            }
            throw new Exception("EStopOrdersEmulation Uknown");
        }

        /// <summary>
        /// Accepts only 0 to 4. For example, 3 returns MarketByBidAsk, which ToIndex maps back to
        /// 3.
        /// </summary>
        public static ELimitOrdersEmulation FromIndexForLimit(int index)
        {
            switch (index)
            {
                case 0:
                {
                    return ELimitOrdersEmulation.Native;
                }
                case 1:
                {
                    return ELimitOrdersEmulation.LimitByBidAsk;
                }
                case 2:
                {
                    return ELimitOrdersEmulation.LimitByTrade;
                }
                case 3:
                {
                    return ELimitOrdersEmulation.MarketByBidAsk;
                }
                case 4:
                {
                    return ELimitOrdersEmulation.MarketByTrade;
                }
            }
            throw new Exception("ELimitOrdersEmulation Uknown");
        }
    }
}
