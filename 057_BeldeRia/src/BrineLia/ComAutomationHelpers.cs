/*
 * Extension methods that turn a series request resolution into a lowercase English unit word. The
 * word gets an "s" when the count is above 1, and the one-argument overload uses a count of 2, so
 * it yields the plural. The switch covers twelve named resolutions and maps any other value to an
 * empty word.
 */
namespace BrineLia
{
    /// <summary>
    /// Компонента для помощи при программировании на языках, поддерживающих
    /// работу с COM. (VB.NET, VBA, VBS и т.п).
    /// </summary>
    public static class ComAutomationHelpers
    {
        public static string ToFriendlyName(this BraraVex.tagSeriaRequestResolutionAttribute a)
        {
            // A count of 2 selects the plural, e.g. DAY gives "days" and PRICE_CHANGE gives
            // "changes".
            return ToFriendlyName(a, 2);
        }

        public static string ToFriendlyName(this BraraVex.tagSeriaRequestResolutionAttribute a, int _value)
        {
            // Stays empty for values not listed, so such a value with a count above 1 becomes just
            // "s".
            string res = string.Empty;
            switch (a)
            { 
                case BraraVex.tagSeriaRequestResolutionAttribute.TS_SERIA_REQUEST_RESOLUTION_TICK:
                    res = "tick";
                    break;
                case BraraVex.tagSeriaRequestResolutionAttribute.TS_SERIA_REQUEST_RESOLUTION_MINUTE:
                    res = "minute";
                    break;
                case BraraVex.tagSeriaRequestResolutionAttribute.TS_SERIA_REQUEST_RESOLUTION_HOUR:
                    res = "hour";
                    break;
                case BraraVex.tagSeriaRequestResolutionAttribute.TS_SERIA_REQUEST_RESOLUTION_DAY:
                    res = "day";
                    break;
                case BraraVex.tagSeriaRequestResolutionAttribute.TS_SERIA_REQUEST_RESOLUTION_WEEK:
                    res = "week";
                    break;
                case BraraVex.tagSeriaRequestResolutionAttribute.TS_SERIA_REQUEST_RESOLUTION_MONTH:
                    res = "month";
                    break;
                case BraraVex.tagSeriaRequestResolutionAttribute.TS_SERIA_REQUEST_RESOLUTION_YEAR:
                    res = "year";
                    break;
                case BraraVex.tagSeriaRequestResolutionAttribute.TS_SERIA_REQUEST_RESOLUTION_CONTRACTS:
                    res = "contract";
                    break;
                case BraraVex.tagSeriaRequestResolutionAttribute.TS_SERIA_REQUEST_RESOLUTION_SECOND:
                    res = "second";
                    break;
                case BraraVex.tagSeriaRequestResolutionAttribute.TS_SERIA_REQUEST_RESOLUTION_QUARTER:
                    res = "quarter";
                    break;
                case BraraVex.tagSeriaRequestResolutionAttribute.TS_SERIA_REQUEST_RESOLUTION_POINTS:
                    res = "point";
                    break;
                case BraraVex.tagSeriaRequestResolutionAttribute.TS_SERIA_REQUEST_RESOLUTION_PRICE_CHANGE:
                    res = "change";
                    break;
                default:
                    break;
            }
            // Only counts above 1 pluralize, e.g. MINUTE with 5 gives "minutes", while 1, 0 or a
            // negative count gives "minute".
            if (_value>1)
            {
                res += "s";
            }
            return res;
        }
    }
}
