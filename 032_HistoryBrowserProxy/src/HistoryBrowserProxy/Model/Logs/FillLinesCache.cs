/*
 * Remembers one position, the tick value found there and the module set it was found for, and
 * later uses them to narrow a tick search range for a new position over the same modules. SaveInfo
 * and Reset write under a lock, and GetInfoSearch reads under the same lock before adjusting the
 * caller's bounds outside it.
 */
using System.Linq;

namespace HistoryBrowserProxy.Model.Logs
{
    public class FillLinesCache
    {
        private object _syncInfo = new object();

        public double? Pos { get; private set; }

        public string[] Modules { get; private set; }

        public long? DtCur { get; private set; }

        public FillLinesCache Copy()
        {
            return new FillLinesCache {Pos = Pos, DtCur = DtCur, Modules = Modules};
        }

        public void Reset()
        {
            lock (_syncInfo)
            {
                Pos = null;
                DtCur = null;
                Modules = null;
            }
        }

        public void SaveInfo(double pos, long dtCur, string[] modules)
        {
            lock (_syncInfo)
            {
                Pos = pos;
                DtCur = dtCur;
                // The modules array is copied, so later changes to the caller's array don't alter
                // the cached set.
                Modules = modules.ToArray();
            }
        }

        public void GetInfoSearch(double pos, ref long dtMin, ref long dtMax, string[] modules)
        {
            double? cachePos;
            long? cacheDtCur;
            bool isEquals = true;

            lock (_syncInfo)
            {
                cachePos = Pos;
                cacheDtCur = DtCur;

                // Sets match when their lengths are equal and every requested module is found in
                // the cached one; order doesn't matter.
                if (Modules != null && modules != null && Modules.Length == modules.Length)
                {
                    foreach (var m in modules)
                    {
                        isEquals = Modules.Contains(m);

                        if (!isEquals)
                            break;
                    }
                }
                else
                {
                    // A null on only one side, or differing lengths, means no match; two nulls
                    // count as a match.
                    isEquals = Modules == null && modules == null;
                }
            }
            if (isEquals && cachePos.HasValue && cacheDtCur.HasValue)
            {
                // Example: cached position 40 with tick 1000; a search at 55 raises dtMin to 1000,
                // while one at 40 or below lowers dtMax to 1000 if it was above.
                if (pos > cachePos.Value)
                {
                    if (dtMin < cacheDtCur.Value)
                        dtMin = cacheDtCur.Value;
                }
                else
                {
                    if (dtMax > cacheDtCur.Value)
                        dtMax = cacheDtCur.Value;

                }
            }
        }
    }
}
