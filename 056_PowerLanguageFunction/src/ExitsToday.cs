/*
 * Counts a strategy's exits on one calendar day by summing each position's ExitsToday; the time
 * part of the date is dropped first.
 */
using System;
using System.Linq;
using PowerLanguage;
using PowerLanguage.Strategy;
using PowerLanguage.Function;

namespace PowerLanguage.Function {
    public static class ExitsToday {
        public static int CalcExitsToday(this IStrategy _this, DateTime targetdate) {
            targetdate = targetdate.Date;
            return _this.Positions.Sum(p => p.ExitsToday(targetdate));
        }
    }
}
