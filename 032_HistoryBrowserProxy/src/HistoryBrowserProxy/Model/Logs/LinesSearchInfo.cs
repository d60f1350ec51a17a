/*
 * Holds a given index list for one module and merges several filter lists module by module, either
 * intersecting or uniting their indexes.
 */
using System.Linq;
using HistoryBrowserProxy.Interface;

namespace HistoryBrowserProxy.Model.Logs
{
    public class LinesSearchInfo : LinesBaseFilter
    {
        public override long[] IdxLines { get; protected set; }

        /// <summary>
        /// Описание : Конструктор инициализации
        /// </summary>
        public LinesSearchInfo(ILogsModuleExt module, long[] idxLines) : base(module)
        {
            // The array is kept as given, neither copied nor sorted.
            IdxLines = idxLines;
        }

        /// <summary>
        /// Описание : Объединение фильтров по модуля (филтер строк строк по расширению)
        /// </summary>
        public static LinesBaseFilter[] Merge(bool isFilter = true, params LinesBaseFilter[][] list)
        {
            // Null lists are skipped; with none left the result is null, and a single remaining
            // list is returned unchanged.
            var countList = list != null? list.Where(l => l != null).Count() : 0;

            if (countList == 0)
                return null;
            if (countList == 1)
                return list.Where(l => l != null).First();

            var modulesUniq = list.Where(l => l != null).SelectMany(l => l == null? new LogsModule[0] : l.Select(f => f.Module)).Distinct().ToArray();

            // Modules whose filters drop out or end up with no indexes are removed from the
            // result.
            return modulesUniq.Select(m =>
            {
                var modMerge = list.SelectMany(l => l == null? new LinesBaseFilter[0] : l.Where(f => f.Module == m)).ToArray();
                var count = list.Where(l => l != null).Count();
                if (isFilter)
                {
                    // A module must appear in each non-null list to survive intersection; for
                    // example, [1,3,5] and [3,5,7] give [3,5], kept in the first filter's order.
                    if (modMerge.Length == count ) 
                        return new LinesSearchInfo(m, modMerge.SelectMany(f => f.IdxLines).Distinct().Where(idx => modMerge.All(f2 => f2.IdxLines.Contains(idx))).ToArray());
                    else
                        return null;
                }
                else
                {
                    // Distinct keeps the input order, so the union is re-sorted here.
                    return new LinesSearchInfo(m, modMerge.SelectMany(f => f.IdxLines).Distinct().OrderBy(idx => idx).ToArray());
                }

            }).Where(l => l != null && l.IdxLines.Any()).ToArray();
        }
    }

}
