/*
 * Gathers the log records that describe the settings in force at one moment, optionally for one
 * order. GetSettingsForTimeData first resolves the order. It takes the order id from the order
 * data or finds it through a broker order id across sessions, narrows the searched log modules to
 * the sessions of related orders, and loads their history. It then fixes the moment, either from
 * the caller or from the order's first ATPOrderStatus record. It queries records of given level
 * codes up to that moment, each query filtered by stops built from the records already collected.
 * The result is merged with profile and mapping records and sorted by time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using eltavio;
using System.Collections;
using BrineLia;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using HistoryBrowserProxy.Interface;
using ResourcesManaged;
using HistoryBrowserProxy.Model.HistoryOrder;

namespace HistoryBrowserProxy.Model.Logs
{
    public partial class LogsViewCombinator
    {
        /// <summary>The records of the given codes (levels) up to timeEnd.</summary>
        private static IEnumerable<RecordData> GetRecords(ILogsModuleExt[] modules, DateTime? timeEnd,
            StructHelper<ILogsModuleExt, long[]>[] filterStops, Func<bool> isBreak, string[] levels)
        {
            // Passes null for the two positions this short form has no parameters for, so only
            // modules, end time, stops, break check and levels narrow the search.
            return GetRecords(modules, null, timeEnd, null, filterStops, isBreak, levels);
        }

        /// <summary>
        /// timeSettings is passed by ref because, when the caller gives none, it is set from the
        /// order data and the caller sees that value. An mcOrderID of 0 means no order is known. An
        /// empty list comes back when no time can be found or no S0 record exists by then.
        /// </summary>
        public static List<RecordData> GetSettingsForTimeData(ILogsModuleExt[] modules, ref DateTime? timeSettings,
            int mcOrderID = 0, string brokerOrderID = null, IEnumerable<RecordData> orderData = null, Func<bool> isBreak = null)
        {
            List<RecordData> l_recordData = new List<RecordData>();

            // An order id from the caller wins; only when it is 0 is the id taken from the first
            // record carrying an IMCOrderID.
            if (mcOrderID == 0 && orderData != null)
            {
                if (orderData.Any(r => r.Data is IMCOrderID))
                {
                    mcOrderID = (orderData.First(r => r.Data is IMCOrderID).Data as IMCOrderID).mcID;
                }
            }

            SessionOrder[] arrSessionOrders = null;
            SessionOrder[] relatedOrders = null;

            // With only a broker order id, the sessions are searched newest first for the one
            // listing it, and that session yields the order id.
            if (mcOrderID == 0 && !String.IsNullOrWhiteSpace(brokerOrderID))
            {
                arrSessionOrders = GetAllBrokerOrders(modules, isBreak)
                    .OrderByDescending(s => s.Session.SessionDate).ToArray();

                if (arrSessionOrders.Any())
                {
                    foreach (SessionOrder sessionOrder in arrSessionOrders)
                    {
                        // A time outside a session's range skips it, bounds included: for a
                        // session from 10:00 to 12:00, a time of 12:00 is kept and 12:01 is
                        // skipped.
                        if (timeSettings.HasValue && (timeSettings.Value < sessionOrder.Session.DateStart || timeSettings.Value > sessionOrder.Session.DateEnd))
                        {
                            continue;
                        }

                        if (sessionOrder.BrokersId.Any(i => i.Item1 == brokerOrderID))
                        {
                            mcOrderID = sessionOrder.MCOrderId;

                            // Related orders are sorted newest session first, which the history
                            // walk below relies on.
                            relatedOrders = sessionOrder.GetRelatedOrders(arrSessionOrders).OrderByDescending(s => s.Session.SessionDate).ToArray();

                            // The session list used by the next step is cut to sessions of the
                            // same owner app and app version as the match.
                            arrSessionOrders = arrSessionOrders.Where(s =>
                                s.Session.OwnerApp == sessionOrder.Session.OwnerApp
                                && s.Session.AppVersion == sessionOrder.Session.AppVersion).ToArray();

                            // From here on, record queries run over the log modules of the related
                            // orders' sessions instead of the modules the caller passed.
                            modules = relatedOrders.SelectMany(s => s.Session.GetFlatListLogsModule()).ToArray();

                            break;
                        }
                    }
                }
            }

            // Runs when the order is known but its history is not. If the broker id search already
            // set relatedOrders, the session scan is skipped and only the history is loaded.
            if (mcOrderID != 0 && orderData == null)
            {
                if (arrSessionOrders == null)
                {
                    // Sessions are loaded here only when the broker id search did not already load
                    // them.
                    arrSessionOrders = GetAllBrokerOrders(modules, isBreak).OrderByDescending(s => s.Session.SessionDate).ToArray();
                }

                if (arrSessionOrders.Any())
                {
                    if (relatedOrders == null)
                    {
                        foreach (SessionOrder sessionOrder in arrSessionOrders)
                        {
                            if (timeSettings.HasValue && (timeSettings.Value < sessionOrder.Session.DateStart || timeSettings.Value > sessionOrder.Session.DateEnd))
                            {
                                continue;
                            }

                            // With a broker id as well, a session for this order counts only if it
                            // also lists that broker id. Otherwise the loop moves on without
                            // trying the plain match below.
                            if (!String.IsNullOrWhiteSpace(brokerOrderID))
                            {
                                if (mcOrderID == sessionOrder.MCOrderId)
                                {
                                    if (sessionOrder.BrokersId.Any(i => i.Item1 == brokerOrderID))
                                    {
                                        relatedOrders = sessionOrder.GetRelatedOrders(arrSessionOrders).OrderByDescending(s => s.Session.SessionDate).ToArray();

                                        modules = relatedOrders.SelectMany(s => s.Session.GetFlatListLogsModule()).ToArray();

                                        break;
                                    }

                                    continue;
                                }

                            }

                            // Without a broker id, the newest in-range session with this order id
                            // is taken.
                            if (mcOrderID == sessionOrder.MCOrderId)
                            {
                                relatedOrders = sessionOrder.GetRelatedOrders(arrSessionOrders).OrderByDescending(s => s.Session.SessionDate).ToArray();

                                modules = relatedOrders.SelectMany(s => s.Session.GetFlatListLogsModule()).ToArray();

                                break;
                            }
                        }
                    }

                    if (relatedOrders != null && relatedOrders.Any())
                    {
                        List<RecordData> l_tmpRecordData = new List<RecordData>();
                        // The walk starts at the first related order, which is the newest session.
                        int index = relatedOrders.IndexOf(relatedOrders.First());

                        do
                        {
                            // Each older session's history is put in front of what was already
                            // gathered, so the list ends up ordered oldest session first.
                            l_tmpRecordData.InsertRange(0, GetOrderHistoryData(relatedOrders[index]
                                .Session.GetFlatListLogsModule().ToArray(), relatedOrders[index].MCOrderId, isBreak));

                            if (isBreak != null && isBreak())
                            {
                                break;
                            }

                            // The walk back through older sessions stops once any placing command
                            // has been gathered. For example, with three related sessions where
                            // the middle one holds the placing command, the oldest is never read.
                            if (l_tmpRecordData.Any(o => o.Data is PlaceSimpleCmd

                                || o.Data is CPlaceOrderCmd

                                || o.Data is OrderEmulatorPlaceRealOrderCmd

                                || o.Data is CPlaceOrdersActionCmd))
                            {
                                break;
                            }

                            index++;

                        } while (index < relatedOrders.Length);

                        // The gathered history replaces orderData for every later step.
                        orderData = l_tmpRecordData;
                    }
                }
            }

            if (!timeSettings.HasValue && orderData != null)
            {
                if (orderData.Any(r => r.Data is ATPOrderStatus))
                {
                    // Without a time from the caller, the time of the first ATPOrderStatus record
                    // is used, and it is written back through the ref parameter.
                    timeSettings = orderData.First(r => r.Data is ATPOrderStatus).RecTime;
                }
            }

            if (!timeSettings.HasValue)
            {
                return l_recordData;
            }

            DateTime? time = timeSettings;

            // Only the latest S0 record up to the time is kept, and the stops are built from the
            // still empty result list. Without such a record, nothing is returned.
            RecordData tsData = GetRecords(modules, timeEnd: time, filterStops: GetFilterStops(l_recordData), isBreak: isBreak, levels: new[] { "S0" }).OrderBy(o => o.RecTime).LastOrDefault();

            if (tsData == null)
            {
                return l_recordData;
            }

            l_recordData.Add(tsData);

            // The stops now come from the list holding the S0 record, so each query sees what
            // earlier ones added. Reordering these queries changes their filtering.
            RecordData pData = GetRecords(modules, timeEnd: time, filterStops: GetFilterStops(l_recordData), isBreak: isBreak, levels: new[] { "P0" }).OrderBy(o => o.RecTime).LastOrDefault();

            if (pData != null)
            {
                l_recordData.Add(pData);
            }

            int? profileId = null, mcId = null;
            eltavio.ATCSSymbol symbol = null;
            IEnumerable<RecordData> l_searchData = null;

            if (mcOrderID != 0)
            {
                // orderData may still be null when no session matched the order, so it is treated
                // as empty then.
                orderData = orderData ?? Enumerable.Empty<RecordData>();
                // The last profile connection event gives the profile id, and its module gives the
                // process id passed to the profile lookup at the end.
                RecordData connectedEvent = orderData.Where(r => r.Data is eltavio.ProfileConnectedWithParamsEvent).LastOrDefault();

                if (connectedEvent != null)
                {
                    eltavio.ProfileConnectedWithParamsEvent connectedPacket
                        = connectedEvent.Data as eltavio.ProfileConnectedWithParamsEvent;

                    profileId = connectedPacket.profileID;
                    mcId = connectedEvent.Module.ProcessId;

                    l_recordData.Add(connectedEvent);
                }

                IEnumerable<RecordData> l_startATCommand = (orderData.Where(r => r.Data is eltavio.StartAutoTradingEvent

                    || r.Data is eltavio.StartAutoTradingCmd

                    || r.Data is eltavio.StrategyATSwitchOnCmd

                    || r.Data is eltavio.StrategyATSwitchOnCmd2));

                if (l_startATCommand.Any())
                {
                    // When the order data holds more than one StartAutoTradingCmd, or more than
                    // one switch-on command, the latest of each is used.
                    RecordData recordData1 = l_startATCommand.LastOrDefault(r => r.Data is eltavio.StartAutoTradingCmd);
                    RecordData recordData2 = l_startATCommand.LastOrDefault(r => r.Data is eltavio.StrategyATSwitchOnCmd2 || r.Data is eltavio.StrategyATSwitchOnCmd);

                    if (recordData1 != null && recordData2 != null)
                    {
                        // Each of the pair gets the other's process id and command id in Info as
                        // "processId;cmdID". For example, a switch-on from process 4120 with
                        // command 17 gives the start command the Info "4120;17".
                        recordData1.Info = $"{recordData2.Module.ProcessId};{(recordData2.Data as eltavio.IMCCommand).cmdID}";
                        recordData2.Info = $"{recordData1.Module.ProcessId};{(recordData1.Data as eltavio.IMCCommand).cmdID}";
                    }


                    // All start and switch-on records are added, not only the two linked above.
                    l_recordData.AddRange(l_startATCommand);

                    if (l_startATCommand.Any(r => r.Data is eltavio.StartAutoTradingCmd))
                    {
                        // The symbol comes from the first StartAutoTradingCmd, which need not be
                        // the one linked above.
                        symbol = (l_startATCommand.First(r => r.Data is eltavio.StartAutoTradingCmd).Data
                            as eltavio.StartAutoTradingCmd).broker_symbol;
                    }
                }

                // Fallbacks are tried in order: the first status event for the ATC server, then
                // the first simple MT place command, then the first record whose data holds a
                // PositionID member found by reflection.
                if (symbol == null)
                {
                    if (orderData.Any(r => r.Data is eltavio.AddOrderStatusForSendToATCServerEvent))
                    {
                        symbol = (orderData.First(r => r.Data is eltavio.AddOrderStatusForSendToATCServerEvent).Data
                            as eltavio.AddOrderStatusForSendToATCServerEvent).order.traderInfo.broker_symbol;
                    }
                    else if (orderData.Any(r => r.Data is eltavio.MTPlaceSimpleOrderCmd))
                    {
                        symbol = (orderData.First(r => r.Data is eltavio.MTPlaceSimpleOrderCmd).Data
                            as eltavio.MTPlaceSimpleOrderCmd).order.positionIDLite.symbol;
                    }
                    else
                    {
                        List<KeyValuePair<string, eltavio.PositionID>> values;

                        foreach (RecordData recordData in orderData)
                        {
                            if (ReflectionHelper.FindMemberValues(recordData.Data, out values)
                                && values.Any())
                            {
                                symbol = values[0].Value.symbol;
                                break;
                            }
                        }
                    }
                }

                // M0 records up to the time are kept only when their process also wrote one of the
                // order's records.
                l_searchData = GetRecords(modules, timeEnd: time, filterStops: GetFilterStops(l_recordData), isBreak: isBreak, levels: new[] { "M0" }).OrderBy(o => o.RecTime).ToArray();

                if (l_searchData.Any())
                {
                    IEnumerable<int> mcIds = orderData.Select(r => r.Module.ProcessId).Distinct();

                    foreach (RecordData recordData in l_searchData)
                    {
                        if (mcIds.Contains(recordData.Module.ProcessId))
                        {
                            l_recordData.Add(recordData);
                        }
                    }
                }


                // P1 records are filtered the same way, by the process ids of the order's records.
                l_searchData = GetRecords(modules, timeEnd: time, filterStops: GetFilterStops(l_recordData), isBreak: isBreak, levels: new[] { "P1" }).OrderBy(o => o.RecTime).ToArray();

                if (l_searchData.Any())
                {
                    IEnumerable<int> atpIds = orderData.Select(r => r.Module.ProcessId).Distinct();

                    foreach (RecordData recordData in l_searchData)
                    {
                        if (atpIds.Contains(recordData.Module.ProcessId))
                        {
                            l_recordData.Add(recordData);
                        }
                    }
                }
            }
            else
            {
                // With no order, the M0 and M1 records are grouped by process. Only each process's
                // latest record is kept, and not even that one if it is a CMCDestroyCmd.
                l_searchData = GetRecords(modules, timeEnd: time, filterStops: GetFilterStops(l_recordData), isBreak: isBreak, levels: new[] { "M0", "M1" })
                    .OrderBy(o => o.RecTime).ToArray();

                if (l_searchData.Any())
                {
                    int[] mcIds = l_searchData.Select(r => r.Module.ProcessId).Distinct().ToArray();

                    foreach (int id in mcIds)
                    {
                        IEnumerable<RecordData> l_exit = l_searchData.Where(r => r.Module.ProcessId == id);

                        // Last depends on the sort by RecTime above. Every group has at least one
                        // record, because the ids come from the same list.
                        RecordData recordData = l_exit.Last();

                        if (!(recordData.Data is eltavio.CMCDestroyCmd))
                        {
                            l_recordData.Add(recordData);
                        }
                    }
                }

                // The same latest-record-per-process rule applies to P1 and P2, leaving out a
                // process whose latest record is a DestroyPortfolio.
                l_searchData = GetRecords(modules, timeEnd: time, filterStops: GetFilterStops(l_recordData), isBreak: isBreak, levels: new[] { "P1", "P2" })
                    .OrderBy(o => o.RecTime).ToArray();

                if (l_searchData.Any())
                {
                    int[] atpIds = l_searchData.Select(r => r.Module.ProcessId).Distinct().ToArray();

                    foreach (int id in atpIds)
                    {
                        IEnumerable<RecordData> l_exit = l_searchData.Where(r => r.Module.ProcessId == id);

                        RecordData recordData = l_exit.Last();

                        if (!(recordData.Data is eltavio.DestroyPortfolio))
                        {

                            l_recordData.Add(recordData);
                        }
                    }
                }

                // Auto-trading is searched only in modules whose process had not closed by the
                // time asked about.
                ILogsModuleExt[] l_arrLogsModuleActiveTrading = modules.Where(p => { var closed = p.ProcessCloseTimeTemp; return closed == null || closed > time; }).ToArray();

                // Auto-trading records are grouped by controller id. A group whose latest record
                // is a CAutoTradingStoppedEvent is dropped; otherwise its latest
                // StartAutoTradingEvent and StartAutoTradingCmd are added, but only as a pair.
                l_searchData = GetRecords(l_arrLogsModuleActiveTrading, timeEnd: time, filterStops: GetFilterStops(l_recordData), isBreak: isBreak, levels: new[] { "A0", "A7", "aB" }).OrderBy(o => o.RecTime).ToArray();

                if (l_searchData.Any())
                {
                    List<RecordData> l_startATCommands = new List<RecordData>();

                    int[] searchAtMcId = l_searchData.Select(r => (r.Data as eltavio.IAutoTradingObject).m_controller_id).Distinct().ToArray();

                    foreach (int id in searchAtMcId)
                    {
                        IEnumerable<RecordData> l_asc = l_searchData.Where(r => (r.Data as eltavio.IAutoTradingObject).m_controller_id == id);

                        if (l_asc.Last().Data is eltavio.CAutoTradingStoppedEvent)
                        {
                            continue;
                        }

                        RecordData atStart = l_asc.LastOrDefault(r => r.Data is eltavio.StartAutoTradingEvent);
                        RecordData recordData = l_asc.LastOrDefault(r => r.Data is eltavio.StartAutoTradingCmd);

                        if (atStart != null && recordData != null)
                        {
                            l_recordData.Add(atStart);
                            l_recordData.Add(recordData);

                            l_startATCommands.Add(recordData);
                        }
                    }

                    if (l_startATCommands.Any())
                    {
                        ILogsModuleExt[] arrLogsModuleCommut = l_arrLogsModuleActiveTrading.Where(p => p.ProcessType == ProductType.ProxyClient).ToArray();

                        l_searchData = GetRecords(arrLogsModuleCommut, timeEnd: time, filterStops: GetFilterStops(l_recordData), isBreak: isBreak, levels: new[] { "03" }).ToArray();

                        ILogsModuleExt[] moduleServers = modules.Where(r => r.ProcessType == ProductType.ProxyServer).ToArray();

                        // The aF records come from the ProxyServer modules of the full module
                        // list, not only the active ones, and all of them are added.
                        l_searchData = GetRecords(moduleServers, timeEnd: time, filterStops: GetFilterStops(l_recordData), isBreak: isBreak, levels: new[] { "aF" }).ToArray();

                        l_recordData.AddRange(l_searchData);
                    }
                }
            }

            // Profile and mapping records are added for the resolved time. The flag is true when
            // no profile id came from a connection event, and the process id, profile id and
            // symbol may each still be null.
            l_recordData.AddRange(GetProfilesAndMappingForTimeData(modules, timeSettings.Value,
                !profileId.HasValue, mcId, profileId, symbol, isBreak));

            // LINQ OrderBy is stable, so the last key is primary: records sort by RecTime, ties by
            // OrderZ, then by IndexFromModule. For example, two records at one time with OrderZ 2
            // and 1 come out with OrderZ 1 first.
            return l_recordData.OrderBy(o => o.IndexFromModule).OrderBy(o => o.OrderZ).OrderBy(o => o.RecTime).ToList();
        }
    }
}
