/*
 * Converts between the SymbolCategory enumeration and the display text held in the project's
 * string resources, in both directions. ToString returns the resource property named after each
 * enum member, and FromString compares its input against those same properties. The two stay
 * inverse only while every resource string differs from the others even when case is ignored. Both
 * methods cover the same fourteen categories and throw NotSupportedException for anything else, so
 * a new category needs a case in each method plus a resource entry.
 */
using System;
using IxteTo.DataFeeds;
using QuandlDataFeed.Properties;

namespace QuandlDataFeed.Helper
{
    public class ResourceSymbolCategory2String
    {
        /// <summary>
        /// Returns the resource text for a category by reading the resource property that has the
        /// same name as the enum member. A value outside the listed cases, such as an integer cast
        /// to the enum that has no name, reaches the default branch and throws. The exception
        /// message then shows that value's name or number.
        /// </summary>
        public static string ToString(IxteTo.DataFeeds.SymbolCategory cat)
        {
            switch (cat)
            {
                case IxteTo.DataFeeds.SymbolCategory.eSC_FUTURE:
                    return Resources.eSC_FUTURE;

                case IxteTo.DataFeeds.SymbolCategory.eSC_FUTUREOPTION:
                    return Resources.eSC_FUTUREOPTION;

                case IxteTo.DataFeeds.SymbolCategory.eSC_STOCK:
                    return Resources.eSC_STOCK;

                case IxteTo.DataFeeds.SymbolCategory.eSC_STOCKOPTION:
                    return Resources.eSC_STOCKOPTION;

                case IxteTo.DataFeeds.SymbolCategory.eSC_INDEX:
                    return Resources.eSC_INDEX;

                case IxteTo.DataFeeds.SymbolCategory.eSC_MUTUALFUND:
                    return Resources.eSC_MUTUALFUND;

                case IxteTo.DataFeeds.SymbolCategory.eSC_MONEYMKTFUND:
                    return Resources.eSC_MONEYMKTFUND;

                case IxteTo.DataFeeds.SymbolCategory.eSC_INDEXOPTION:
                    return Resources.eSC_INDEXOPTION;

                case IxteTo.DataFeeds.SymbolCategory.eSC_CASH:
                    return Resources.eSC_CASH;

                case IxteTo.DataFeeds.SymbolCategory.eSC_BOND:
                    return Resources.eSC_BOND;

                case IxteTo.DataFeeds.SymbolCategory.eSC_SPREAD:
                    return Resources.eSC_SPREAD;

                case IxteTo.DataFeeds.SymbolCategory.eSC_FOREX:
                    return Resources.eSC_FOREX;

                case IxteTo.DataFeeds.SymbolCategory.eSC_COMPOSITE:
                    return Resources.eSC_COMPOSITE;

                case IxteTo.DataFeeds.SymbolCategory.eSC_CRYPTO:
                    return Resources.eSC_CRYPTO;

                default:
                    throw new NotSupportedException("Unsupported symbol category " + cat);
            }
        }

        /// <summary>
        /// Parses text back to a category by testing each resource string in turn, with a
        /// culture-invariant, case-insensitive comparison. The first match wins, so if two resource
        /// strings were equal ignoring case, the earlier test would hide the later one. For
        /// example, text that differs from the stock resource only in letter case still returns
        /// eSC_STOCK. Surrounding spaces are not trimmed, so padded input matches nothing and ends
        /// in the final throw.
        /// </summary>
        public static IxteTo.DataFeeds.SymbolCategory FromString(string cat)
        {
            if (string.Equals(cat, Resources.eSC_FUTURE, StringComparison.InvariantCultureIgnoreCase))
                return IxteTo.DataFeeds.SymbolCategory.eSC_FUTURE;
            else if (string.Equals(cat, Resources.eSC_FUTUREOPTION, StringComparison.InvariantCultureIgnoreCase))
                return IxteTo.DataFeeds.SymbolCategory.eSC_FUTUREOPTION;
            else if (string.Equals(cat, Resources.eSC_STOCK, StringComparison.InvariantCultureIgnoreCase))
                return IxteTo.DataFeeds.SymbolCategory.eSC_STOCK;
            else if (string.Equals(cat, Resources.eSC_STOCKOPTION, StringComparison.InvariantCultureIgnoreCase))
                return IxteTo.DataFeeds.SymbolCategory.eSC_STOCKOPTION;
            else if (string.Equals(cat, Resources.eSC_INDEX, StringComparison.InvariantCultureIgnoreCase))
                return IxteTo.DataFeeds.SymbolCategory.eSC_INDEX;
            else if (string.Equals(cat, Resources.eSC_MUTUALFUND, StringComparison.InvariantCultureIgnoreCase))
                return IxteTo.DataFeeds.SymbolCategory.eSC_MUTUALFUND;
            else if (string.Equals(cat, Resources.eSC_MONEYMKTFUND, StringComparison.InvariantCultureIgnoreCase))
                return IxteTo.DataFeeds.SymbolCategory.eSC_MONEYMKTFUND;
            else if (string.Equals(cat, Resources.eSC_INDEXOPTION, StringComparison.InvariantCultureIgnoreCase))
                return IxteTo.DataFeeds.SymbolCategory.eSC_INDEXOPTION;
            else if (string.Equals(cat, Resources.eSC_CASH, StringComparison.InvariantCultureIgnoreCase))
                return IxteTo.DataFeeds.SymbolCategory.eSC_CASH;
            else if (string.Equals(cat, Resources.eSC_BOND, StringComparison.InvariantCultureIgnoreCase))
                return IxteTo.DataFeeds.SymbolCategory.eSC_BOND;
            else if (string.Equals(cat, Resources.eSC_SPREAD, StringComparison.InvariantCultureIgnoreCase))
                return IxteTo.DataFeeds.SymbolCategory.eSC_SPREAD;
            else if (string.Equals(cat, Resources.eSC_FOREX, StringComparison.InvariantCultureIgnoreCase))
                return IxteTo.DataFeeds.SymbolCategory.eSC_FOREX;
            else if (string.Equals(cat, Resources.eSC_COMPOSITE, StringComparison.InvariantCultureIgnoreCase))
                return IxteTo.DataFeeds.SymbolCategory.eSC_COMPOSITE;
            else if (string.Equals(cat, Resources.eSC_CRYPTO, StringComparison.InvariantCultureIgnoreCase))
                return IxteTo.DataFeeds.SymbolCategory.eSC_CRYPTO;
            else
                throw new NotSupportedException("Unsupported symbol category " + cat);
        }        
    }
}
