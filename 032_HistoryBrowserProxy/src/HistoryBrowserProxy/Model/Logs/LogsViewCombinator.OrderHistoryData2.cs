/*
 * Builds the full log history for one order across several process modules. It first gathers
 * records that mention the order id, then follows links from each gathered record to the commands,
 * events, packages, controllers and host records they refer to. AllRecords serves as both the
 * result and a work queue: the main loop re-reads its Count on every pass and appends each
 * record's finds to its end, so new records are expanded in turn. Visited sets stop any command,
 * event, package or host id from being searched twice, which also ends the expansion. After the
 * loop, broker place and cancel commands and profile timing records are added, and the list is
 * returned sorted by time, with discovery order breaking ties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using HistoryBrowserProxy.Interface;
using BrineLia;
using System.Threading;

using Timer = System.Timers.Timer;

using System.Windows;

using eltavio;

namespace HistoryBrowserProxy.Model.Logs
{
    public partial class LogsViewCombinator
    {
        /// <summary>
        /// Load history for symbol order.
        /// </summary>
        public static List<RecordData> GetOrderHistoryData2(ILogsModuleExt[] modules, int mcOrderID, Func<bool> isBreak = null)
        {
            // Holds the seed records first; the loop below appends to it while iterating, so it
            // ends up holding every record found.
            var AllRecords = new List<RecordData>();
            // Seed query over all modules, limited to the codes GetCodesByInterfase returns for
            // four interfaces. A record matches when its data carries the order id directly, as a
            // single order, inside an order list, or in an ids list. LINQ sorts are stable, so the
            // second OrderByDescending decides the order and the first only breaks ties: newest
            // RecTime first, then highest IndexFromModule. For example, seeds at 10:05 and 10:00
            // become indexes 0 and 1.
            AllRecords.AddRange(
                GetRecords(modules
                    , null
                    , null
                    , r =>
                        r.Data is IMCOrderID
                        ? (r.Data as IMCOrderID).mcID == mcOrderID
                        : r.Data is IATMCOrder
                        ? (r.Data as IATMCOrder).order != null
                          && (r.Data as IATMCOrder).order.mcID == mcOrderID
                        : r.Data is IATMCOrders
                        ? (r.Data as IATMCOrders).orders != null
                          && (r.Data as IATMCOrders).orders.Any(o => o.mcID == mcOrderID)
                        : r.Data is IATPOrders
                          && (r.Data as IATPOrders).ids.Any(id => id == mcOrderID)
                    , null
                    , isBreak
                    , GetCodesByInterfase(typeof(IMCOrderID), typeof(IATMCOrder), typeof(IATMCOrders), typeof(IATPOrders))).
                OrderByDescending(o => o.IndexFromModule).
                OrderByDescending(o => o.RecTime).
                ToList()
            );
            // Controller ids whose A0/A7 records have already been searched; keyed by controller
            // id alone, not by process.
            var dictControllers = new List<int>();
            // Visited ids per kind and process, keyed like "IMCCommand_12" (interface name,
            // underscore, process id). An id is added before its search runs, so each id is looked
            // up once per key, and the expansion stops when no new ids appear. Values are boxed
            // ints, and Contains compares them by value.
            var dictEntityData = new Dictionary<string, List<object>>();
            // Shared by all branches below; each branch sets it just before the GetRecords call
            // whose predicate reads it.
            var valueFind = 0;
            // Second key for package searches: the controller id that must match alongside the
            // package id.
            var valueFindHelper = 0;
            // Count is re-read on every pass, so records appended at the end of an iteration are
            // expanded later; the loop ends once the index catches up with a list that stopped
            // growing.
            for (var i = 0; i < AllRecords.Count; i++)
            {
                // Checked once per record, so a long expansion can be cancelled between lookups.
                if (isBreak != null && isBreak())
                {
                    // A cancelled search yields an empty list, not the partial history.
                    return new List<RecordData>();
                }
                // Finds for this record only; they are appended to AllRecords after all branches
                // have run.
                var newRecords = new List<RecordData>();
                var record = AllRecords[i];
                // Discovery position, inverted after the loop to break ties in the final sort.
                record.OrderZ = i;
                var data = record.Data;
                
                // The branches below are separate ifs, so a data object that implements several of
                // the checked types triggers each matching search.
                if (data is IMCCommand
                    || data is IEvent)
                {
                    // A record that is both a command and an event counts as a command unless its
                    // concrete link type says otherwise.
                    var isCommand = data is IMCCommand;
                    // For link records the concrete type decides: CommandGenerateEvent is taken as
                    // the command side, EventGenerateCommand as the event side.
                    if (data is ICommandEventLink)
                    {
                       //Validating specific fact.
                        if (data is CommandGenerateEvent
                        )
                            isCommand = true;
                        else if (data is EventGenerateCommand
                        )
                            isCommand = false;
                    }
                    if (isCommand)
                    {
                        // Visited key per process, so equal cmdIDs from different processes are
                        // searched separately.
                        var dictName = $"{typeof(IMCCommand).Name}_{record.Module.ProcessId}";
                        if (!dictEntityData.ContainsKey(dictName))
                        {
                            dictEntityData.Add(dictName, new List<object>());
                        }
                        valueFind = (data as IMCCommand).cmdID;
                        // Skips ids already searched for this process, which also stops cycles
                        // between linked commands.
                        if (!dictEntityData[dictName].Contains(valueFind))
                        {
                            dictEntityData[dictName].Add(valueFind);
                            // Searches only the record's own process, with its RecTime as the
                            // third argument, for the command itself and for link records that
                            // name it as their NewCmdID. GetFilterStops receives everything
                            // gathered so far, including this iteration's finds.
                            newRecords.AddRange(
                                GetRecords(modules.Where(m => m.ProcessId == record.Module.ProcessId).ToArray()
                                         , null
                                         , record.RecTime
                                         , r => r.Data is IMCCommand
                                         ? valueFind.Equals((r.Data as IMCCommand).cmdID)
                                         : r.Data is ICommandGenCommandLink
                                         ? valueFind.Equals((r.Data as ICommandGenCommandLink).NewCmdID)
                                         : r.Data is IFromProcessCommandGenCommandLink
                                         && valueFind.Equals((r.Data as IFromProcessCommandGenCommandLink).NewCmdID)
                                         , GetFilterStops(AllRecords.Union(newRecords))
                                         , isBreak
                                         , GetCodesByInterfase(typeof(IMCCommand), typeof(ICommandGenCommandLink), typeof(IFromProcessCommandGenCommandLink))
                                )
                            );
                        }
                    }
                    else
                    {
                        // Mirrors the command side: a same-process visited key, with lookup by
                        // eventID and by the NewEventID of event links.
                        var dictName = $"{typeof(IEvent).Name}_{record.Module.ProcessId}";
                        if (!dictEntityData.ContainsKey(dictName))
                        {
                            dictEntityData.Add(dictName, new List<object>());
                        }
                        valueFind = (data as IEvent).eventID;
                        if (!dictEntityData[dictName].Contains(valueFind))
                        {
                            dictEntityData[dictName].Add(valueFind);
                            newRecords.AddRange(
                                GetRecords(modules.Where(m => m.ProcessId == record.Module.ProcessId).ToArray()
                                         , null
                                         , record.RecTime
                                         , r => r.Data is IEvent
                                         ? valueFind.Equals((r.Data as IEvent).eventID)
                                         : r.Data is IEventGenEventLink
                                         ? valueFind.Equals((r.Data as IEventGenEventLink).NewEventID)
                                         : r.Data is IFromProcessEventGenEventLink
                                         && valueFind.Equals((r.Data as IFromProcessEventGenEventLink).NewEventID)
                                         , GetFilterStops(AllRecords.Union(newRecords))
                                         , isBreak
                                         , GetCodesByInterfase(typeof(IEvent), typeof(IEventGenEventLink), typeof(IFromProcessEventGenEventLink))
                                )
                            );
                        }
                    }
                }
                // Walks a command link backwards: its source command id is searched with the same
                // predicate as a command. It shares this process's IMCCommand visited set, so a
                // command reached either way is searched only once.
                if (data is ICommandGenCommandLink)
                {
                    var dictName = $"{typeof(IMCCommand).Name}_{record.Module.ProcessId}";
                    if (!dictEntityData.ContainsKey(dictName))
                    {
                        dictEntityData.Add(dictName, new List<object>());
                    }
                    valueFind = (data as ICommandGenCommandLink).SrcCmdID;
                    if (!dictEntityData[dictName].Contains(valueFind))
                    {
                        dictEntityData[dictName].Add(valueFind);
                        newRecords.AddRange(
                            GetRecords(modules.Where(m => m.ProcessId == record.Module.ProcessId).ToArray()
                                     , null
                                     , record.RecTime
                                     , r => r.Data is IMCCommand
                                     ? valueFind.Equals((r.Data as IMCCommand).cmdID)
                                     : r.Data is ICommandGenCommandLink
                                     ? valueFind.Equals((r.Data as ICommandGenCommandLink).NewCmdID)
                                     : r.Data is IFromProcessCommandGenCommandLink
                                     && valueFind.Equals((r.Data as IFromProcessCommandGenCommandLink).NewCmdID)
                                     , GetFilterStops(AllRecords.Union(newRecords))
                                     , isBreak
                                     , GetCodesByInterfase(typeof(IMCCommand), typeof(ICommandGenCommandLink), typeof(IFromProcessCommandGenCommandLink))
                            )
                        );
                    }
                }
                
                // Same backward walk for event links via SrcEventID, sharing the IEvent visited
                // set of this process.
                if (data is IEventGenEventLink)
                {
                    var dictName = $"{typeof(IEvent).Name}_{record.Module.ProcessId}";
                    if (!dictEntityData.ContainsKey(dictName))
                    {
                        dictEntityData.Add(dictName, new List<object>());
                    }
                    valueFind = (data as IEventGenEventLink).SrcEventID;
                    if (!dictEntityData[dictName].Contains(valueFind))
                    {
                        dictEntityData[dictName].Add(valueFind);
                        newRecords.AddRange(
                            GetRecords(modules.Where(m => m.ProcessId == record.Module.ProcessId).ToArray()
                                     , null
                                     , record.RecTime
                                     , r => r.Data is IEvent
                                     ? valueFind.Equals((r.Data as IEvent).eventID)
                                     : r.Data is IEventGenEventLink
                                     ? valueFind.Equals((r.Data as IEventGenEventLink).NewEventID)
                                     : r.Data is IFromProcessEventGenEventLink
                                     && valueFind.Equals((r.Data as IFromProcessEventGenEventLink).NewEventID)
                                     , GetFilterStops(AllRecords.Union(newRecords))
                                     , isBreak
                                     , GetCodesByInterfase(typeof(IEvent), typeof(IEventGenEventLink), typeof(IFromProcessEventGenEventLink))
                            )
                        );
                    }
                }
                // Packages are marked visited by packageID alone within a process, while the
                // search also requires the same m_controller_id. A later package in that process
                // with the same packageID but another controller is therefore not searched.
                if (data is IATOrderPackage)
                {
                    var dictName = $"{typeof(IATOrderPackage).Name}_{record.Module.ProcessId}";
                    if (!dictEntityData.ContainsKey(dictName))
                    {
                        dictEntityData.Add(dictName, new List<object>());
                    }
                    // valueFind is an int, so packageID is cast; the predicate casts the same way,
                    // so the two values compare equal.
                    valueFind = (int)(data as IATOrderPackage).packageID;
                    if (!dictEntityData[dictName].Contains(valueFind))
                    {
                        // Set only for a package id not yet visited, just before the search that
                        // reads it.
                        valueFindHelper = (data as IATOrderPackage).m_controller_id;
                        dictEntityData[dictName].Add(valueFind);
                        newRecords.AddRange(
                            GetRecords(modules.Where(m => m.ProcessId == record.Module.ProcessId).ToArray()
                                     , null
                                     , record.RecTime
                                     , r => r.Data is IATOrderPackage
                                    && valueFind.Equals((int)(r.Data as IATOrderPackage).packageID)
                                    && valueFindHelper.Equals((r.Data as IATOrderPackage).m_controller_id)
                                     , GetFilterStops(AllRecords.Union(newRecords))
                                     , isBreak
                                     , GetCodesByInterfase(typeof(IATOrderPackage))
                        )
                       );
                    }
                }
                // Cross-process command link: the source id belongs to another process. Both the
                // visited key and the searched modules therefore use SrcProcessID rather than the
                // record's own process, and the id joins that process's IMCCommand set.
                if (data is IFromProcessCommandGenCommandLink)
                {
                    var dictName = $"{typeof(IMCCommand).Name}_{(data as IFromProcessCommandGenCommandLink).SrcProcessID}";
                    if (!dictEntityData.ContainsKey(dictName))
                    {
                        dictEntityData.Add(dictName, new List<object>());
                    }
                    valueFind = (data as IFromProcessCommandGenCommandLink).SrcCmdID;
                    if (!dictEntityData[dictName].Contains(valueFind))
                    {
                        dictEntityData[dictName].Add(valueFind);
                        newRecords.AddRange(
                            GetRecords(modules.Where(m => m.ProcessId == (data as IFromProcessCommandGenCommandLink).SrcProcessID).ToArray()
                                     , null
                                     , record.RecTime
                                     , r => r.Data is IMCCommand
                                     ? valueFind.Equals((r.Data as IMCCommand).cmdID)
                                     : r.Data is ICommandGenCommandLink
                                     ? valueFind.Equals((r.Data as ICommandGenCommandLink).NewCmdID)
                                     : r.Data is IFromProcessCommandGenCommandLink
                                     && valueFind.Equals((r.Data as IFromProcessCommandGenCommandLink).NewCmdID)
                                     , GetFilterStops(AllRecords.Union(newRecords))
                                     , isBreak
                                     , GetCodesByInterfase(typeof(IMCCommand), typeof(ICommandGenCommandLink), typeof(IFromProcessCommandGenCommandLink))
                            )
                            );
                    }
                }

                // Same as the cross-process command link, but for events raised from another
                // process.
                if (data is IFromProcessEventGenEventLink)
                {
                    var dictName = $"{typeof(IEvent).Name}_{(data as IFromProcessEventGenEventLink).SrcProcessID}";
                    if (!dictEntityData.ContainsKey(dictName))
                    {
                        dictEntityData.Add(dictName, new List<object>());
                    }
                    valueFind = (data as IFromProcessEventGenEventLink).SrcEventID;
                    if (!dictEntityData[dictName].Contains(valueFind))
                    {
                        dictEntityData[dictName].Add(valueFind);
                        newRecords.AddRange(
                            GetRecords(modules.Where(m => m.ProcessId == (data as IFromProcessEventGenEventLink).SrcProcessID).ToArray()
                                     , null
                                     , record.RecTime
                                     , r => r.Data is IEvent
                                     ? valueFind.Equals((r.Data as IEvent).eventID)
                                     : r.Data is IEventGenEventLink
                                     ? valueFind.Equals((r.Data as IEventGenEventLink).NewEventID)
                                     : r.Data is IFromProcessEventGenEventLink
                                     && valueFind.Equals((r.Data as IFromProcessEventGenEventLink).NewEventID)
                                     , GetFilterStops(AllRecords.Union(newRecords))
                                     , isBreak
                                     , GetCodesByInterfase(typeof(IEvent), typeof(IEventGenEventLink), typeof(IFromProcessEventGenEventLink))
                            )
                            );
                    }
                }

                // Each controller id gets a single search for its A0 and A7 records, taken from
                // the current record's process.
                if (data is IAutoTradingObject
                    && !dictControllers.Contains((data as IAutoTradingObject).m_controller_id))
                {
                    dictControllers.Add((data as IAutoTradingObject).m_controller_id);
                    // All modules are queried, but the predicate keeps only records from the
                    // current record's process with the same controller id; the codes narrow the
                    // query to A0 and A7.
                    var vmRecs = GetRecords(modules
                        , null
                        , null
                        , r => r.Data is IAutoTradingObject vm && r.Module.ProcessId == record.Module.ProcessId && vm.m_controller_id == (data as IAutoTradingObject).m_controller_id
                        , GetFilterStops(AllRecords.Union(newRecords))
                        , isBreak
                        , "A0", "A7").ToArray();

                    // AllRecords.First() is the newest seed record. The A0 taken is the last one
                    // in the returned order before that time, and the A7 is the first one after
                    // it, so at most one of each is added. For a seed at 10:05, an A0 at 09:50
                    // qualifies and one at 10:10 does not.
                    var startRec = vmRecs.Where(r => r.Code == "A0" && r.RecTime < AllRecords.First().RecTime).LastOrDefault();
                    if (startRec != null)
                        newRecords.Add(startRec);
                    var endRec = vmRecs.Where(r => r.Code == "A7" && r.RecTime > AllRecords.First().RecTime).FirstOrDefault();
                    if (endRec != null)
                        newRecords.Add(endRec);
                }
                // Host creation: the parent host id is followed to records in the same process
                // carrying that atmHostID, tracked per process under the IATMHostID key.
                if (data is ParentATMCreateATMHostCmd
                    )
                {
                    var dictName = $"{typeof(IATMHostID).Name}_{record.Module.ProcessId}";
                    if (!dictEntityData.ContainsKey(dictName))
                    {
                        dictEntityData.Add(dictName, new List<object>());
                    }
                    valueFind = (data as ParentATMCreateATMHostCmd).parentAtmHostID;
                    if (!dictEntityData[dictName].Contains(valueFind))
                    {
                        dictEntityData[dictName].Add(valueFind);
                        newRecords.AddRange(
                            GetRecords(modules.Where(m => m.ProcessId == record.Module.ProcessId).ToArray()
                                    , null
                                    , record.RecTime
                                    , r => r.Data is IATMHostID
                                    && valueFind.Equals((r.Data as IATMHostID).atmHostID)
                                    , GetFilterStops(AllRecords.Union(newRecords))
                                    , isBreak
                                    , GetCodesByInterfase(typeof(IATMHostID))
                        )
                       );
                    }
                }

                // newRecords is created fresh each pass and never null here; only a non-empty
                // batch is appended.
                if (newRecords != null
                    && newRecords.Any())
                {
                    // Reversed before appending, so the batch enters the queue in the opposite
                    // order from the one GetRecords returned.
                    newRecords.Reverse();
                    AllRecords.AddRange(newRecords);
                }
            }

            // Records added from here on are not expanded further and get no OrderZ in this
            // method.
            if (AllRecords.Any())
            {
                //Заливаем всю историю торгового процесса, если это возможно.
                var searchsData = AllRecords.Where(r => r.Data is OrderPlaced2tradingPluginEvent).ToArray();
                // For each placed-order event, the earliest command record with the same cmdID
                // opens the window and the event's own time closes it. Within the event's process,
                // B4 place commands whose orderID equals the event's mcID are added. The event is
                // read as an IMCCommand, and First needs at least one matching command record.
                if (searchsData.Any())
                {
                    foreach (var searchData in searchsData)
                    {
                        var record = AllRecords.Where(r => r.Data is IMCCommand 
                            && (r.Data as IMCCommand).cmdID == (searchData.Data as IMCCommand).cmdID).OrderBy(o => o.RecTime).First();
                        AllRecords.AddRange(
                            GetRecords(
                                modules.Where(m => m.ProcessId == searchData.Module.ProcessId).ToArray()
                                , record.RecTime
                                , searchData.RecTime
                                , r =>
                                    r.Data is CBrokerPlaceOrderCmd act
                                    && act.orderID == (searchData.Data as OrderPlaced2tradingPluginEvent).mcID
                                , GetFilterStops(AllRecords)
                                , isBreak: isBreak
                                , codes: "B4"
                            )
                        );
                    }
                }
                //Начали процесс снятия ордера.
                searchsData = AllRecords.Where(r => r.Data is ATPRealOrderCancel).OrderBy(o => o.RecTime).ToArray();
                // Only the earliest cancel record is used. Its process and time start a window
                // with no end, and B6 cancel commands whose orderID equals that record's mcID are
                // added.
                if (searchsData.Any())
                {
                    //записываем историю работы процесса.
                    AllRecords.AddRange(
                        GetRecords(
                            modules.Where(m => m.ProcessId == searchsData.First().Module.ProcessId).ToArray()
                            , searchsData.First().RecTime, null
                            , r =>
                                r.Data is CBrokerCancelOrderCmd ccoc
                                && ccoc.orderID == (searchsData.First().Data as IMCOrderID).mcID
                            , GetFilterStops(AllRecords)
                            , isBreak: isBreak
                            , codes: "B6"
                        )
                    );
                }

                //Records that around time constants between states.
                searchsData = AllRecords.Where(r => r.Data is IProfileObject).ToArray();
                // Each distinct (process, profileID) pair found so far selects TC, TD and TE
                // records up to the latest time already collected.
                if (searchsData.Any())
                {
                    // Taken before the profile records are added, so they cannot push the bound
                    // later.
                    var maxRecordTime = AllRecords.Max(m => m.RecTime);
                    // A list of pairs rather than a dictionary, because one process may hold
                    // several profiles.
                    var dictProcessProfiles = new List<KeyValuePair<int, int>>();
                    foreach (var item in searchsData)
                    {
                        // Deduplicates pairs, so repeated profile records do not widen the module
                        // filter or the predicate.
                        if (!dictProcessProfiles.Any(pp => pp.Key == item.Module.ProcessId && pp.Value == (item.Data as IProfileObject).profileID))
                        {
                            dictProcessProfiles.Add(new KeyValuePair<int, int>(item.Module.ProcessId, (item.Data as IProfileObject).profileID));
                        }
                    }
                    AllRecords.AddRange(
                        GetRecords(
                            modules.Where(m => dictProcessProfiles.Select(pp => pp.Key).Contains(m.ProcessId)).ToArray()
                            , null, maxRecordTime
                            , r =>
                                r.Data is IProfileObject obj
                                && dictProcessProfiles.Any(pp => pp.Key == r.Module.ProcessId && pp.Value == obj.profileID)
                            , GetFilterStops(AllRecords)
                            , isBreak
                            , "TC", "TD", "TE"
                        )
                    );
                }

            }
            // Inverts discovery positions using the final count, which includes post-loop
            // additions. With 10 records, OrderZ 0 becomes 9 and 5 becomes 4, so among records
            // with equal times the later-found one sorts first.
            AllRecords.ForEach((r, i) =>
            {
                r.OrderZ = AllRecords.Count - r.OrderZ - 1;
            }
            );

            // These sorts are stable too, so the last OrderBy rules: ascending RecTime, then
            // ascending inverted OrderZ, then ascending IndexFromModule.
            return AllRecords
                .OrderBy(o => o.IndexFromModule)
                .OrderBy(o => o.OrderZ)
                .OrderBy(o => o.RecTime)
                .ToList();
        }
    }
}
