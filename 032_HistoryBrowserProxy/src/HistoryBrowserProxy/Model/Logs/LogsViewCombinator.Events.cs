/*
 * Builds a tree of time ranges from log records by pairing opening and closing records by code and
 * id. Top-level nodes are application containers and TradingServer processes. Containers nest WSP
 * ranges, which nest charts and auto-trading switch points. Servers nest profiles, which nest
 * auto-trading sessions. Chart nodes come only from a chain of command, event and link records
 * followed outward from each WSP's opening record. Any exception ends the whole build and returns
 * the nodes collected so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HistoryBrowserProxy.Interface;
using System.Collections;
using BrineLia;
using HistoryBrowserProxy.View;
using System.Windows;
using eltavio;

namespace HistoryBrowserProxy.Model.Logs
{
    public partial class LogsViewCombinator
    {
        /// <summary>
        /// Returns only the top-level container and TradingServer nodes; all deeper nodes hang
        /// under them through AddChild, so callers walk the tree from this list. isBreak is passed
        /// unchanged to every GetRecords call.
        /// </summary>
        public static IEnumerable<ITreeBase> EventsCombi(ILogsModuleExt[] modules, Func<bool> isBreak = null)
        {
            // Receives top-level nodes one at a time, so after an exception it still holds every
            // node added before the failure.
            List<ITreeBase> listObj = new List<ITreeBase>();
            EventDiapason conteinerDT, wspDT, chartDT, tsDT, profileDT;
            try
            {

                #region Разделы (Обработка контейнера приложения)
                // Takes every M0 record from the given modules with no start or end time, sorted
                // by time; each one opens one container node.
                var containerList_ContainerOpen = GetRecords(modules, default(DateTime?), default(DateTime?), null, null, isBreak, "M0").OrderBy(o => o.RecTime).ToArray();
                RecordData recordTemp = null;
                foreach (var item_ContainerOpen in containerList_ContainerOpen)
                {

                    // The end stays null unless a matching M1 record is found. Data must be
                    // IProcessInfo, otherwise the cast yields null, the exception is caught below
                    // and the build stops.
                    conteinerDT = new EventDiapason(String.Format("Container ProcessId: {0}", (item_ContainerOpen.Data as IProcessInfo).processID), item_ContainerOpen.RecTime, null, item_ContainerOpen);
                    // Searches the opening record's own AllModules from its time on, keeping only
                    // M1 records with the same processID. The earliest one closes the range: for
                    // M0 pid 42 at t=5 and M1 pid 42 at t=9 and t=12, the stop is 9.
                    var logContainer = GetRecords(item_ContainerOpen.Module.AllModules, item_ContainerOpen.RecTime, null, null, null, isBreak, "M1").Where(r => (r.Data as IProcessInfo).processID == (item_ContainerOpen.Data as IProcessInfo).processID).OrderBy(o => o.RecTime);
                    recordTemp = logContainer.FirstOrDefault();
                    if (recordTemp != null)
                    {
                        conteinerDT.DTStop = recordTemp.RecTime;
                    }
                    listObj.Add(conteinerDT);
                #endregion

                    #region Разделы (Обработка WSP)
                    // W1–W5 records limited to this container's time span; a null stop is passed
                    // as is.
                    var containerList_WSP = GetRecords(item_ContainerOpen.Module.AllModules, conteinerDT.DTStart, conteinerDT.DTStop, null, null, isBreak, "W1", "W2", "W3", "W4", "W5").OrderBy(o => o.RecTime).ToArray();


                    // Each distinct wspID gets at most one WSP node.
                    var wspIdLst = containerList_WSP.Select(r => (r.Data as IWSPEvent).wspID).Distinct().ToArray();



                    foreach (var item_id_WSP in wspIdLst)
                    {
                        // The latest W1 is used, so a WSP opened twice inside one container is
                        // shown only from its last opening.
                        recordTemp = containerList_WSP.LastOrDefault(r => r.Code == "W1" && (r.Data as IWSPEvent).wspID == item_id_WSP);
                        // The node name comes from the latest titled record for the id; without
                        // both an opening and a title the id is skipped.
                        RecordData recordNameWSP = containerList_WSP.LastOrDefault(r => r.Data is ITitle && (r.Data as IWSPEvent).wspID == item_id_WSP);
                        if (recordTemp == null || recordNameWSP == null)
                        {
                            continue;
                        }
                        wspDT = new EventDiapason(String.Format("WSP {0}", (recordNameWSP.Data as ITitle).name), recordTemp.RecTime, null, recordTemp);
                        // RecTime >= DTStart drops closings that belong to an earlier opening.
                        // With W1 at t=3 and t=8 and W4 at t=5 and t=10, the range is 8–10; with
                        // only W4 at t=5, the stop stays null.
                        recordTemp = containerList_WSP.LastOrDefault(r => (r.Code == "W4" || r.Code == "W3") && (r.Data as IWSPEvent).wspID == item_id_WSP && r.RecTime >= wspDT.DTStart);
                        if (recordTemp != null)
                        {
                            wspDT.DTStop = recordTemp.RecTime;
                        }
                        conteinerDT.AddChild(wspDT, true);

                        #region Обработка общей цепочки на основе событий
                        // Acts as a worklist. Records are appended while the list is being walked,
                        // so every found record is itself expanded later.
                        var containerList_CommandLink = new List<RecordData>();

                        recordTemp = null;
                        // Starting at -1 makes the first pass seed from the W1 record; the loop
                        // condition then moves i to 0 for the first appended record.
                        int i = -1;
                        do
                        {
                            // True only on the first pass; after that the list is non-empty.
                            if (containerList_CommandLink.Count == 0)
                            {
                                recordTemp = containerList_WSP.LastOrDefault(r => r.Code == "W1" && (r.Data as IWSPEvent).wspID == item_id_WSP);
                            }
                            else
                            {
                                // Takes the next unexpanded record. The loop ends when i reaches
                                // Count, meaning nothing new was found by the last expansions. If
                                // the seed adds nothing, the chain is empty.
                                recordTemp = containerList_CommandLink[i];
                            }

                            // Link interfaces are checked before plain command or event handling,
                            // because a link record may also be a command or an event.
                            if ((recordTemp.Data is IMCCommand) || (recordTemp.Data is IEvent))
                            {
                                if (recordTemp.Data is ICommandEventLink)
                                {
                                    // A command-to-event link is followed forward to the event
                                    // carrying the same eventID.
                                    if (recordTemp.Data is CommandGenerateEvent)
                                    {
                                        // The search covers the current record's time up to the
                                        // WSP stop, in the same process. AddRange enumerates the
                                        // result at once, so the lambda reads recordTemp while it
                                        // still holds the record being expanded. baseFilterFunc
                                        // also receives the chain built so far.
                                        containerList_CommandLink.AddRange(
                                            GetRecords(
                                                recordTemp.Module.AllModules,
                                                recordTemp.RecTime,
                                                wspDT.DTStop,
                                                r =>
                                                {
                                                    IEvent candidateEvent = r.Data as IEvent;
                                                    return (baseFilterFunc(containerList_CommandLink, r)) && (candidateEvent != null) && 
                                                        (r.Module.ProcessId == recordTemp.Module.ProcessId) &&
                                                        (candidateEvent.eventID == (recordTemp.Data as ICommandEventLink).eventID);
                                                }, null, isBreak, typeof(IEvent))
                                                );
                                    }
                                    else if (recordTemp.Data is EventGenerateCommand)
                                    {
                                        // An event-to-command link is followed to the command with
                                        // the same cmdID.
                                        containerList_CommandLink.AddRange(
                                            GetRecords(
                                                recordTemp.Module.AllModules,
                                                recordTemp.RecTime,
                                                wspDT.DTStop,
                                                r =>
                                                {
                                                    IMCCommand candidateCommand = r.Data as IMCCommand;
                                                    return (baseFilterFunc(containerList_CommandLink, r)) && (candidateCommand != null) && 
                                                        (r.Module.ProcessId == recordTemp.Module.ProcessId) &&
                                                        (candidateCommand.cmdID == (recordTemp.Data as ICommandEventLink).cmdID);
                                                }, null, isBreak, typeof(IMCCommand))
                                                );
                                    }

                                }
                                else if (recordTemp.Data is IMCCommand)
                                {
                                    // A plain command is followed to links that spawn new commands
                                    // from it (SrcCmdID) and, in the next call, to links that name
                                    // it in an event link.
                                    containerList_CommandLink.AddRange(
                                        GetRecords(
                                            recordTemp.Module.AllModules,
                                            recordTemp.RecTime,
                                            wspDT.DTStop,
                                            r =>
                                            {
                                                ICommandGenCommandLink candidateLink = r.Data as ICommandGenCommandLink;
                                                return (baseFilterFunc(containerList_CommandLink, r)) && (candidateLink != null) && 
                                                    (r.Module.ProcessId == recordTemp.Module.ProcessId) &&
                                                    (candidateLink.SrcCmdID == (recordTemp.Data as IMCCommand).cmdID);
                                            }, null, isBreak, typeof(ICommandGenCommandLink))
                                        );
                                    // A second search over the same window, kept separate because
                                    // the candidate type and matching field differ.
                                    containerList_CommandLink.AddRange(
                                        GetRecords(
                                            recordTemp.Module.AllModules,
                                            recordTemp.RecTime,
                                            wspDT.DTStop,
                                            r =>
                                            {
                                                ICommandEventLink candidateLink = r.Data as ICommandEventLink;
                                                return (baseFilterFunc(containerList_CommandLink, r)) && (candidateLink != null) && 
                                                    (r.Module.ProcessId == recordTemp.Module.ProcessId) &&
                                                    (candidateLink.cmdID == (recordTemp.Data as IMCCommand).cmdID);
                                            }, null, isBreak, typeof(ICommandEventLink))
                                        );
                                }
                                else
                                {
                                    // Under the outer condition this branch handles plain events;
                                    // it finds links that carry the event's eventID.
                                    containerList_CommandLink.AddRange(
                                        GetRecords(
                                            recordTemp.Module.AllModules,
                                            recordTemp.RecTime,
                                            wspDT.DTStop,
                                            r =>
                                            {
                                                ICommandEventLink candidateLink = r.Data as ICommandEventLink;
                                                return (baseFilterFunc(containerList_CommandLink, r)) && (candidateLink != null) && 
                                                    (r.Module.ProcessId == recordTemp.Module.ProcessId) &&
                                                    (candidateLink.eventID == (recordTemp.Data as IEvent).eventID);
                                            }, null, isBreak, typeof(ICommandEventLink))
                                        );
                                }
                            }

                            // Runs independently of the branch above. A command-to-command link is
                            // followed to the command whose cmdID equals NewCmdID.
                            if (recordTemp.Data is ICommandGenCommandLink)
                            {
                                containerList_CommandLink.AddRange(
                                    GetRecords(
                                        recordTemp.Module.AllModules,
                                        recordTemp.RecTime,
                                        wspDT.DTStop,
                                        r =>
                                        {
                                            IMCCommand candidateCommand = r.Data as IMCCommand;
                                            return (baseFilterFunc(containerList_CommandLink, r)) && (candidateCommand != null) && 
                                                (r.Module.ProcessId == recordTemp.Module.ProcessId) &&
                                                (candidateCommand.cmdID == (recordTemp.Data as ICommandGenCommandLink).NewCmdID);
                                        }, null, isBreak, typeof(IMCCommand))
                                    );
                            }
                        } while (++i < containerList_CommandLink.Count);
                        #endregion 

                        #region Обработка разделов графиков
                        // Charts are taken only from C1 records reached through the chain, so a
                        // chart created outside that chain gets no node under this WSP.
                        var containerList_Chart = containerList_CommandLink.Where(r => r.Code == "C1").OrderBy(o => o.RecTime).ToArray();
                        foreach (var item_ChartCreated in containerList_Chart)
                        {
                            chartDT = new EventDiapason(String.Format("Chart {0}", (item_ChartCreated.Data as ITitle).name), item_ChartCreated.RecTime, null, item_ChartCreated);
                            // The close is the earliest C2 with the same chartID from the chart's
                            // creation on. The search has no upper bound, so the close may fall
                            // after the WSP's own stop.
                            recordTemp = GetRecords(item_ChartCreated.Module.AllModules, item_ChartCreated.RecTime, null, r => (r.Data as IChartEvent) != null && (r.Data as IChartEvent).chartID == (item_ChartCreated.Data as IChartEvent).chartID, null, isBreak, "C2").OrderBy(o => o.RecTime).FirstOrDefault();
                            if (recordTemp != null)
                            {
                                chartDT.DTStop = recordTemp.RecTime;
                            }
                            wspDT.AddChild(chartDT, true);

                            // CA switch records are searched in the top-level modules, not in the
                            // chart record's AllModules, within the chart's span and for the same
                            // chartID.
                            var atSwitchers = GetRecords(modules, chartDT.DTStart, chartDT.DTStop, r => (r.Data as IChartEvent) != null && (r.Data as IChartEvent).chartID == (item_ChartCreated.Data as IChartEvent).chartID, null, isBreak, "CA").OrderBy(o => o.RecTime).ToArray();

                            foreach (var item_ATSwitcher in atSwitchers)
                            {
                                CChartATSwitchCmd cmd = item_ATSwitcher.Data as CChartATSwitchCmd;
                                // Each switch becomes a single point in time rather than a range.
                                // Its label text depends on turnOn.
                                var timeLine = new TimeEventGeneric(String.Format("{0} автоторговли", cmd.turnOn ? "Включение":"Выключение"), "", item_ATSwitcher.RecTime, item_ATSwitcher);
                                chartDT.AddChild(timeLine, true);
                            }
                        }
                        #endregion
                    }
                }
                #endregion
                #region Разделы (Обработка TradingServer)
                // TradingServer processes follow the container pattern: S0 opens a range and the
                // earliest S1 with the same processID closes it.
                var containerList_TradingServer = GetRecords(modules, default(DateTime?), default(DateTime?), null, null, isBreak, "S0").OrderBy(o => o.RecTime).ToArray();
                foreach (var item_TradingServer in containerList_TradingServer)
                {
                    tsDT = new EventDiapason(String.Format("TradingServer ProcessId: {0}", (item_TradingServer.Data as IProcessInfo).processID), item_TradingServer.RecTime, null, item_TradingServer);
                    var logContainer = GetRecords(item_TradingServer.Module.AllModules, item_TradingServer.RecTime, null, null, null, isBreak, "S1").Where(r => (r.Data as IProcessInfo).processID == (item_TradingServer.Data as IProcessInfo).processID).OrderBy(o => o.RecTime);
                    recordTemp = logContainer.FirstOrDefault();
                    if (recordTemp != null)
                    {
                        tsDT.DTStop = recordTemp.RecTime;
                    }
                    // Added at top level next to the containers, after all of them.
                    listObj.Add(tsDT);
                    #region Обработка TC TE TD
                    // TC, TE and TD records from all modules within the server's span, sorted by
                    // time. The sorting makes First and Last below the earliest and the latest.
                    var logRecordsTC = GetRecords(modules, tsDT.DTStart, tsDT.DTStop, null, null, isBreak, "TC", "TE", "TD").OrderBy(o => o.RecTime).ToArray();

                    // Records are grouped by profileID; each distinct id is handled once.
                    var profileIds = logRecordsTC.Select(s => (s.Data as IProfileObject).profileID).Distinct();
                    foreach (var item_ProfileID in profileIds)
                    {
                        var targetConnect = logRecordsTC.Where(r => (r.Data as IProfileObject).profileID == item_ProfileID).ToArray();

                        // A profile without a TC record gets no node, even if TE or TD records
                        // exist for it.
                        if (targetConnect.Any(r => r.Code == "TC"))
                        {
                            // The earliest TC is used as the start and provides the profile and
                            // datafeed names.
                            var target_TC = targetConnect.Where(r => r.Code == "TC").First();
                            ProfileConnectedWithParamsEvent data_item_Profile = (target_TC.Data as ProfileConnectedWithParamsEvent);

                            profileDT = new EventDiapason(String.Format("Profile {0} - {1}", data_item_Profile.profileName, data_item_Profile.datafeedName), target_TC.RecTime, null, target_TC);
                            // The stop is the latest record for the profile, whatever its code. TC
                            // at t=2, TE at t=6 and TD at t=9 give 2–9. A profile with only a TC
                            // record keeps a null stop.
                            if (targetConnect.Length > 1)
                            {
                                recordTemp = targetConnect.Last();
                                if (recordTemp != null)
                                {
                                    profileDT.DTStop = recordTemp.RecTime;
                                }
                            }
                            tsDT.AddChild(profileDT, true);
                            // A0 records for this profile within its span supply the controller
                            // ids.
                            var lst = GetRecords(modules, profileDT.DTStart, profileDT.DTStop, r => r.Data is IProfileObject && ((r.Data as IProfileObject).profileID == data_item_Profile.profileID), null, isBreak, "A0").OrderBy(o => o.RecTime).ToArray();
                            // Select is bound to the A0 array before lst is replaced, so the ids
                            // always come from A0 records only. The query is evaluated again on
                            // each use.
                            var list_ATIds = lst.Select(r => (r.Data as IAutoTradingObject).m_controller_id).Distinct();
                            // A7 records for those controllers are merged in and the combined set
                            // is sorted again, so each controller's A0 and A7 records interleave
                            // by time.
                            lst = lst.Union(GetRecords(modules, profileDT.DTStart, profileDT.DTStop, r => r.Data is IAutoTradingObject && list_ATIds.Contains((r.Data as IAutoTradingObject).m_controller_id), null, isBreak, "A7")).OrderBy(o => o.RecTime).ToArray();
                            foreach (var ATId in list_ATIds)
                            {
                                var records = lst.Where(r => (r.Data is IAutoTradingObject) && (r.Data as IAutoTradingObject).m_controller_id == ATId).OrderBy(r => r.RecTime).ToArray();
                                EventDiapason autoTD = null;
                                // Walks records from index 0 to the last one, in time order.
                                for (int i = -1; ++i != records.Length;)
                                {
                                    RecordData item_ATEventRecord = records[i];

                                    // Each A0 opens a new session node, and each later non-A0
                                    // record moves that session's stop. A0 at t=1, A7 at t=4, A0
                                    // at t=6 and A7 at t=9 give two sessions, 1–4 and 6–9.
                                    if (item_ATEventRecord.Code == "A0")
                                    {
                                        StartAutoTradingEvent AS_Dat = item_ATEventRecord.Data as StartAutoTradingEvent;
                                        autoTD = new EventDiapason(String.Format("AutoTrading {0} - {1}", AS_Dat.m_symbol_ctx.symbol.symbolName, AS_Dat.m_symbol_ctx.resolution), item_ATEventRecord.RecTime, null, item_ATEventRecord);
                                        profileDT.AddChild(autoTD, true);
                                    }
                                    else if(autoTD != null)
                                    {
                                        // Repeated A7 records keep moving the stop, so the last
                                        // one wins. Records before the first A0 are ignored
                                        // because autoTD is still null.
                                        autoTD.DTStop = item_ATEventRecord.RecTime;
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }
                #endregion
            }
            catch (Exception)
            {
            }

            // Reached after success or after a swallowed exception; in the latter case the result
            // holds only the nodes built before the failure.
            return listObj;
        }
        /// <summary>
        /// Returns a new empty list for any record and any IsUpTime value.
        /// </summary>
        static IEnumerable<RecordData> GetRelationRecords(RecordData record, bool? IsUpTime= null)
        {
            return new List<RecordData>();
        }
    }
}
