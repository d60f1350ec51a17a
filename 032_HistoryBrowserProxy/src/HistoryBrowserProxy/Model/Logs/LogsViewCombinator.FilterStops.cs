/*
 * Groups records by their module, pairing each distinct module with the IndexFromModule values of
 * its records.
 */
using HistoryBrowserProxy.Interface;
using System.Collections.Generic;
using System.Linq;

namespace HistoryBrowserProxy.Model.Logs
{
    public partial class LogsViewCombinator
    {
        static StructHelper<ILogsModuleExt, long[]>[] GetFilterStops(IEnumerable<RecordData> recods)
        {
            List<StructHelper<ILogsModuleExt, long[]>> filters = new List<StructHelper<ILogsModuleExt, long[]>>();
            var mods = recods.Select(r => r.Module).Distinct();
            foreach (var mod in mods)
            {
                // Rescans all records for each module, so each array keeps the records' input
                // order; empty input yields an empty result.
                filters.Add(new StructHelper<ILogsModuleExt, long[]>(mod, recods.Where(r => r.Module == mod).Select(r => r.IndexFromModule).ToArray()));
            }
            return filters.ToArray();
        }
    }
}
