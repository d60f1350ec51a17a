/*
 * Turns a series request resolution value into a lowercase English unit word for readable labels.
 * It adds a plural "s" when the count argument is above one.
 */
using BraraVex;

namespace BrineLia
{
    public static class ComAutomationHelpers
    {
        /// <summary>
        /// Passes a count of 2, so this form always gives the plural, e.g. MINUTE gives "minutes".
        /// </summary>
        public static string ToFriendlyName(this tagSeriaRequestResolutionAttribute a)
        {
            return a.ToFriendlyName(2); // _value default value
        }

        public static string ToFriendlyName(this tagSeriaRequestResolutionAttribute a, int _value)
        {
            // Values not listed in the switch leave v empty, so with a count above one the result
            // is just "s".
            string v = string.Empty;
            switch (a)
            {
                case tagSeriaRequestResolutionAttribute.TS_SERIA_REQUEST_RESOLUTION_TICK: v = "tick"; break;
                case tagSeriaRequestResolutionAttribute.TS_SERIA_REQUEST_RESOLUTION_MINUTE: v = "minute"; break;
                case tagSeriaRequestResolutionAttribute.TS_SERIA_REQUEST_RESOLUTION_HOUR: v = "hour"; break;
                case tagSeriaRequestResolutionAttribute.TS_SERIA_REQUEST_RESOLUTION_DAY: v = "day"; break;
                case tagSeriaRequestResolutionAttribute.TS_SERIA_REQUEST_RESOLUTION_WEEK: v = "week"; break;
                case tagSeriaRequestResolutionAttribute.TS_SERIA_REQUEST_RESOLUTION_MONTH: v = "month"; break;
                case tagSeriaRequestResolutionAttribute.TS_SERIA_REQUEST_RESOLUTION_YEAR: v = "year"; break;
                // The enum name is plural but the base word is singular: a count of 2 gives
                // "contracts", a count of 1 gives "contract".
                case tagSeriaRequestResolutionAttribute.TS_SERIA_REQUEST_RESOLUTION_CONTRACTS: v = "contract"; break;
                case tagSeriaRequestResolutionAttribute.TS_SERIA_REQUEST_RESOLUTION_SECOND: v = "second"; break;
                case tagSeriaRequestResolutionAttribute.TS_SERIA_REQUEST_RESOLUTION_QUARTER: v = "quarter"; break;
                case tagSeriaRequestResolutionAttribute.TS_SERIA_REQUEST_RESOLUTION_POINTS: v = "point"; break;
                case tagSeriaRequestResolutionAttribute.TS_SERIA_REQUEST_RESOLUTION_PRICE_CHANGE: v = "change"; break;
            }

            // Only counts of 2 or more add the "s"; 1, 0 and negatives keep the singular, e.g.
            // (HOUR, 0) gives "hour".
            if (_value > 1)
            {
                v += "s";
            }

            return v;
        }
    }
}
