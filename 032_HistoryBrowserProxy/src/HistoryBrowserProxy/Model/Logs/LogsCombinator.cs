/*
 * Turns a scroll position over one or more log modules, or over filters that pick lines out of
 * them, into a page of lines. Positions are line counts divided by 100, so 2.50 stands for 250
 * lines of the combined, time-merged view. GetTicksAndModulesByPosition first skips whole blocks
 * of modules that come before the target line, then bisects over time ticks until the summed
 * per-module line numbers reach that line. The GetLines variants call it, merge each module's
 * candidate lines by time stamp, skip the leftover offset and build one item per row in parallel
 * through a caller-supplied factory. GetPositionByDateTime maps a time back to a position,
 * SearchTextRegex collects regex matches per module or filter, and SaveByFormat writes a module
 * tree out as re-indented text files. An optional isBreak callback is polled to abandon long work,
 * and FillLinesCache and FillLinesPositionsBuffer may change the time bounds before the bisection
 * starts.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;
using HistoryBrowserProxy.EnumTypes;
using System.Text.RegularExpressions;
using HistoryBrowserProxy.Interface;
using BrineLia;

namespace HistoryBrowserProxy.Model.Logs
{
    /// <summary>
    /// Every member is static, so each call gets its modules, filters, cache and cancellation
    /// callback as arguments.
    /// </summary>
    public class LogsCombinator
    {
        /// <summary>
        /// Поиск строк в регулярном выжатнии
        /// </summary>
        public static LinesSearchInfo[] SearchTextRegex(Regex regex, Func<bool> isBreak, LinesBaseFilter[] filters = null, params ILogsModuleExt[] LModule)
        {
            // A null regex yields an empty array rather than an exception; null filters together
            // with null modules fall through both branches and also return an empty array.
            if (regex != null)
            {
                // Replacing a null callback with one that always returns false lets the rest of
                // the method and the module searches call isBreak() without null checks.
                if (isBreak == null)
                    isBreak = () => { return false; };
                List<LinesSearchInfo> res = new List<LinesSearchInfo>();
                //если указаны фильтры брать в приоритете их
                if (filters != null)
                {
                    // Filters take precedence over LModule: when both are given the module list is
                    // ignored, and each filter searches only its own IdxLines within its module.
                    foreach (var f in filters)
                    {
                        // Cancellation between filters discards everything found so far and
                        // returns an empty array, not a partial result.
                        if (isBreak())
                            return new LinesSearchInfo[0];
                        var lines = f.Module.GetLinesSearchRegex(regex, isBreak, f.IdxLines);
                        // Only filters with at least one match get an entry, so the result can be
                        // shorter than the input.
                        if (lines != null && lines.Any())
                        {
                            res.Add(new LinesSearchInfo(f.Module, lines));
                        }
                    }
                }
                else if (LModule != null)
                {
                    // In this branch isBreak is only handed down to each module's search; there is
                    // no check between modules, so every module is still visited after
                    // cancellation and each one decides how to react to it.
                    foreach (var m in LModule)
                    {
                        var lines = m.GetLinesSearchRegex(regex, isBreak);
                        if (lines != null && lines.Any())
                        {
                            res.Add(new LinesSearchInfo(m, lines));
                        }
                    }
                }
                return res.ToArray();
            }
            else
                return new LinesSearchInfo[0];
        }







        static object SynkSearch = new object();


        /// <summary>
        /// Получить позицию в долях (десятки.сотые) опередленное по имеющимся совпадениям фильтров
        /// </summary>
        public static double GetPositionByDateTime(DateTime dateSearch, ILogsModuleExt[] AllModules = null, LinesBaseFilter[] mapSearch = null)
        {
            // Running total of lines that lie before dateSearch across all filters or modules; the
            // parallel workers below all add to it, which is why every update goes through
            // Interlocked.Add.
            long posCur = 0;
            //поиск только по которуму фильтру, -> считаем что требуется сместиться к нему
            if (mapSearch != null && mapSearch.Any())
            {
                //берем все фильтра, время старта которого меньше искомого
                mapSearch = mapSearch.Where(ms => ms.FirstTicks <= dateSearch.Ticks).ToArray();
                //в каждом фильтре ищем кол-во до времени
                Parallel.ForEach(mapSearch, (mod) =>
                    {
                        // res is a line number in the whole module file, found with
                        // MoreOrLeftEquals alignment; the code below converts it into how many of
                        // this filter's own lines come before it. A result of -1 leaves this
                        // filter out of the total.
                        var res = mod.Module.SearchNumLineByTimeTicks(dateSearch.Ticks, ESearchAlign.MoreOrLeftEquals);
                        if (res > -1)
                        {
                            int imin = 0;
                            // The bisection relies on IdxLines being in ascending order of module
                            // line numbers.
                            int imax = mod.IdxLines.Count() - 1;
                            int imid = 0;
                            int i_idx = 0;

                            #region  ДИХОТОМИЯ
                            //проверка максимального = быстрая

                            if (imax > -1 && res <= mod.IdxLines.ElementAt(imax))
                            {
                                // continue search while [imin,imax] interval is greater than 2 elements
                                while (imax >= imin)
                                {
                                    // calculate the midpoint for roughly equal partition
                                    imid = imin + (imax - imin) / 2;
                                    // i_idx starts at 0, so the loop stops when the same midpoint
                                    // comes up twice, at once when only one or two entries exist,
                                    // and the forward scan below finishes the job. Example with
                                    // IdxLines {3,10,20,40} and res 15: i_idx goes 1, 2, 1, then
                                    // stops; the scan moves it to 2, the number of filter lines
                                    // below 15.
                                    if (imid == i_idx)
                                        break;
                                    else
                                        i_idx = imid;
                                    // determine which subarray to search
                                    if (mod.IdxLines.ElementAt(i_idx) == res)
                                    {
                                        // An exact hit means exactly i_idx filter lines come
                                        // before res, and the scan below leaves i_idx unchanged.
                                        break;
                                    }
                                    else if (mod.IdxLines.ElementAt(i_idx) < res) {
                                        // change min index to search upper subarray
                                        imin = i_idx;
                                    }
                                    else {
                                        // change max index to search lower subarray
                                        imax = i_idx;

                                    }

                                }
                            #endregion
                                // Steps forward to the first filter entry not below res; that
                                // index equals the count of filter lines strictly before res.
                                while (mod.IdxLines.ElementAt(i_idx) < res && i_idx < mod.IdxLines.Count())
                                {
                                    i_idx++;
                                }
                                // The return ends only this filter's delegate; the other parallel
                                // workers carry on.
                                Interlocked.Add(ref posCur, i_idx);
                                return;
                            }
                            else
                            {
                                // Here res lies past the filter's last entry, so every filter line
                                // counts and imax + 1 is the filter's length; an empty filter
                                // gives 0 and adds nothing.
                                imax++;

                                if (imax > 0)
                                {
                                    Interlocked.Add(ref posCur, imax);
                                }
                            }
                        }
                    }
                    );
            }
            else if (AllModules != null && AllModules.Any())
            {
                // Without filters every line of a module is counted, so each module adds its raw
                // line number at dateSearch.
                Parallel.ForEach(AllModules, (mod, loopState) =>
                    {
                        var res = mod.SearchNumLineByTimeTicks(dateSearch.Ticks, ESearchAlign.MoreOrLeftEquals);
                        if (res > -1)
                            Interlocked.Add(ref posCur, res);
                    });
            }
            return (double)posCur / 100;
        }




        /// <summary>
        /// Maps a position to a time tick on the modules' combined timeline. It returns that tick,
        /// fills filteredModulesPostition with each module that still has lines from that tick on,
        /// paired with its starting line, and sets offSet to how many lines of the merged order
        /// must still be skipped past the tick. On bad input or cancellation it returns 0 with
        /// offset 0 and an empty module list.
        /// </summary>
        public static long GetTicksAndModulesByPosition(double pos, int count, Func<bool> isBreak, out long offSet, out StructHelper<ILogsModuleExt, long>[] filteredModulesPostition, ILogsModuleExt[] modules, FillLinesCache cache = null, FillLinesPositionsBuffer posBuffer = null)
        {
            if (isBreak == null)
                isBreak = () => { return false; };
            long res = 0;
            offSet = 0;
            filteredModulesPostition = new StructHelper<ILogsModuleExt, long>[0];
            // A negative pos, a non-positive count or no modules leaves those defaults in place.
            if (modules != null && modules.Any() && pos >= 0 && count > 0)
            {
                //определяем кол-во строк
                decimal SumLines = modules.Sum(m => (decimal)m.CountFileLines);
                if (SumLines < 0)
                    SumLines = 0;
                // posCur is the target line number: position 1.237 gives 123.7, rounded to 124,
                // and pos is reset to 1.24 so that it matches and serves as the cache key below.
                decimal posCur = Math.Round((decimal)pos * 100, 0);
                pos = Math.Round((double)posCur / 100, 2);
                // Clamps the start so that a full page of count lines still fits before the end;
                // with 500 lines and count 50, any position past 4.50 starts at line 450. When
                // there are fewer lines than count the start is only kept within the total.
                if (SumLines - count >= 0 && posCur > SumLines - count)
                    posCur = SumLines - count;
                else if (posCur > SumLines)
                    posCur = SumLines;
                //берем  (порядок не важен для целевых файлов)
                var orderedModules = modules.OrderBy(m => m.DtStart).ToArray();
                long dtCur = 0;
                //берем дипозон
                modules = new LogsModule[0];

                if (isBreak())
                    return 0;

                foreach (var mod in orderedModules)
                {
                    var lModules = orderedModules.Where(m => m.DtStart >= mod.DtStart && m.DtStart <= mod.DtEnd);
                    DateTime maxDtEnd = lModules.Max(m => m.DtEnd);
                    var lastModules = orderedModules.Where(m => m.DtStart >= mod.DtStart && m.DtStart <= maxDtEnd).ToArray();
                    // Once a block has been taken, later blocks are added without the position
                    // test until the selected modules hold more than count lines past posCur, so a
                    // full page can be read from them.
                    if (modules.Any() || posCur <= lastModules.Sum(m => m.CountFileLines))
                    {
                        modules = modules.Union(lastModules).Distinct().ToArray();
                        SumLines = modules.Sum(m => (decimal)m.CountFileLines);
                        if (SumLines - posCur > count)
                            break;
                        else
                        {
                            continue;
                        }
                    }
                    // Only mod's own lines are removed, so each skipped module is subtracted
                    // exactly once, on its own pass.
                    SumLines -= mod.CountFileLines;
                    posCur -= mod.CountFileLines;
                }
                // The bisection range runs from the earliest start to the latest end among the
                // selected modules.
                long dtBegin = modules.Min(m => m.DtStart.Ticks);
                long dtEnd = modules.Max(m => m.DtEnd.Ticks);
                dtCur = 0;
                //смещения
                if (posBuffer != null)
                {
                    // The position buffer and the cache take the bounds by ref, so whatever they
                    // leave in dtBegin and dtEnd is the range the bisection starts with; the cache
                    // key uses the paths of all ordered modules, not just the selected ones.
                    posBuffer.GetInfoSearch(pos, ref dtBegin, ref dtEnd);
                }
                if (cache != null)
                {
                    //проверяем данные (чтобы не дергать поиск линий)
                    cache.GetInfoSearch(pos, ref dtBegin, ref dtEnd, orderedModules.Select(m => m.LogsPath).ToArray());
                }

                // One pair per selected module: Val1 is the module and Val2 receives its line
                // number at the current dtCur on each pass.
                var modTimes = modules.Select(m => new StructHelper<ILogsModuleExt, long>(m, 0)).ToArray();
                long val = 0;
                long delta = 0;
                do
                {
                    if (isBreak())
                        return 0;
                    // Each pass halves the tick range: the summed line numbers at dtCur are
                    // compared with posCur and the half that must hold the target line is kept.
                    delta = dtEnd - dtBegin;
                    dtCur = dtBegin + delta / 2;

                    Parallel.ForEach(modTimes, (x, loopState) =>
                    {
                        var v = x.Val1.SearchNumLineByTimeTicks(dtCur, ESearchAlign.MoreOrLeftEquals);
                        // A module with no line at dtCur (-1) counts as 0 lines before it.
                        x.Val2 = v > -1 ? v : 0;
                    });
                    val = modTimes.Sum(s => s.Val2);
                    if (val < posCur)
                        dtBegin = dtCur;
                    else
                        dtEnd = dtCur;
                    // At a width below two ticks the range cannot be split further. If the count
                    // is still above the target, the next pass is forced onto dtBegin with a
                    // zero-width range; otherwise the target lies among lines that share one tick,
                    // the loop stops, and the gap is left to offSet.
                    if (delta < 2)
                    {
                        if (val > posCur)
                        {
                            dtCur = dtBegin;
                            dtEnd = dtCur;
                        }
                        else
                            break;
                    }
                } while (Math.Abs(val - posCur) > 0);// - (считаем что точность не абсолютная равна)
                if (cache != null)
                {
                    // Stores the found tick under the rounded pos and the full list of module
                    // paths, so a later GetInfoSearch call for the same pos and paths can supply
                    // it.
                    cache.SaveInfo(pos, dtCur, orderedModules.Select(m => m.LogsPath).ToArray());
                }
                // offSet is zero after an exact hit and positive when the search stopped inside
                // lines sharing one tick. Example: target 50, 48 lines precede tick t and 5 lines
                // share t, so val is 48 and offSet is 2.
                offSet = (long)posCur - val;
                // Modules whose line number at the tick already equals their line count have
                // nothing left to show and are left out.
                filteredModulesPostition = modTimes.Where(m => m.Val2 < m.Val1.CountFileLines).ToArray();
                res = dtCur;
            }

            return res;
        }

        /// <summary>
        /// Filter variant of the search above. Positions count only the lines each filter keeps in
        /// IdxLines, and at every probed tick each filter's count is derived from its module's line
        /// number at that tick. Output pairs hold the filter and the index in its IdxLines where
        /// reading starts.
        /// </summary>
        public static long GetTicksAndModulesByPosition(double pos, int count, Func<bool> isBreak, out long offSet, out StructHelper<LinesBaseFilter, long>[] filteredLBFilterPostition, LinesBaseFilter[] mapSearch,
            FillLinesCache cache = null, FillLinesPositionsBuffer posBuffer = null)
        {
            if (isBreak == null)
                isBreak = () => { return false; };
            long res = 0;
            offSet = 0;
            filteredLBFilterPostition = new StructHelper<LinesBaseFilter, long>[0];
            if (mapSearch != null && mapSearch.Any() && pos >= 0 && count > 0)
            {
                //определяем кол-во строк
                decimal SumLines = mapSearch.Sum(m => (decimal)m.IdxLines.Count());
                if (SumLines < 0)
                    SumLines = 0;
                decimal posCur = Math.Round((decimal)pos * 100, 0);
                // pos becomes posCur / 100, so 1.237 turns into 1.24 here as well and is used only
                // as the cache key.
                pos = (double)posCur / 100;
                if (SumLines - count >= 0 && posCur > SumLines - count)
                    posCur = SumLines - count;
                else if (posCur > SumLines)
                    posCur = SumLines;
                //берем  (порядок не важен для целевых файлов)
                var orderedFilters = mapSearch.OrderBy(m => m.FirstTicks).ToArray();
                long dtCur = 0;
                //берем дипозон
                mapSearch = new LinesBaseFilter[0];

                if (isBreak != null && isBreak.Invoke())
                    return 0;

                foreach (var mod in orderedFilters)
                {
                    var lModules = orderedFilters.Where(m => m.FirstTicks >= mod.FirstTicks && m.FirstTicks <= mod.LastTicks);
                    long maxTicks = lModules.Max(m => m.LastTicks);
                    var lastModules = orderedFilters.Where(m => m.FirstTicks >= mod.FirstTicks && m.FirstTicks <= maxTicks).ToArray();
                    if (mapSearch.Any() || posCur <= lastModules.Sum(m => m.IdxLines.Count()))
                    {
                        mapSearch = mapSearch.Union(lastModules).Distinct().ToArray();
                        SumLines = mapSearch.Sum(m => (decimal)m.IdxLines.Count());
                        if (SumLines - posCur > count)
                            break;
                        else
                        {
                            continue;
                        }
                    }
                    SumLines -= mod.IdxLines.Count();
                    posCur -= mod.IdxLines.Count();
                }
                long dtBegin = mapSearch.Min(m => m.FirstTicks);
                // dtBeginStart keeps the lower bound from before the cache can move it; the
                // one-tick fallback below goes back to it.
                long dtBeginStart = dtBegin;
                long dtEnd = mapSearch.Max(m => m.LastTicks);
                if (cache != null)
                {
                    // Several filters can share one module, so the module paths are de-duplicated
                    // for the cache key.
                    cache.GetInfoSearch(pos, ref dtBegin, ref dtEnd, orderedFilters.Select(m => m.Module.LogsPath).Distinct().ToArray());
                }
                dtCur = 0;
                var modTimes = mapSearch.Select(m => new StructHelper<LinesBaseFilter, long>(m, 0)).ToArray();
                long val = 0;
                long delta = 0;
                do
                {
                    if (isBreak != null && isBreak.Invoke())
                        return 0;
                    delta = dtEnd - dtBegin;
                    dtCur = dtBegin + delta / 2;
                    val = 0;
                    // For each filter it finds the module line j at dtCur, then counts the
                    // filter's IdxLines below j with the same bisection and forward scan as
                    // GetPositionByDateTime. If j lies past the last entry, every filter line
                    // counts; if the module has no line there, the filter counts 0.
                    Parallel.ForEach(modTimes, v =>
                    {
                        var j = v.Val1.Module.SearchNumLineByTimeTicks(dtCur, ESearchAlign.MoreOrLeftEquals);
                        if (j > -1)
                        {
                            int imin = 0;
                            int imax = v.Val1.IdxLines.Count() - 1;
                            int imid = 0;
                            int i_idx = 0;
                            #region  ДИХОТОМИЯ
                            //проверка максимального = быстрая
                            if (imax > -1 && j <= v.Val1.IdxLines.ElementAt(imax))
                            {
                                // continue search while [imin,imax] interval is greater than 2 elements
                                while (imax >= imin)
                                {
                                    // calculate the midpoint for roughly equal partition
                                    imid = imin + (imax - imin) / 2;
                                    if (imid == i_idx)
                                        break;
                                    else
                                        i_idx = imid;
                                    // determine which subarray to search
                                    if (v.Val1.IdxLines.ElementAt(i_idx) == j)
                                    {
                                        break;
                                    }
                                    else if (v.Val1.IdxLines.ElementAt(i_idx) < j)
                                    {
                                        // change min index to search upper subarray
                                        imin = i_idx;
                                    }
                                    else
                                    {
                                        // change max index to search lower subarray
                                        imax = i_idx;

                                    }
                                }
                            #endregion
                                while (v.Val1.IdxLines.ElementAt(i_idx) < j && i_idx < v.Val1.IdxLines.Count())
                                {
                                    i_idx++;
                                }
                                v.Val2 = i_idx;
                            }
                            else
                            {
                                // imax + 1 is the filter's whole length, so the filter is later
                                // left out of filteredLBFilterPostition because its start index
                                // equals its count.
                                imax++;

                                v.Val2 = imax;
                            }
                        }
                        else
                            v.Val2 = 0;
                    }
                    );
                    val = modTimes.Sum((s) => s.Val2);
                    if (val < posCur)
                        dtBegin = dtCur;
                    else
                        dtEnd = dtCur;
                    if (delta < 2)
                    {
                        if (val > posCur)
                        {
                            // If the sum is still above the target and dtCur already equals
                            // dtBegin, the lower bound is reset to dtBeginStart, reopening the
                            // range below the start the cache provided.
                            if (dtCur != dtBegin)
                            {
                                dtCur = dtBegin;
                                dtEnd = dtCur;
                            }
                            else dtBegin = dtBeginStart;
                        }
                        else
                            break;
                    }
                } while (Math.Abs(val - posCur) > 0);// - (считаем что точность не абсолютная равна)
                if (cache != null)
                {
                    cache.SaveInfo(pos, dtCur, orderedFilters.Select(m => m.Module.LogsPath).Distinct().ToArray());
                }
                // offSet and the returned filters have the same meaning as in the module variant,
                // with Val2 being the first IdxLines index to read.
                offSet = (long)posCur - val;
                filteredLBFilterPostition = modTimes.Where(m => m.Val2 < m.Val1.IdxLines.Count()).ToArray();
                res = dtCur;
            }

            return res;
        }
        /// <summary>
        /// Получить строки по карте задействованных модулей
        /// </summary>
        public static T[] GetLines<T>(Func<string, double, double, ILogsModuleExt, long, T> funcCreator, int count, double pos, Func<bool> isBreak, FillLinesCache cache = null, FillLinesPositionsBuffer posBuffer = null, ILogsModuleExt[] AllModules=null, params LinesBaseFilter[] mapSearch)
        {
            // Same as the overload below, with the timing text discarded.
            string info;
            return GetLines<T>(funcCreator, count, pos, isBreak, out info, cache, posBuffer, AllModules,  mapSearch);
        }


        /// <summary>
        /// Получить строки по карте задействованных модулей
        /// </summary>
        public static T[] GetLines<T>(Func<string, double, double, ILogsModuleExt,long, T> funcCreator, int count, double pos, Func<bool> isBreak,out string info,FillLinesCache cache=null,FillLinesPositionsBuffer posBuffer=null, ILogsModuleExt[] AllModules = null, params LinesBaseFilter[] mapSearch)
        {
            T[] res = new T[0];
            info = "";
            // Requires a factory, a positive count, a non-negative pos and at least one filter;
            // otherwise an empty array with empty info is returned. AllModules may be null.
            if (funcCreator != null && count > 0 && mapSearch!=null && mapSearch.Any() && pos >= 0)
            {
                long offSet = 0;
                StructHelper<LinesBaseFilter, long>[] modulesPos = new StructHelper<LinesBaseFilter, long>[0];
                Stopwatch w = new Stopwatch();
                w.Start();
                var tNum = GetTicksAndModulesByPosition(pos, count, isBreak, out offSet, out modulesPos, mapSearch, cache, posBuffer);
                w.Stop();
                // info collects the elapsed milliseconds of each phase.
                info = string.Format("Нашел позицию за {0} милисекунд", w.Elapsed.TotalMilliseconds);
                if (isBreak != null && isBreak.Invoke())
                {
                    return new T[0];
                }
                w.Reset();
                w.Start();
                // Each filter reads up to count + offSet lines from its start, so that after
                // skipping offSet lines of the merged order a full page remains even when every
                // row comes from one filter.
                long sumOffsetCount = count + offSet;
                var modViewDict = new Dictionary<LinesBaseFilter, List<StructHelper<int, StructHelper<LinesBaseFilter, long, long>>>>();
                modulesPos.AsParallel().
                    //все строки нужны
                    SelectMany(m =>
                    {
                        // idxs are the module line numbers of the filter's kept lines, starting at
                        // its computed index; timeLines are their time stamps in the same order.
                        var idxs = m.Val1.GetIdxLines((int)m.Val2, (int)sumOffsetCount);
                        var timeLines = m.Val1.Module.GetMapValues((IEnumerable<long>)idxs, MapItemType.Time);
                        //для параллеьных потоков блокируется возможность получения времени из строк, позтому учитываем кол-во 
                        if (idxs.Length != timeLines.Length)
                            return new StructHelper<LinesBaseFilter, long, long>[0];
                        // A filter whose time lookup returned a different number of values gives
                        // no rows at all; otherwise each line number is paired with its time by
                        // position j.
                        return idxs.Select((l, j) => new StructHelper<LinesBaseFilter, long, long>(m.Val1, l, timeLines[j]));
                    }).ToArray()
                    .OrderBy(m => m.Val1.FirstTicks).OrderBy(m => m.Val3)
                    .ForEach((m, i) =>
                    {
                        // OrderBy is stable, so sorting by FirstTicks and then by time leaves rows
                        // with equal times in filter start order. The merged index i picks the
                        // window [offSet, offSet + count), and i - offSet becomes the row's output
                        // slot. Example: offSet 2 and count 3 keep merged rows 2, 3 and 4 as slots
                        // 0, 1 and 2.
                        if (i >= offSet && i < sumOffsetCount)
                        {
                            if (!modViewDict.ContainsKey(m.Val1))
                                modViewDict.Add(m.Val1, new List<StructHelper<int, StructHelper<LinesBaseFilter, long, long>>>());
                            // Rows are grouped per filter so that each filter's messages can be
                            // fetched in one call below; each entry keeps the output slot and the
                            // filter, module line and time.
                            modViewDict[m.Val1].Add(new StructHelper<int, StructHelper<LinesBaseFilter, long, long>>((int)(i - offSet), m));
                        }
                    });
                w.Stop();
                info = info + string.Format(", подготовил данные за {0} милисекунд", w.Elapsed.TotalMilliseconds);
                w.Reset();
                w.Start();
                // Sized by the rows actually kept, which can be fewer than count near the end of
                // the data.
                res = new T[modViewDict.Sum(m => m.Value.Count)];

                // mod and stopIdx record the module and first line of a filter whose read came
                // back short, for the Error item returned below.
                ILogsModuleExt mod = null;
                long stopIdx = 0;
                ParallelLoopResult result = Parallel.ForEach(modViewDict, (mod2, loopState) =>
                {
                    // The module line numbers of this filter's rows become index information and
                    // then message texts, in the same order as mod2.Value.
                    var modIdxsPos = mod2.Key.Module.GetMapLinesIndexesInfo(mod2.Value.Select(m => m.Val2.Val2).ToArray());

                    var modLines = mod2.Key.Module.GetMessages(modIdxsPos);
                    // A module is treated as failed when either the index lookup or the
                    // message read returns a different number of items than requested.
                    if (modIdxsPos.Length != mod2.Value.Count || modLines.Length != mod2.Value.Count)
                    {
                        mod = mod2.Key.Module;
                        stopIdx = mod2.Value[0].Val2.Val2;
                        loopState.Stop();
                        return;
                    }
                    // The inner index i is the row's position in mod2.Value and so also in
                    // modLines, while modMap.Val1 is its output slot.
                    ParallelLoopResult resultMod = Parallel.ForEach(mod2.Value, (modMap, loopModState, i) =>
                    {
                        if (isBreak != null && isBreak.Invoke())
                        {
                            loopModState.Stop();
                            return;
                        }
                        // pText is the row's position in the filtered view: pos 2.50 and slot 3
                        // give 2.53.
                        double pText = Math.Round(pos + (modMap.Val1 / 100D), 2);
                        double pSecond = 0;
                        if (AllModules != null)
                        {
                            foreach (var m in AllModules)
                            {
                                if (m == mod2.Key.Module)
                                {
                                    pSecond += ((double)modMap.Val2.Val2 / 100);
                                }
                                else
                                {
                                    long l = m.SearchNumLineByTimeTicks(modMap.Val2.Val3, ESearchAlign.MoreOrRightEquals);
                                    if (l > -1)
                                    {
                                        pSecond += ((double)l / 100);
                                    }
                                }
                            }
                        }
                        else
                        {
                            pSecond = pText;
                        }
                        // Each row has its own slot, so the parallel workers write different array
                        // elements.
                        res[modMap.Val1] = funcCreator(modLines[i], pSecond, pText, mod2.Key.Module, modMap.Val2.Val2);
                    });
                    // A cancelled inner loop also stops the outer loop over filters.
                    if (!resultMod.IsCompleted)
                        loopState.Stop();
                });
                // An incomplete loop means either cancellation, which returns an empty array, or a
                // short read, which returns a single item built from the text Error, pos, and the
                // recorded module and line.
                if (!result.IsCompleted)
                {
                    if (isBreak != null && isBreak.Invoke())
                    {
                        return new T[0];
                    }
                    else
                        return new T[1] { funcCreator("Error", pos, pos, mod, stopIdx) };
                }
                w.Stop();
                info = info + string.Format(", создал данные за {0} милисекунд", w.Elapsed.TotalMilliseconds);
            }
            return res;
        }
        /// <summary>
        /// Получить строки по карте задействованных модулей
        /// </summary>
        public static T[] GetLinesOld<T>(Func<string, double, double, ILogsModuleExt,long, T> funcCreator, int count, double pos, Func<bool> isBreak, out string info, FillLinesCache cache = null, FillLinesPositionsBuffer posBuffer = null,  ILogsModuleExt[] AllModules = null, params LinesBaseFilter[] mapSearch)
        {
            // Same pipeline as the slot-based GetLines for filters, except that the window is cut
            // from the sorted list with an indexed Where, and each filter's rows are gathered by
            // scanning modTimes inside a sequential loop per filter.
            T[] res = new T[0];
            info = "";
            if (funcCreator != null && count > 0 && mapSearch!=null && mapSearch.Any() && pos >= 0)
            {
                long offSet = 0;
                StructHelper<LinesBaseFilter, long>[] modulesPos = new StructHelper<LinesBaseFilter, long>[0];
                Stopwatch w = new Stopwatch();
                w.Start();
                var tNum = GetTicksAndModulesByPosition(pos, count, isBreak, out offSet, out modulesPos, mapSearch, cache, posBuffer);
                w.Stop();
                info = string.Format("Нашел позицию за {0} милисекунд", w.Elapsed.TotalMilliseconds);
                if (isBreak!=null && isBreak.Invoke())
                {
                    return new T[0];
                }
                w.Reset();
                w.Start();
                long sumOffsetCount = count + offSet;
                var modTimes = modulesPos.AsParallel().
                    //все строки нужны
                    SelectMany(m =>
                    {
                        var idxs = m.Val1.GetIdxLines((int)m.Val2, (int)sumOffsetCount);
                        var timeLines = m.Val1.Module.GetMapValues((IEnumerable<long>)idxs, MapItemType.Time);
                        //для параллеьных потоков блокируется возможность получения времени из строк, позтому учитываем кол-во 
                        if (idxs.Length != timeLines.Length)
                            return new StructHelper<LinesBaseFilter, long, long>[0];
                        return idxs.Select((l, j) => new StructHelper<LinesBaseFilter, long, long>(m.Val1, l, timeLines[j]));
                    }).ToList()
                    .OrderBy(m => m.Val1.FirstTicks).OrderBy(m => m.Val3)
                    .Where((m, i) => i >= offSet && i < sumOffsetCount).ToList();
                w.Stop();
                info = info + string.Format(", подготовил данные за {0} милисекунд", w.Elapsed.TotalMilliseconds);
                w.Reset();
                w.Start();
                // Each distinct filter present in the window is read by one parallel worker.
                var mods = modTimes.Select(m=>m.Val1).Distinct().ToArray();
                res = new T[modTimes.Count];
                
                ILogsModuleExt mod = null;
                long stopIdx=0;
                ParallelLoopResult result = Parallel.ForEach(mods, (mod2, loopState) =>
                {
                    // The filter's rows keep their merged order, so modIdxs[i] matches
                    // modLines[i].
                    var modIdxs = modTimes.Where(m=>m.Val1==mod2).ToArray();
                    var modIdxsPos = mod2.Module.GetMapLinesIndexesInfo(modIdxs.Select(m => m.Val2).ToArray());
                    
                    var modLines = mod2.Module.GetMessages(modIdxsPos);
                    if (modIdxsPos.Length != modIdxs.Length || modLines.Length != modIdxs.Length)
                    {
                        mod = mod2.Module;
                        stopIdx = modIdxs[0].Val2;
                        loopState.Stop();
                        return;
                    }
                    for (int i = 0; i < modIdxs.Length; i++)
                    {
                        if (isBreak != null && isBreak.Invoke())
                        {
                            loopState.Stop();
                            return;
                        }
                        // The row's output slot is its position in the windowed list, which gives
                        // the same pText as the slot-based overload.
                        int index = modTimes.IndexOf(modIdxs[i]);
                        double pText = Math.Round(pos + (index / 100D), 2);
                        double pSecond = 0;
                        if (AllModules != null)
                        {
                            foreach (var m in AllModules)
                            {
                                if(m==mod2.Module)
                                {
                                    pSecond += ((double)modIdxs[i].Val2 / 100);
                                }
                                else
                                {
                                    long l = m.SearchNumLineByTimeTicks(modIdxs[i].Val3,ESearchAlign.MoreOrRightEquals);
                                    if (l > -1)
                                    {
                                        pSecond += ((double)l / 100);
                                    }
                                }
                            }
                        }
                        else
                        {
                            pSecond = pText;
                        }
                        res[index] = funcCreator(modLines[i],pSecond, pText, mod2.Module, modIdxs[i].Val2);
                    }
                });
                // Cancellation returns an empty array; any other stop returns the single Error
                // item.
                if (!result.IsCompleted)
                {
                    if (isBreak != null && isBreak.Invoke())
                    {
                        return new T[0];
                    }
                    else
                        return new T[1]{funcCreator("Error",pos,pos,mod,stopIdx)};
                }
                w.Stop();
                info = info + string.Format(", создал данные за {0} милисекунд", w.Elapsed.TotalMilliseconds);
            }
            return res;
        }
        /// <summary>
        /// Получить строки по активной карте и текущей позиции
        /// </summary>
        public static T[] GetLines<T>(Func<string, double, double, ILogsModuleExt,long, T> funcCreator, int count, double pos,  Func<bool> isBreak, FillLinesCache cache = null, FillLinesPositionsBuffer posBuffer = null,  params ILogsModuleExt[] modules)
        {
            string info;
            return GetLines<T>(funcCreator, count, pos, isBreak, out info, cache, posBuffer, modules);
        }
        /// <summary>
        /// Получить строки по активной карте и текущей позиции
        /// </summary>
        public static T[] GetLines<T>(Func<string, double, double, ILogsModuleExt,long, T> funcCreator, int count, double pos, Func<bool> isBreak, out string info, FillLinesCache cache = null, FillLinesPositionsBuffer posBuffer = null, params ILogsModuleExt[] modules)
        {
            // Module variant: positions count every line of each module. It requires a factory, a
            // positive count, a non-negative pos and at least one module, and info reports only
            // the position search time.
            T[] res = new T[0];
            if (isBreak == null)
                isBreak = () => { return false; };
            Stopwatch w = new Stopwatch();
            info = "";
            if (funcCreator != null && count > 0 && modules != null && modules.Any() && pos >= 0)
            {
                long offSet = 0;
                StructHelper<ILogsModuleExt, long>[] modulesPos = new StructHelper<ILogsModuleExt, long>[0];
                w.Start();
                var tNum = GetTicksAndModulesByPosition(pos, count, isBreak, out offSet, out modulesPos, modules, cache, posBuffer);
                w.Stop();
                info = string.Format("Нашел позицию за {0} милисекунд", w.Elapsed.TotalMilliseconds);
                if (isBreak())
                {
                    return new T[0];
                }
                // Each module reads count + offSet times from its start line, for the same reason
                // as in the filter variant.
                long sumOffsetCount = count + offSet;
                var modViewDict = new Dictionary<ILogsModuleExt, List<StructHelper<int, StructHelper<ILogsModuleExt, int, long, long>>>>();
                // Each row carries the module, its offset i within the run read from the start
                // line, its time, and the start line itself, so Val4 + Val2 is its module line
                // number.
                modulesPos.AsParallel().
                    //все строки нужны
                    SelectMany(m => m.Val1.GetMapValues(m.Val2, sumOffsetCount, MapItemType.Time).Select((mt, i) => new StructHelper<ILogsModuleExt, int, long, long>(m.Val1, i, mt, m.Val2))).ToArray()
                    .OrderBy(m => m.Val1.DtStart).OrderBy(m => m.Val3)
                    .ForEach((m, i) =>
                    {
                        // Rows are sorted by module start and then, stably, by time, and cut to
                        // [offSet, offSet + count) as in the filter variant, with i - offSet as
                        // the output slot.
                        if (i >= offSet && i < sumOffsetCount)
                        {
                            if (!modViewDict.ContainsKey(m.Val1))
                                modViewDict.Add(m.Val1, new List<StructHelper<int, StructHelper<ILogsModuleExt, int, long, long>>>());
                            modViewDict[m.Val1].Add(new StructHelper<int, StructHelper<ILogsModuleExt, int, long, long>>((int)(i - offSet), m));
                        }
                    });
                res = new T[modViewDict.Sum(m => m.Value.Count)];
                if (isBreak())
                {
                    return new T[0];
                }

                ILogsModuleExt mod = null;
                long stopIdx= 0;
                ParallelLoopResult result = Parallel.ForEach(modViewDict, (mod2, loopState) =>
                {
                    // idxStart is the module line of this module's earliest row in the window; its
                    // rows are read as one run of mod2.Value.Count lines beginning there.
                    var idxStart = mod2.Value.Min(m => m.Val2.Val4 + m.Val2.Val2);
                    long idx = 0;
                    long count2 = 0;
                    // The run is turned into an index and a length for GetMessage, which returns
                    // the lines as one text split on carriage returns; the split must give exactly
                    // one piece per row, or the module is reported as failed.
                    mod2.Key.GetMapLinesIndexesInfo(idxStart, mod2.Value.Count, out idx, out count2);
                    var lines = mod2.Key.GetMessage(idx, count2).Split(new char[] { '\r' });
                    if (lines.Length != mod2.Value.Count)
                    {
                        mod = mod2.Key;
                        stopIdx = idxStart;
                        loopState.Stop();
                        return;
                    }
                    ParallelLoopResult resultMod = Parallel.ForEach(mod2.Value, (modMap, loopModState, i) =>
                    {
                        if (isBreak != null && isBreak.Invoke())
                        {
                            loopModState.Stop();
                            return;
                        }
                        double pText = Math.Round(pos + (modMap.Val1 / 100D), 2);
                        // Row i of this module is paired with the i-th piece of text and labelled
                        // with line idxStart + i; both positions are the filtered-view position,
                        // since this overload has no unfiltered view.
                        res[modMap.Val1] = funcCreator(lines[i], pText, pText, mod2.Key, idxStart + i);
                    });
                    if (!resultMod.IsCompleted)
                        loopState.Stop();
                });
                // In this overload any incomplete loop, including one stopped by isBreak, returns
                // the single Error item.
                if (!result.IsCompleted)
                {
                    return new T[1] { funcCreator("Error",pos,pos,mod,stopIdx) };
                }
            }
            return res;
        }

        /// <summary>
        /// Получить строки по активной карте и текущей позиции
        /// </summary>
        public static T[] GetLinesOld<T>(Func<string, double, double, ILogsModuleExt,long, T> funcCreator, int count, double pos, Func<bool> isBreak, out string info, FillLinesCache cache = null, FillLinesPositionsBuffer posBuffer = null, params ILogsModuleExt[] modules)
        {
            // Same pipeline as the slot-based module GetLines, except that the window is cut with
            // an indexed Where, and each module's rows and output slots are found by repeated
            // scans of modTimes and IndexOf.
            T[] res = new T[0];
            if (isBreak == null)
                isBreak = () => { return false; };
            Stopwatch w = new Stopwatch();
            info = "";
            if (funcCreator!=null && count > 0 && modules!=null && modules.Any() && pos>=0)
            {
                long offSet = 0;
                StructHelper<ILogsModuleExt,long>[] modulesPos = new StructHelper<ILogsModuleExt,long>[0];
                w.Start();
                var tNum = GetTicksAndModulesByPosition(pos, count, isBreak, out offSet, out modulesPos, modules, cache, posBuffer);
                w.Stop();
                info = string.Format("Нашел позицию за {0} милисекунд", w.Elapsed.TotalMilliseconds);
                if (isBreak())
                {
                    return new T[0];
                }
                long sumOffsetCount = count + offSet;
                var modTimes = modulesPos.AsParallel().
                    //все строки нужны
                    SelectMany(m =>m.Val1.GetMapValues(m.Val2, sumOffsetCount, MapItemType.Time).Select((mt,i)=>new StructHelper<ILogsModuleExt, int, long,long>(m.Val1,i,mt, m.Val2)).ToList()
                    ).ToList();
                modTimes = modTimes.OrderBy(m=>m.Val1.DtStart).OrderBy(m=>m.Val3).Where((m,i)=>i>=offSet && i<sumOffsetCount).ToList();
                var mods = modTimes.Select(m=>m.Val1).Distinct().ToArray();
                res = new T[modTimes.Count];
                if (isBreak())
                {
                    return new T[0];
                }

                ILogsModuleExt mod = null;
                long stopIdx = 0;
                ParallelLoopResult result = Parallel.ForEach(mods, (mod2, loopState) =>
                {
                    // This is the lowest module line among this module's rows, where the run read
                    // below starts.
                    var minIdx = modTimes.Where(m => m.Val1 == mod2).Min(m => m.Val4 + m.Val2);
                    long idx = 0;
                    long count2 = 0;
                    mod2.GetMapLinesIndexesInfo(minIdx, modTimes.Where(m => m.Val1 == mod2).Count(), out idx, out count2);
                    var lines = mod2.GetMessage(idx, count2).Split(new char[] { '\r' });
                    if (lines.Length != modTimes.Where(m => m.Val1 == mod2).Count())
                    {
                        mod = mod2;
                        stopIdx = minIdx;
                        loopState.Stop();
                        return;
                    }
                    // This module's rows are walked in merged order, matching the split text line
                    // by line.
                    for (int i = 0; i < modTimes.Where(m => m.Val1 == mod2).Count(); i++)
                    {
                        int index = modTimes.IndexOf(modTimes.Where(m => m.Val1 == mod2).ElementAt(i));
                        double pText = Math.Round(pos + (index / 100D), 2);
                        res[index] = funcCreator(lines[i], pText, pText, mod2, minIdx + i);
                    }
                });
                // Any incomplete loop returns the single Error item.
                if (!result.IsCompleted)
                {
                    return new T[1] { funcCreator("Error", pos, pos, mod, stopIdx) };
                }
            }
            return res;
        }
        /// <summary>
        /// Сохранить по следующему формату
        /// </summary>
        public static void SaveByFormat(string path, LogsModule module,bool isSaveChildren=true)
        {
            // Returns without writing when path is blank or module is null.
            if (string.IsNullOrWhiteSpace(path)||module==null)
                return;
            //рекурсия
            if(isSaveChildren && module.ArhiveModules!=null)
                foreach (var child in module.ArhiveModules)
                    SaveByFormat(path, child);
            // Archive children are written first, each with its own subtree, because the recursive
            // call uses the default isSaveChildren. The output file is the module path with the
            // top parent's path text removed, placed under path; Replace removes every occurrence
            // of that text, not only a leading one.
            string fileAdress = FileHelper.Combine(new string[] { path, module.LogsPath.Replace(module.FirstParent.LogsPath, "") });
            string folderAdress = Path.GetDirectoryName(fileAdress);
            // Missing folders are created and then passed to FileHelper.GrantAccess.
            if (!Directory.Exists(folderAdress))
            {
                Directory.CreateDirectory(folderAdress);
                FileHelper.GrantAccess(folderAdress, true, false, false);
            }

            // File.Create replaces any existing file at that path.
            using (FileStream fs = File.Create(fileAdress))
            {
                using (StreamWriter sw = new StreamWriter(fs))
                {
                    // sOffset holds the indentation taken from the last line that has service text
                    // but no code, and it is applied to every later coded line, across page
                    // boundaries.
                    string sOffset = string.Empty;
                    StringBuilder stb = new StringBuilder();
                    int idx1 =0;//первый
                    int idx2 = 0;//второй
                    //линии
                    long count = module.CountFileLines;
                    long maxIdx = 0;
                    long maxCount = 0;
                    // Lines are read in pages of 100; a page that reports no lines is skipped.
                    long countPage = 100;
                    for (long n = 0; n < count; n += countPage)
                    {

                        module.GetMapLinesIndexesInfo(n, countPage, out maxIdx, out maxCount);
                        if (maxCount > 0)
                        {
                            // A page comes back as one string and is split on carriage returns;
                            // each piece is parsed into a LineInfo, of which only the service and
                            // message parts are used.
                            var lines = module.GetMessage(maxIdx, maxCount).Split(new char[] { '\r' });
                            var linesInfos = lines.Select(line => new LineInfo(line,0,0,module,0)).ToArray();
                            foreach (var line in linesInfos)
                            {
                                stb.Clear();
                                // Lines without a service code are written as service text plus
                                // message, unchanged.
                                if (string.IsNullOrWhiteSpace(line.ServiceCode))
                                {
                                    if(!string.IsNullOrWhiteSpace(line.ServiceLine))
                                    {
                                        idx1 = 0;
                                        foreach(var simbol in line.MessageLine)
                                        {
                                            if(simbol == ' ' || simbol=='\t')
                                                idx1++;
                                            else
                                                break;
                                        }
                                        // The leading spaces and tabs of the message become
                                        // sOffset, plus two spaces when "=>" starts right after
                                        // them. Example: message '  => x' has indentation 2 and
                                        // "=>" at index 2, so sOffset becomes four spaces.
                                        idx2 = line.MessageLine.IndexOf("=>");
                                        sOffset = line.MessageLine.Substring(0, idx1);
                                        if(idx1==idx2) sOffset += "  ";
                                    }
                                    stb.Append(string.Format("{0}{1}", line.ServiceLine, line.MessageLine));
                                }
                                else
                                {
                                    // Coded lines drop the first ServiceCode.Length + 1 characters
                                    // of the service text, append sOffset, and then write the code
                                    // and its type name.
                                    string strBigIdent = string.Format("{0}{1}", line.ServiceLine.Substring(line.ServiceCode.Length + 1), sOffset);
                                    stb.Append(string.Format("{0}{1} {2}", strBigIdent, line.ServiceCode, line.ServiceNameTypeCode));
                                    strBigIdent = strBigIdent.Replace("\t", "    ");
                                    // The continuation lines of a multi-line message are indented
                                    // by blanks as wide as that prefix, with each tab counted as
                                    // four: a prefix of one tab and two characters gives six
                                    // spaces.
                                    strBigIdent = new string(Enumerable.Repeat(' ', strBigIdent.Length).ToArray());
                                    stb.Append(line.MessageLine.Replace("\r\n", string.Format("\r\n{0}", strBigIdent)));
                                }
                                // Each LineInfo becomes one WriteLine, which holds several lines
                                // when the message itself had line breaks.
                                sw.WriteLine(stb.ToString());
                            }
                            
                        }
                    }
                }
            }
        }
    }
}
