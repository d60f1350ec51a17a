/*
 * Searches log modules for records by code or by interface type, and extracts order identifiers
 * from them. A search first builds a flat list of (module, code, line index) entries for each
 * module, trimmed to a time window and minus that module's stop lines. It then reads the messages
 * for those lines and parses each into a RecordData, dropping lines that yield no record or fail
 * an optional filter. GetAllMCOrders and GetAllBrokerOrders build on GetRecords and reduce the
 * records to order ids. Work per module runs through PLINQ, so record order is not guaranteed.
 */
using HistoryBrowserProxy.EnumTypes;
using HistoryBrowserProxy.Interface;
using HistoryBrowserProxy.Model.HistoryOrder;
using ResourcesManaged;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using eltavio;

namespace HistoryBrowserProxy.Model.Logs
{
    public partial class LogsViewCombinator
    {
        #region поиск по сформированному фильтру
        /// <summary>
        /// Collects the distinct mcID values from records of the three order interfaces and returns
        /// them sorted ascending; null modules give an empty sequence.
        /// </summary>
        public static IEnumerable<int> GetAllMCOrders(LogsModule[] modules, Func<bool> isBreak = null)      
        {
            if (modules != null)
            {
                var l_records_order_id = GetRecords(
                        modules,
                        isBreak: isBreak,
                        interfaceTypes: new[] { 
                        typeof(IMCOrderID),
                            typeof(IATMCOrder),
                            typeof(IATMCOrders) });

                return l_records_order_id.SelectMany(
                        r =>
                        {
                            // Starts empty, so records whose order or orders member is null add no
                            // ids.
                            int[] ids = new int[] { };

                            if (r.Data is IMCOrderID)
                                ids = new[] { (r.Data as IMCOrderID).mcID };
                            else if (r.Data is IATMCOrder && (r.Data as IATMCOrder).order != null)
                                ids = new[] { (r.Data as IATMCOrder).order.mcID };
                            else if (r.Data is IATMCOrders && (r.Data as IATMCOrders).orders != null)
                                ids = (r.Data as IATMCOrders).orders.Select(o => o.mcID).ToArray();

                            // Both 0 and -1 are rejected, so ids {5, -1, 0, -3, 5} become {-3, 5}
                            // after the sort and Distinct.
                            return ids.Where(id => id < -1 || id > 0);  // -1 it's actually a zero, for modules with "missing order id"
                        })
                        .OrderBy(o => o)
                        .Distinct();
            }

            return new int[] { };
        }

        /// <summary>
        /// Groups broker order ids by session and by mcID, keeping for each broker id the latest
        /// record time at which it was seen.
        /// </summary>
        public static HistoryOrder.SessionOrder[] GetAllBrokerOrders(ILogsModuleExt[] modules, Func<bool> isBreak = null)
        {
            // Nesting is session, then mcID, then broker order id, mapped to the newest RecTime.
            Dictionary<LogsSession, Dictionary<int, Dictionary<string, DateTime>>> d_orders = new Dictionary<LogsSession, Dictionary<int, Dictionary<string, DateTime>>>();

            if (modules != null)
            {
                var l_records_order_id = GetRecords(modules,
                    isBreak: isBreak,
                    codes: GetCodesByInterfase(typeof(IMCOrderVsRealOrderID))).ToArray();

                foreach (var r in l_records_order_id)
                    {
                        IMCOrderVsRealOrderID ro = r.Data as IMCOrderVsRealOrderID;

                        // Records with a blank or whitespace-only broker id are ignored, so they
                        // never create empty session or mcID entries.
                        if (ro != null && !String.IsNullOrWhiteSpace(ro.brokerOrderID))
                        {
                            if (!d_orders.ContainsKey(r.Module.Session))
                                d_orders.Add(r.Module.Session, new Dictionary<int, Dictionary<string, DateTime>>());

                            if (!d_orders[r.Module.Session].ContainsKey(ro.mcID))
                                d_orders[r.Module.Session].Add(ro.mcID, new Dictionary<string, DateTime>());

                            // If the same broker id appears at times t1 < t2, the first record
                            // adds t1 and the second replaces it with t2, whatever order the
                            // records arrive in.
                            if (!d_orders[r.Module.Session][ro.mcID].ContainsKey(ro.brokerOrderID))
                                d_orders[r.Module.Session][ro.mcID].Add(ro.brokerOrderID, r.RecTime);
                            else if (d_orders[r.Module.Session][ro.mcID][ro.brokerOrderID] < r.RecTime)
                                d_orders[r.Module.Session][ro.mcID][ro.brokerOrderID] = r.RecTime;
                        }
                    }
            }

            // Flattens to one SessionOrder per (session, mcID) pair, carrying every broker id and
            // its latest time as tuples.
            return d_orders.Any() ? d_orders.SelectMany(s => s.Value.Select(v => new SessionOrder(s.Key, v.Key, v.Value.Select(o => new Tuple<string, DateTime>(o.Key, o.Value)).ToArray()))).ToArray() : new SessionOrder[] { };
        }

        /// <summary>
        /// Converts the interface types to record codes and delegates to the code-based overload.
        /// </summary>
        public static IEnumerable<RecordData> GetRecords(Interface.ILogsModuleExt[] modules,
            DateTime? dMin = null, DateTime? dMax = null, Func<RecordData, bool> filterFunc = null, StructHelper<ILogsModuleExt, long[]>[] filtersStop = null, Func<bool> isBreak = null, params Type[] interfaceTypes)
        {
            return GetRecords(modules, dMin, dMax, filterFunc, filtersStop, isBreak, codes: GetCodesByInterfase(interfaceTypes));
        }

        public static IEnumerable<RecordData> GetRecords(Interface.ILogsModuleExt[] modules,
            DateTime? dMin = null, DateTime? dMax = null, Func<RecordData, bool> filterFunc = null, StructHelper<ILogsModuleExt, long[]>[] filtersStop = null, Func<bool> isBreak = null, params string[] codes)
        {
            // A null module or code list yields an empty result; isBreak is consulted only while
            // the line map is built.
            if (modules != null && codes != null)
                return GetFlatRecords(GetFlatModuleMapCodes(modules, codes, dMin, dMax, filtersStop, isBreak).ToArray(), filterFunc);
            else
                return new RecordData[] { };
        }

        /// <summary>
        /// Reads and parses the mapped lines module by module, applying filterFunc to each parsed
        /// record.
        /// </summary>
        private static RecordData[] GetFlatRecords(StructHelper<ILogsModuleExt, string, long>[] flatMap, Func<RecordData, bool> filterFunc = null, Func<bool> isBreak = null)
        {
            if (flatMap == null || !flatMap.Any() || (isBreak != null && isBreak()))
                return new RecordData[] { };

            // Modules are processed once each, and entries are matched back to their module by
            // reference, as the cast to object forces.
            var l_modules = flatMap.Select(d => d.Val1).Distinct().ToArray();

            return l_modules.AsParallel().SelectMany(m =>
            {
                var flatModMap = flatMap.Where(map => (object)map.Val1 == (object)m).ToArray();

                // Line indexes go to the module, which returns the timed messages for those lines;
                // a null result contributes nothing for that module.
                var _lines = m.GetMessagesWithTime(m.GetMapLinesIndexesWithTimeInfo(flatModMap.Select(map => map.Val3).ToArray()));

                if (_lines == null)
                    return new RecordData[] { };

                return _lines.AsParallel()
                    .Select((msg, i) =>
                        {
                            // The index i pairs each message with flatModMap[i], so this holds
                            // only while GetMessagesWithTime returns one message per requested
                            // line index, in the same order. The text after the first space is
                            // kept; with no space, IndexOf gives -1, so the whole line is kept.
                            // The error flag is the record's own: one shared by the parallel
                            // parses would let a failed line drop a good one parsed beside it.
                            bool isError;
                            // Must be assigned before being passed by ref.
                            string error = "";
                            var rData = RecordData.GetRecordData(talog_record_type.TalogCodes.TypeByCode(flatModMap[i].Val2), m, flatModMap[i].Val3, msg.Val1, msg.Val2.Substring(msg.Val2.IndexOf(' ') + 1), out isError, ref error);

                            if (rData != null && filterFunc != null && !filterFunc(rData))
                                rData = null;

                            return rData;
                        })
                         .Where(r => r != null) // все объекты записей, по которым не удалось найти тип, но найден код - должны дальше отбрасываться
                         .ToArray();
            }).ToArray();
        }

        // Подготавливает плоский маппинг по кодам
        // Модуль / код / индекс строки
        // Предварительно применяется фильтр отсечения строк по времени, дополнительно стоп-файлы
        private static StructHelper<ILogsModuleExt, string, long>[] GetFlatModuleMapCodes(Interface.ILogsModuleExt[] modules, string[] codes,
                                            DateTime? dMin = null, DateTime? dMax = null, StructHelper<ILogsModuleExt, long[]>[] filtersStop = null, Func<bool> isBreak = null)
        {
            // Cancellation is checked once, before any module is scanned.
            if (modules == null || codes == null || !codes.Any() || (isBreak != null && isBreak()))
                return new StructHelper<ILogsModuleExt, string, long>[] { };


            return modules.AsParallel().SelectMany(m =>
            {
                long lineMin = 0, lineMax = 0;
                long[] filterLines = null;
                StructHelper<ILogsModuleExt, long[]> f = null;

                if (m.MapCodes == null)
                    return new StructHelper<ILogsModuleExt, string, long>[] { };

                // MoreOrLeftEquals and LessOrRightEquals keep the lines whose times fall on or
                // inside the requested bounds.
                if (dMin.HasValue)
                    lineMin = m.SearchNumLineByTimeTicks(dMin.Value.Ticks, ESearchAlign.MoreOrLeftEquals);
                else
                    lineMin = 0;
                if (dMax.HasValue)
                    lineMax = m.SearchNumLineByTimeTicks(dMax.Value.Ticks, ESearchAlign.LessOrRightEquals);
                else
                    lineMax = m.CountFileLines;

                // A window that starts past the end of the file, or ends before its first line,
                // gives no entries for this module.
                if (lineMin >= m.CountFileLines || lineMax < 0)
                    return new StructHelper<ILogsModuleExt, string, long>[] { };

                if (filtersStop != null)
                    f = filtersStop.SingleOrDefault(f1 => (object)f1.Val1 == (object)m && f1.Val2 != null);

                if (f != null)
                    filterLines = f.Val2;
                else
                    filterLines = new long[0];

                // Codes missing from the module's MapCodes are skipped; for each code found, its
                // line indexes are copied, filtered to the window and stripped of stop lines.
                return codes.SelectMany(c =>
                {
                    if (m.MapCodes.ContainsKey(c))
                    {
                        var ints = m.MapCodes[c].ToArray();

                        return ints
                        .Where(lId => lId >= lineMin && lId <= lineMax && !filterLines.Contains(lId))
                        .Select(lId => new StructHelper<ILogsModuleExt, string, long>(m, c, lId)).ToArray();
                    }
                    else
                        return new StructHelper<ILogsModuleExt, string, long>[] { };
                }
                ).ToArray();
            }).ToArray();
        }
        #endregion

        #region base filters
        /// <summary>
        /// Accepts a record unless the collection already holds one with the same RecTime, Module
        /// and Code whose formatted text, via ToStringFormat(false, false, true), is identical; a
        /// null record is always accepted.
        /// </summary>
        static Func<IEnumerable<RecordData>, RecordData, bool> baseFilterFunc = (records, record) =>
            {
                bool res = true;

                if (record != null)
                {
                    // Formatting is done only for records sharing time, module and code, which
                    // keeps the string comparison off most of the collection.
                    var sameRecords = records.Where(rS => rS.RecTime == record.RecTime && rS.Module == record.Module && rS.Code == record.Code);

                    if (sameRecords.Any())
                    {
                        string fString = record.ToStringFormat(false, false, true);

                        res = !sameRecords.Any(r => r.ToStringFormat(false, false, true).Equals(fString));
                    }

                }

                return res;
            };
        #endregion
    }
}
