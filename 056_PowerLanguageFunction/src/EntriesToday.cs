/*
 * Counts a strategy's entries on one calendar day by summing each position's EntriesToday for that
 * date.
 */
using System;
using System.Linq;
using PowerLanguage;
using PowerLanguage.Strategy;
using PowerLanguage.Function;

namespace PowerLanguage.Function {
    public static class EntriesToday {
        public static int CalcEntriesToday(this IStrategy _this, System.DateTime targetdate) {
            // Dropping the time part makes the match by day, not by moment.
            targetdate = targetdate.Date;
            return _this.Positions.Sum(p => p.EntriesToday(targetdate));
        }
    }
}
