/*
 * Holds one CAS scheme: a name and four dictionaries, one per period kind, mapping each value of
 * that period's enum to its item.
 */
using System.Collections.Generic;
using BeldeRia.TPO.CAS.EnumTypes;
using BeldeRia.TPO.CAS.Interface;

namespace BeldeRia.TPO.CAS.Model
{
    /// <summary>A CAS scheme: its name and the letter settings of each period.</summary>
    public class CASRelease : ICAS
    {
        public string Name { get; set; }

        /// <summary>
        /// The dictionaries are get-only and created with the object, so they are never null and
        /// are filled in place.
        /// </summary>
        public Dictionary<CASMonthlyType, ICASItem> CASMonthly { get; } = new Dictionary<CASMonthlyType, ICASItem>();

        public Dictionary<CASWeeklyType, ICASItem> CASWeekly { get; } = new Dictionary<CASWeeklyType, ICASItem>();

        public Dictionary<CASDailyType, ICASItem> CASDaily { get; } = new Dictionary<CASDailyType, ICASItem>();

        public Dictionary<CASHalfHourlyType, ICASItem> CASHalfHourly { get; } = new Dictionary<CASHalfHourlyType, ICASItem>();
    }
}
