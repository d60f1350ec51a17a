/*
 * Builds a module's line index list from its map of codes to lines, keeping only the given codes
 * when any are passed, and sorts it as the base class requires.
 */
using System.Linq;
using HistoryBrowserProxy.Interface;

namespace HistoryBrowserProxy.Model.Logs
{
    public class LinesCodeFilterInfo : LinesBaseFilter
    {
        public override long[] IdxLines { get; protected set; }

        /// <summary>
        /// Описание : Конструктор инициализации
        /// </summary>
        public LinesCodeFilterInfo(ILogsModuleExt module, string[] filterCodes = null) : base(module)
        {
            if (Module != null && Module.MapCodes != null)
            {
                // A null filterCodes takes every code; an empty array yields no lines.
                if (filterCodes != null)
                    IdxLines = Module.MapCodes.Where(mc => filterCodes.Contains(mc.Key)).SelectMany(mc => mc.Value).OrderBy(v => v).ToArray();
                else
                    IdxLines = Module.MapCodes.SelectMany(mc => mc.Value).OrderBy(v => v).ToArray();
            }
            else
                IdxLines = new long[0];
        }
    }
}
