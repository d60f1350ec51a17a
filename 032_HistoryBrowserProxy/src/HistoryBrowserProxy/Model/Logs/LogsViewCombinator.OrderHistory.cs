/*
 * Assembles the log history of one order across several log modules. GetOrderHistoryData first
 * finds records that carry the order id. It then reads the logs backwards from the newest of those
 * records in stepped windows, repeatedly pulling in lines related to anything already gathered.
 * Afterwards it appends matching broker place and cancel commands and profile records, and sorts
 * everything by time. GetOrderHistory takes that list, writes duplicate-id checks and a record
 * dump in debug mode, links records into a hierarchy, and passes only the parentless records to
 * GetViewOrderHistory.
 */
namespace HistoryBrowserProxy.Model.Logs
{
    using HistoryBrowserProxy.Interface;
    using BrineLia;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using eltavio;
    public partial class LogsViewCombinator
    {
        /// <summary>
        /// Returns an empty list when no record names mcOrderID or when isBreak reports an
        /// interrupt after a window read, so a caller never receives a partial history from an
        /// interrupted scan.
        /// </summary>
        public static List<RecordData> GetOrderHistoryData(ILogsModuleExt[] modules, int mcOrderID, Func<bool> isBreak = null)
        {
            List<RecordData> AllRecords = new List<RecordData>();
            // A record matches if the id is its own mcID, the mcID of its single order, the mcID
            // of any order in its list, or one of its ids; a null order or order list never
            // matches. The second orderby re-sorts the whole sequence, and LINQ ordering is
            // stable, so the list is newest first with IndexFromModule only breaking ties;
            // AllRecords.First() is therefore the newest match.
            AllRecords.AddRange(from o in GetRecords(modules, null, null, delegate (RecordData r) {
                return ((r.Data is IMCOrderID) ? ((r.Data as IMCOrderID).mcID == mcOrderID) : ((r.Data is IATMCOrder) ? ((r.Data as IATMCOrder).order != null) && ((r.Data as IATMCOrder).order.mcID == mcOrderID) : ((r.Data is IATMCOrders) ? (((r.Data as IATMCOrders).orders != null) && (from order in (r.Data as IATMCOrders).orders
                    where order.mcID == mcOrderID
                    select order).Any<ATInternalOrder>()) : ((r.Data is IATPOrders) && (from id in (r.Data as IATPOrders).ids
                    where id == mcOrderID
                    select id).Any<int>()))));
            }, null, isBreak, GetCodesByInterfase(new Type[] { typeof(IMCOrderID), typeof(IATMCOrder), typeof(IATMCOrders), typeof(IATPOrders) }))
                            orderby o.IndexFromModule descending
                            orderby o.RecTime descending
                            select o);
            // Nothing names the order, so the backward scan below has no starting time.
            if (!AllRecords.Any<RecordData>())
            {
                return AllRecords;
            }
            // Only lines with these codes can be linked to gathered records, so filterTA restricts
            // every module's reads to them.
            string[] filterTALogCodes = GetCodesByInterfase(new Type[] {
                typeof(IMCCommand), typeof(ICommandEventLink), typeof(ICommandGenCommandLink), typeof(IFromProcessCommandGenCommandLink), typeof(IEvent), typeof(IEventGenEventLink), typeof(IFromProcessEventGenEventLink), typeof(IATOrderPackage), typeof(IATMHostID),
                typeof(IAutoTradingObject)
             });
            LinesBaseFilter[] filterTA = (from m in modules
                                          select new LinesCodeFilterInfo(m, filterTALogCodes)).ToArray<LinesCodeFilterInfo>();
            // The extra millisecond makes the start position include lines stamped exactly at the
            // newest match's time.
            DateTime time = AllRecords.Max(r => r.RecTime).AddMilliseconds(1.0);
            FillLinesCache cache = new FillLinesCache();
            // Each window reads readByPosition lines, and the position steps back by
            // readByPosition / 100. For example, position 1500 steps to 500.
            int readByPosition = 100000;
            double positionForRead = LogsCombinator.GetPositionByDateTime(time, null, filterTA);
            double nextPosition = positionForRead - readByPosition / 100.0;
            // When the step would pass the start of the logs, the window shrinks to what is left.
            // For example, position 600 gives readByPosition 60000 and position 0.
            if (nextPosition < 0.0)
            {
                readByPosition = (int) (positionForRead * 100.0);
                nextPosition = 0.0;
            }
            positionForRead = nextPosition;
            List<RecordData> _previousDataForDelete = new List<RecordData>();
            DateTime _previousRecordTime = DateTime.MinValue;
            string[] autoTradingCodes = new string[] { "A0", "A7" };
            List<int> _checkProcesses = new List<int>();
            // After the window at position 0 is read, the next step computes readByPosition = 0 *
            // 100, which ends the loop.
            while ((positionForRead > -1.0) && (readByPosition > 0))
            {
                // Lines carried over from the previous window's edge are merged in so they are
                // tested again against records added since.
                RecordData[] lInfo = LogsCombinator.GetLines<RecordData>(RecordData.FuncCreator, readByPosition, positionForRead, isBreak, cache, null, null, filterTA)
                    .Union<RecordData>(_previousDataForDelete).ToArray<RecordData>();
                // An interrupt discards everything gathered so far rather than returning a partial
                // result.
                if ((lInfo == null) || ((isBreak != null) && isBreak.Invoke()))
                {
                    return new List<RecordData>();
                }
                if (lInfo.Length <= 0)
                {
                    break;
                }
                // previousAllRecord marks where the records not yet expanded begin. The inner loop
                // repeats until a pass adds nothing, which gathers every chain of related lines
                // that this window holds.
                int previousAllRecord = 0;
                while (previousAllRecord < AllRecords.Count)
                {
                    RecordData[] datAtProcess = (from r in AllRecords.Skip<RecordData>(previousAllRecord)
                                                 where (r.Data != null) && (r.Data is IAutoTradingObject)
                                                 select r).ToArray<RecordData>();
                    foreach (RecordData record in datAtProcess)
                    {
                        // The checked set holds controller ids only and lasts across all windows,
                        // so each controller id triggers one search for the whole call.
                        if (!_checkProcesses.Contains((record.Data as IAutoTradingObject).m_controller_id))
                        {
                            _checkProcesses.Add((record.Data as IAutoTradingObject).m_controller_id);
                            RecordData[] searchsData = GetRecords(modules, null, null, delegate (RecordData r) {
                                IAutoTradingObject autoTradingObject = r.Data as IAutoTradingObject;
                                return (autoTradingObject != null) && (r.Module.ProcessId == record.Module.ProcessId) && (autoTradingObject.m_controller_id == (record.Data as IAutoTradingObject).m_controller_id);
                            }, GetFilterStops(AllRecords), isBreak, autoTradingCodes).ToArray<RecordData>();
                            // The session frame is the latest A0 before the newest matched record
                            // and the earliest A7 after it, searched in the same process with the
                            // same controller id.
                            RecordData start = (from r in searchsData
                                                where (r.Code == "A0") && (r.RecTime < AllRecords.First<RecordData>().RecTime)
                                                select r).LastOrDefault<RecordData>();
                            if ((start != null) && !AllRecords.Contains(start))
                            {
                                AllRecords.Add(start);
                            }
                            RecordData end = (from r in searchsData
                                              where (r.Code == "A7") && (r.RecTime > AllRecords.First<RecordData>().RecTime)
                                              select r).FirstOrDefault<RecordData>();
                            if ((end != null) && !AllRecords.Contains(end))
                            {
                                AllRecords.Add(end);
                            }
                        }
                    }
                    // Each newly added record is tested against every line of the window in
                    // parallel. Distinct drops a line reached through several records, and lines
                    // already in AllRecords are filtered out below.
                    RecordData[] recordData = AllRecords.Skip<RecordData>(previousAllRecord)
                        .SelectMany<RecordData, RecordData>(record => lInfo.AsParallel<RecordData>().Where(r => record.GetIsDataRelationReverce(r)))
                        .Distinct<RecordData>().ToArray<RecordData>();
                    // The count is taken before appending, so the next pass expands exactly the
                    // lines appended now; the A0/A7 records added above were already expanded in
                    // this pass.
                    previousAllRecord = AllRecords.Count;
                    if (recordData.Length > 0)
                    {
                        // The batch is appended in reverse order, which affects the OrderZ values
                        // assigned after the scan.
                        AllRecords.AddRange((from r in recordData
                                            where !AllRecords.Contains(r)
                                            select r).Reverse<RecordData>());
                    }
                }
                // The leading run of lines sharing lInfo[0]'s time is kept for the next read, so
                // lines with that time at the window edge get another chance to match.
                _previousDataForDelete.Clear();
                _previousRecordTime = lInfo[0].RecTime;
                foreach (RecordData record2 in lInfo)
                {
                    if (_previousRecordTime != record2.RecTime)
                    {
                        break;
                    }
                    _previousDataForDelete.Add(record2);
                }
                nextPosition = positionForRead - readByPosition / 100.0;
                if (nextPosition < 0.0)
                {
                    readByPosition = (int) (positionForRead * 100.0);
                    nextPosition = 0.0;
                }
                positionForRead = nextPosition;
            }
            // OrderZ records the position in AllRecords before the extra searches below append
            // more records.
            for (int i = 0; i < AllRecords.Count; i++)
            {
                AllRecords[i].OrderZ = i;
            }
            if (AllRecords.Any<RecordData>())
            {
                RecordData[] replayData = (from r in AllRecords
                                           where r.Data is OrderPlaced2tradingPluginEvent
                                           select r).ToArray<RecordData>();
                if (replayData.Any<RecordData>())
                {
                    foreach (RecordData searchData in replayData)
                    {
                        // The earliest command record with the same cmdID as the placed event sets
                        // the start of the window. B4 place commands are searched in the event's
                        // process between that time and the event, matching orderID against the
                        // event's mcID.
                        RecordData firstReplayPackData = (from o in AllRecords.Where<RecordData>(r => ((r.Data is IMCCommand) && ((r.Data as IMCCommand).cmdID == (searchData.Data as IMCCommand).cmdID)))
                                                          orderby o.RecTime
                                                          select o).First<RecordData>();
                        AllRecords.AddRange(GetRecords(modules.Where<ILogsModuleExt>(m => (m.ProcessId == searchData.Module.ProcessId)).ToArray<ILogsModuleExt>(), firstReplayPackData.RecTime, searchData.RecTime, delegate (RecordData r) {
                            CBrokerPlaceOrderCmd placeCmd = r.Data as CBrokerPlaceOrderCmd;
                            return (placeCmd != null) && (placeCmd.orderID == (searchData.Data as OrderPlaced2tradingPluginEvent).mcID);
                        }, GetFilterStops(AllRecords), isBreak, new string[] { "B4" }));
                    }
                }
                // Only the earliest cancel record is used. B6 cancel commands are searched from
                // its time onward in its process, matching its mcID.
                replayData = (from r in AllRecords
                              where r.Data is ATPRealOrderCancel
                              orderby r.RecTime
                              select r).ToArray<RecordData>();
                if (replayData.Any<RecordData>())
                {
                    AllRecords.AddRange(GetRecords(modules.Where<ILogsModuleExt>(m => (m.ProcessId == replayData.First<RecordData>().Module.ProcessId)).ToArray<ILogsModuleExt>(), replayData.First<RecordData>().RecTime, null, delegate (RecordData r) {
                        CBrokerCancelOrderCmd cancelCmd = r.Data as CBrokerCancelOrderCmd;
                        return (cancelCmd != null) && (cancelCmd.orderID == (replayData.First<RecordData>().Data as IMCOrderID).mcID);
                    }, GetFilterStops(AllRecords), isBreak, new string[] { "B6" }));
                }
                replayData = (from r in AllRecords
                              where r.Data is IProfileObject
                              select r).ToArray<RecordData>();
                if (replayData.Any<RecordData>())
                {
                    // Profile records are searched up to the newest gathered time. Each distinct
                    // pair of process id and profile id is kept once, and a record must match both
                    // parts of some pair, not just a listed process.
                    DateTime maxDataRecTime = AllRecords.Max(m => m.RecTime);
                    List<KeyValuePair<int, int>> dictProcessProfiles = new List<KeyValuePair<int, int>>();
                    foreach (RecordData item in replayData)
                    {
                        if (!dictProcessProfiles.Any<KeyValuePair<int, int>>(pp => (pp.Key == item.Module.ProcessId) && (pp.Value == (item.Data as IProfileObject).profileID)))
                        {
                            dictProcessProfiles.Add(new KeyValuePair<int, int>(item.Module.ProcessId, (item.Data as IProfileObject).profileID));
                        }
                    }
                    AllRecords.AddRange(GetRecords((from m in modules
                                                    where dictProcessProfiles.Select<KeyValuePair<int, int>, int>(pp => pp.Key).Contains<int>(m.ProcessId)
                                                    select m).ToArray<ILogsModuleExt>(), null, maxDataRecTime, delegate (RecordData r) {
                        IProfileObject profileObject = r.Data as IProfileObject;
                        return (profileObject != null) && dictProcessProfiles.Any<KeyValuePair<int, int>>(pp => (pp.Key == r.Module.ProcessId) && (pp.Value == profileObject.profileID));
                    }, GetFilterStops(AllRecords), isBreak, new string[] { "TC", "TD", "TE" }));
                }
            }
            // Numbering is reversed so earlier-gathered records get higher values. With 10
            // records, index 0 becomes 9 and index 9 becomes 0.
            AllRecords.ForEach((r, i) => r.OrderZ = AllRecords.Count - r.OrderZ - 1);
            // With three orderby clauses and a stable sort, the last clause wins: the result is
            // ascending by RecTime, with ties ordered by OrderZ and then by IndexFromModule.
            return (from o in AllRecords
                    orderby o.IndexFromModule
                    orderby o.OrderZ
                    orderby o.RecTime
                    select o).ToList<RecordData>();
        }

        /// <summary>
        /// debugInfo stays empty unless debug mode is on and isHB is true. The returned events are
        /// built only from records left without a parent after FillHierarchy.
        /// </summary>
        public static IEnumerable<ITimeEvent> GetOrderHistory(List<RecordData> recordsData, bool isHB, out string debugInfo, Func<bool> isBreak = null)
        {
            debugInfo = "";
            if (HBGlobalSettings.Instance.IsDebug)
            {
                
                if (isHB)
                {
                    StringBuilder textInfo = new StringBuilder();
                    int[] processIds = (from r in recordsData select r.Module.ProcessId).Distinct<int>().ToArray<int>();
                    foreach (int processId in processIds)
                    {
                        int count;
                        // Within each process, command ids are counted for IMCCommand records,
                        // excluding link, package-id and cross-process-send records. Any id seen
                        // more than once is reported.
                        int[] cmdIDs = (from r in recordsData
                                        where ((r.Module.ProcessId == processId) && !(r.Data is ICommandEventLink)) && !((r.Data is ICmdGeneratePackageID) || (r.Data is IPackageGenerateCmdID) || (r.Data is CommandSendToOtherProcess)) && (r.Data is IMCCommand)
                                        select (r.Data as IMCCommand).cmdID).ToArray<int>();
                        int[] cmdDistinct = cmdIDs.Distinct<int>().ToArray<int>();
                        foreach (int cmd in cmdDistinct)
                        {
                            count = cmdIDs.Where<int>(c => c == cmd).Count<int>();
                            if (count > 1)
                            {
                                textInfo.AppendLine(string.Format("cmdID={0} has count={1} in ProcessId={2}", cmd, count, processId));
                            }
                        }
                        // Event ids are counted the same way, excluding package-id generators and
                        // command-event links.
                        int[] eventIDs = (from r in recordsData
                                          where ((r.Module.ProcessId == processId) && !(r.Data is IEventGeneratePackageID)) && ((r.Data is IEvent) && !(r.Data is ICommandEventLink))
                                          select (r.Data as IEvent).eventID).ToArray<int>();
                        int[] eventDistinct = eventIDs.Distinct<int>().ToArray<int>();
                        foreach (int eventId in eventDistinct)
                        {
                            count = eventIDs.Where<int>(c => c == eventId).Count<int>();
                            if (count > 1)
                            {
                                textInfo.AppendLine(string.Format("eventID={0} has count={1} in ProcessId={2}", eventId, count, processId));
                            }
                        }
                    }
                    // The heading is inserted only when a duplicate was found, so nothing is
                    // appended to the debug text otherwise.
                    if (textInfo.Length > 0)
                    {
                        textInfo.Insert(0, "\r\nCheck Dublicates cmdID and eventID:\r\n");
                        HBGlobalSettings.Instance.AppendDebugText(textInfo.ToString());
                    }
                    textInfo.Clear();
                    // Each record becomes one tab-separated row: OrderZ, date and time,
                    // milliseconds, code, data type name, process id and formatted text.
                    foreach (RecordData record in recordsData)
                    {
                        textInfo.AppendLine(string.Format("{0}\t{1}.{2}\t{3}\t{4}\t{5}\t{6}\t{7}", new object[] { record.OrderZ,record.RecTime.ToShortDateString(), record.RecTime.ToLongTimeString(), record.RecTime.ToString("fff"), record.Code, record.Data.GetType().Name, record.Module.ProcessId, record.ToStringFormat(false, false, true) }));
                    }
                    debugInfo = textInfo.ToString();
                }
            }
            try
            {
                // FillHierarchy receives the list by ref and may replace it.
                FillHierarchy(ref recordsData);
            }
            catch (Exception exp)
            {
                
                // A failure in FillHierarchy is swallowed and logged only in debug mode, so the
                // view is still built from whatever parent links were set.
                if (HBGlobalSettings.Instance.IsDebug)
                {
                    HBGlobalSettings.Instance.AppendDebugText(string.Format("Ошибка в общем алгоритме выстроения иерархии обьектов: {0}", exp.Message));
                }
            }
            // Only parentless records are passed on to the view.
            recordsData = (from r in recordsData
                           where r.Parent == null
                           select r).ToList<RecordData>();
            return GetViewOrderHistory(recordsData);
        }
    }
}
