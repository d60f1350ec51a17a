/*
 * Precomputes a table of evenly spaced positions across the combined lines of several modules or
 * filters, each paired with the tick value LogsCombinator.GetTicksAndModulesByPosition returns for
 * it. GetInfoSearch then uses the table to clamp a tick search range to the entries around a
 * requested position.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using HistoryBrowserProxy.Interface;

namespace HistoryBrowserProxy.Model.Logs
{
    public class FillLinesPositionsBuffer
    {
        /// <summary>
        /// Описание : конструктор
        /// </summary>
        public FillLinesPositionsBuffer(int countBuffer, ILogsModuleExt[] modules)
        {
            decimal countLines = modules.Sum(m => m.CountFileLines);

            // The table never has more entries than there are lines; with no lines or a
            // non-positive count it stays empty.
            if (countBuffer > countLines)
                countBuffer = (int) countLines;
            if (countBuffer <= 0)
            {
                _buffer = new StructHelper<double, long>[0];
                return;
            }

            // Example: 1000 lines and 10 entries give a step of 1, so entries sit at positions 0,
            // 1, up to 9.
            var step = (double)(countLines / (decimal)countBuffer) / 100;
            _buffer = new StructHelper<double, long>[countBuffer];

            Parallel.ForEach(_buffer, (bItem, loopState, index) =>
            {
                // The new entry goes into the array before its fields are set, so the values
                // filled in afterwards end up in the stored object; each index is written by
                // exactly one iteration.
                bItem = new StructHelper<double, long>(0d, 0L);
                _buffer[index] = bItem;
                bItem.Val1 = Math.Round(step * index, 2);
                long count;
                StructHelper<ILogsModuleExt, long>[] indexes;
                bItem.Val2 = LogsCombinator.GetTicksAndModulesByPosition(bItem.Val1, 1, null, out count, out indexes, modules, null, null);
            });
        }
        /// <summary>
        /// Описание : конструктор
        /// </summary>
        public FillLinesPositionsBuffer(int countBuffer, LinesBaseFilter[] mapSearch)
        {
            decimal countLines = mapSearch.Sum(m => (decimal)m.IdxLines.Count());

            if (countBuffer > countLines)
                countBuffer = (int)countLines;
            if (countBuffer == 0)
            {
                _buffer = new StructHelper<double, long>[0];
            }
            else
            {
                var step = (double)(countLines / (decimal)countBuffer) / 100;
                _buffer = new StructHelper<double, long>[countBuffer];
                Parallel.ForEach(_buffer, (bItem, loopState, index) =>
                {
                    bItem = new StructHelper<double, long>(0d, 0L);
                    _buffer[index] = bItem;
                    bItem.Val1 = Math.Round(step * index, 2);
                    long count;
                    StructHelper<LinesBaseFilter, long>[] indexes;
                    bItem.Val2 = LogsCombinator.GetTicksAndModulesByPosition(bItem.Val1, 1, null, out count, out indexes, mapSearch, null, null);
                });
            }
        }
        
        /// <summary>
        /// Entries are in ascending position order, because each position is the step times its
        /// index.
        /// </summary>
        private StructHelper<double, long>[] _buffer;        

        /// <summary>
        /// Описание : Поиск интервала (с измененим реалельные границы тиков)
        /// </summary>
        public void GetInfoSearch(double pos, ref long dtMin, ref long dtMax)
        {
            // Example: with entries at 0, 1 and 2 and pos 1.5, dtMin takes the tick at 1 and dtMax
            // the tick at 2; an exact hit uses one entry for both, and a bound with no entry on
            // its side stays unchanged.
            var b = _buffer.Where(_=>_.Val1<=pos).LastOrDefault();

            if (b != null)
                dtMin = b.Val2;
            b = _buffer.Where(_ => _.Val1 >= pos).FirstOrDefault();
            if (b != null)
                dtMax = b.Val2;
        }
    }
}
