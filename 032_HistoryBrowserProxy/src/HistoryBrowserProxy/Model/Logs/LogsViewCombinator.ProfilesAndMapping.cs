/*
 * Assembles, for one moment in time, the log records that describe a process's profiles: each
 * profile's latest initialization, the symbol mappings and auto-fit events tied to it, and
 * optionally its recent connection history. A first search over profile records fixes the process
 * and the set of profiles. Every later search is limited to that process and those profiles and
 * ends at the same time. Results are appended to one list in search order, not sorted by time.
 */
using HistoryBrowserProxy.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using eltavio;

namespace HistoryBrowserProxy.Model.Logs
{
    /// <summary>
    /// Компоновщик данных для логов
    /// </summary>
    public partial class LogsViewCombinator
    {

        /// <summary>
        /// Компоновка по времени, процессу и профилю и маппингу для этих профилей
        /// </summary>
        public static List<RecordData> GetProfilesAndMappingForTimeData(ILogsModuleExt[] modules, DateTime time, bool isConnectingData = true, int? processID = null, int? profileID = null, ATCSSymbol broker_Symbol = null, Func<bool> isBreak = null)
        {
            var res = new List<RecordData>();

            // When processID is given, only that process's modules are searched; profileID, when
            // given, keeps only that profile's records, and records whose data is not a profile
            // object are dropped.
            var fdata = GetRecords(processID != null ? modules.Where(m => m.ProcessId == processID).ToArray() : modules, null, time, (r) =>
            {
                var data = r.Data as IProfileObject;
                if (data != null)
                {
                    if (profileID != null)
                        return data.profileID == profileID;
                    return true;
                }
                return false;
            }, GetFilterStops(res), isBreak, new string[] { "TF", "TI" });

            // Sorting by record time makes Last() below return the newest matching record.
            var logs_data = fdata.OrderBy(o => o.RecTime).ToArray();
            if (logs_data.Any())
            {
                // With no requested process, the process of the newest record is chosen and
                // records from other processes are discarded, so the result describes a single
                // process.
                if (processID == null)
                {
                    processID = logs_data.Last().Module.ProcessId;
                    logs_data = logs_data.Where(r => r.Module.ProcessId == processID).ToArray();
                }

                var profileIDs = logs_data.Select(r => (r.Data as IProfileObject).profileID).Distinct().ToArray();

                var actualData = new List<RecordData>();
                var res2 = new List<RecordData>();

                foreach (var id in profileIDs)
                {
                    // actualData holds each profile's newest record of any kind and res2 its
                    // newest initialization event; both lists follow the order of profileIDs.
                    actualData.Add(logs_data.Last(r => (r.Data as IProfileObject).profileID == id));
                    res2.Add(logs_data.Last(r => r.Data is InitializeProfileEvent && (r.Data as IProfileObject).profileID == id));
                }

                res.AddRange(res2);

                // The earliest of the profiles' latest initialization records bounds the mapping
                // searches below, so mapping and auto-fit records older than every profile's
                // current initialization are never read.
                var min = res2.Min(r => r.RecTime);

                // A mapping record is kept only when it matches both the profile and the
                // mappingLogID carried by that profile's newest record, and also the broker symbol
                // when one was requested.
                res.AddRange(
                    GetRecords(
                        modules.Where(m => m.ProcessId == processID).ToArray(),
                        min,
                        time,
                        (r) =>
                        {
                            var data = r.Data as SymbolMappingRecord;
                            return data != null &&
                                    actualData.Any(p => (p.Data as IProfileObject).profileID == data.profileID && (p.Data as IMappingLog).mappingLogID == data.mappingLogID &&
                                                        (broker_Symbol == null || data.broker_symbol.IsSymbolEquals(broker_Symbol, true)));
                        },
                        GetFilterStops(res),
                        isBreak,
                        new string[] { "TG" }
                        )
                    );

                // Auto-fit events are matched by profile alone, with the same optional broker
                // symbol check.
                res.AddRange(
                    GetRecords(
                        modules.Where(m => m.ProcessId == processID).ToArray(),
                        min,
                        time,
                        (r) =>
                        {
                            var data = r.Data as SymbolMappingAutofitBrokerSymbolEvent;
                            return data != null &&
                                    actualData.Any(p => (p.Data as IProfileObject).profileID == data.profileID &&
                                                        (broker_Symbol == null || data.broker_symbol.IsSymbolEquals(broker_Symbol, true)));
                        },
                        GetFilterStops(res),
                        isBreak,
                        new string[] { "TH" }
                        )
                    );

                // Connection history is searched from the start of the logs rather than from min.
                if (isConnectingData)
                {
                    var rdata = GetRecords(
                            modules.Where(m => m.ProcessId == processID).ToArray(),
                            null,
                            time,
                            (r) =>
                            {
                                var act = r.Data as IProfileObject;
                                return act != null && profileIDs.Contains(act.profileID);
                            },
                            GetFilterStops(res),
                            isBreak,
                            new string[] { "TC", "TD", "TE" }
                        );

                    var rlogs_data = rdata.OrderBy(o => o.RecTime).ToArray();
                    if (rlogs_data.Any())
                    {
                        // For each profile, records are added newest first, back to and including
                        // the latest ProfileConnectedWithParamsEvent; for example, a connect at 10
                        // and events at 20 and 30 add 30, 20, 10. If there is no such event, every
                        // record of that profile is added.
                        foreach (var id in profileIDs)
                        {
                            var data = rlogs_data.Where(r => (r.Data as IProfileObject).profileID == id).ToArray();
                            if (data.Any())
                            {
                                int last_index = data.Length - 1;
                                do
                                {
                                    res.Add(data[last_index]);
                                    if (data[last_index].Data is ProfileConnectedWithParamsEvent)
                                        break;
                                    last_index--;
                                } while (last_index >= 0);
                            }
                        }
                    }
                }
            }
            // res holds initialization records first, then mappings, auto-fit events and
            // connection records; it is empty when the first search found nothing.
            return res;
        }
    }
}
