/*
 * Base for a per-module list of sorted line indexes, exposing the tick times of the first and last
 * listed lines and page-sized slices of the list. Subclasses supply IdxLines; the tick properties
 * read time values through the module's GetMapValues and cache them.
 */
using System.Linq;
using HistoryBrowserProxy.Interface;

namespace HistoryBrowserProxy.Model.Logs
{
    public abstract class LinesBaseFilter
    {
        /// <summary>
        /// Описание : Методы работы с цепочкой фильтраций
        /// </summary>
        private long _firstTicks = -1;
        /// <summary>
        /// -1 marks a tick value not yet read; once set, it isn't refreshed, even if IdxLines is
        /// replaced.
        /// </summary>
        private long _lastTicks = -1;

        /// <summary>
        /// Описание : Конструктор инициализации
        /// </summary>
        public LinesBaseFilter(ILogsModuleExt module)
        {
            Module = module;
        }

        /// <summary>
        /// Описание : Ticks первой записи файлового списка (класса обертки)
        /// </summary>
        public long FirstTicks
        {
            get
            {
                if (_firstTicks < 0)
                {
                    // Without a module or lines the value is stored as 0, so the check isn't
                    // repeated on later reads.
                    if (Module != null && IdxLines != null && IdxLines.Any())
                    {
                        // With IdxLines sorted, the first index is the lowest line number.
                        _firstTicks = Module.GetMapValues(IdxLines.First(), 1, MapItemType.Time)[0];
                    }
                    else
                        _firstTicks = 0;
                }

                return _firstTicks;
            }
        }

        /// <summary>
        /// Описание : Ticks последней записи файлового списка (класса обертки)
        /// </summary>
        public long LastTicks
        {
            get
            {
                if (_lastTicks < 0)
                {
                    if (Module != null && IdxLines != null && IdxLines.Any())
                    {
                        _lastTicks = Module.GetMapValues(IdxLines.Last(), 1, MapItemType.Time)[0];
                    }
                    else
                        _lastTicks = 0;
                }

                return _lastTicks;
            }
        }

        public ILogsModuleExt Module { get; private set; }

        /// <summary>
        /// Описание : Номера строк для отображения, должны быть отсортированы
        /// </summary>
        public abstract long[] IdxLines { get; protected set; }

        /// <summary>
        /// Returns up to count indexes starting at pos; a start past the end or a non-positive
        /// count gives an empty array.
        /// </summary>
        public long[] GetIdxLines(int pos, int count)
        {
            long[] items;
            int idx;

            if (pos >= IdxLines.Count() || count <= 0)
                return new long[0];

            idx = pos + count - 1;
            // Example: with 5 indexes, pos 3 and count 4 give idx 6, so count is cut to 2 and
            // items holds the indexes at 3 and 4.
            if (idx >= IdxLines.Count())
                count = IdxLines.Count() - pos;

            items = new long[count];

            for (var i = 0; i < count; i++)
            {
                items[i] = IdxLines[pos];
                pos++;
            }

            return items;
        }
    }
}
