/*
 * Plain state holders for three trading panels, plus a base class for graph actions. The panel
 * classes share symbol, quantity, account, time-in-force, and ask/bid fields, and add their own
 * title strings. Each static properties array names every property through nameof, including
 * properties declared below the array, since nameof does not depend on declaration order. None of
 * these classes declares an interface.
 */
namespace eltavio
{
    /// <summary>
    /// The only one of the three panel states with order type and stop and limit prices.
    /// </summary>
    public class CTBState
    {
        public string symbolName { get; set; }
        public CSGeneratorEnums.EMCOrderType orderType { get; set; }
        /// <summary>
        /// An unsigned type, so a negative quantity cannot be stored.
        /// </summary>
        public uint quantity { get; set; }
        public double stopPrice { get; set; }
        public double limitPrice { get; set; }
        public string accountName { get; set; }

        public CSGeneratorEnums.MTPA_OrdrTimeInForce tif { get; set; }
        public double tifDate { get; set; }

        /// <summary>
        /// The names follow declaration order, with ask, bid and the two titles listed even though
        /// they are declared after this field.
        /// </summary>
        public static string[] properties = new string[] {nameof(symbolName), nameof(orderType), 
            nameof(quantity),nameof(stopPrice), nameof(limitPrice), nameof(accountName), 
            nameof(tif),nameof(tifDate),
            nameof(ask), nameof(bid),
            nameof(buyTitle), nameof(sellTitle)
        };

        public double ask { get; set; }
        public double bid { get; set; }

        public string buyTitle { get; set; }
        public string sellTitle { get; set; }

    }

    /// <summary>
    /// Has no order type or prices. Adds average price, position, profit-and-loss fields and titles
    /// for cancel-all, close and reverse.
    /// </summary>
    public class CDOMState
    {
        public string symbolName { get; set; }

        public uint quantity { get; set; }
        public string accountName { get; set; }

        public CSGeneratorEnums.MTPA_OrdrTimeInForce tif { get; set; }
        public double tifDate { get; set; }

        public static string[] properties = new string[] {nameof(symbolName), nameof(quantity), nameof(accountName), 
            nameof(tif),nameof(tifDate),
            nameof(ask), nameof(bid), 
            nameof(avgPrice), nameof(position), nameof(pl),
            nameof(buyTitle), nameof(sellTitle), nameof(cancelAllTitle), nameof(closeTitle), nameof(reverseTitle)
        };

        public double ask { get; set; }
        public double bid { get; set; }

        public double avgPrice { get; set; }
        /// <summary>
        /// A signed int, unlike the unsigned quantity, so it can hold negative values.
        /// </summary>
        public int position { get; set; }
        public double pl { get; set; }

        public string buyTitle { get; set; }
        public string sellTitle { get; set; }
        public string cancelAllTitle { get; set; }
        public string closeTitle { get; set; }
        public string reverseTitle { get; set; }
    }

    /// <summary>
    /// Like CDOMState, but its four buy/sell titles each pair a side with ask or bid, and it has
    /// separate titles for cancelling bids and asks.
    /// </summary>
    public class CTFCState
    {
        public string symbolName { get; set; }

        public uint quantity { get; set; }
        public string accountName { get; set; }

        public CSGeneratorEnums.MTPA_OrdrTimeInForce tif { get; set; }
        public double tifDate { get; set; }

        public static string[] properties = new string[] {nameof(symbolName), nameof(quantity), nameof(accountName), 
            nameof(tif),nameof(tifDate),
            nameof(ask), nameof(bid), 
            nameof(avgPrice), nameof(position), nameof(pl),
            nameof(buyAskTitle), nameof(sellBidTitle), nameof(buyBidTitle), nameof(sellAskTitle),
            nameof(cancelBidsTitle), nameof(cancelAsksTitle), nameof(cancelAllTitle), nameof(closeTitle), nameof(reverseTitle)
        };

        public double ask { get; set; }
        public double bid { get; set; }

        public double avgPrice { get; set; }
        public int position { get; set; }
        public double pl { get; set; }

        public string buyAskTitle { get; set; }
        public string sellBidTitle { get; set; }
        public string buyBidTitle { get; set; }
        public string sellAskTitle { get; set; }
        public string cancelBidsTitle { get; set; }
        public string cancelAsksTitle { get; set; }
        public string cancelAllTitle { get; set; }
        public string closeTitle { get; set; }
        public string reverseTitle { get; set; }
    }

    /// <summary>
    /// A static field is not copied per type, so this properties list names only the fields
    /// declared here, not fields added by any derived class.
    /// </summary>
    public class OnMTGraphActionBase
    {
        public int traderObjectID { get; set; }
        public int eventID { get; set; }

        public int typeID { get; set; }

        public string profileName { get; set; }

        public string strategyID { get; set; }

        public int objType { get; set; }

        public double price { get; set; }
        public static string[] properties = new string[] {
                nameof(traderObjectID),
                nameof(eventID),nameof(typeID),nameof(profileName),nameof(strategyID),nameof(objType),nameof(price)
            };
    }
}
