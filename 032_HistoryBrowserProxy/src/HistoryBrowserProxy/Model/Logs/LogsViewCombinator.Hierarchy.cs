/*
 * Links a flat list of log records into a parent–child tree, then turns that tree into view
 * objects. FillHierarchy makes a fixed series of passes over the shared record list. Each pass
 * picks parents by the type of their Data and attaches records whose process and command, event or
 * package identifiers match. Most passes consider only records whose Parent is still null, so the
 * order of the passes decides which parent a record ends up under. GetViewOrderHistory then walks
 * each record's Children recursively and wraps each one in a TimeEventOrder view.
 */
namespace HistoryBrowserProxy.Model.Logs {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BrineLia;

    public partial class LogsViewCombinator {

        /// <summary>
        /// Works on the records in place and never replaces the list. Every filter below is a
        /// deferred LINQ query. A Parent == null test therefore reflects the state at the moment
        /// the query is enumerated, not when it was written. An empty list makes every pass do
        /// nothing.
        /// </summary>
        private static void FillHierarchy(ref List<RecordData> AllRecords) {
            //Ищем все записи с типом CommandSendToOtherProcess и заполняем детей команд
            foreach (var parentItem in AllRecords.Where(r => r.Data is eltavio.CommandSendToOtherProcess)) {
                // Command sent to another process: children may live in any process. They are
                // matched through their SrcProcessID, equal to the sender's process, and their
                // SrcCmdID, equal to the sent cmdID, rather than through their own Module.
                parentItem.AddChildren(AllRecords.Where(r =>
                    r != parentItem &&
                    r.Parent == null &&
                    r.Data is eltavio.IFromProcessCommandGenCommandLink &&
                    (r.Data as eltavio.IFromProcessCommandGenCommandLink).SrcProcessID == parentItem.Module.ProcessId &&
                    (r.Data as eltavio.IFromProcessCommandGenCommandLink).SrcCmdID == (parentItem.Data as eltavio.CommandSendToOtherProcess).cmdID
                    ));
            }
            // Ищем все записи с типом CmdFromProcessGenerateCommand и заполняем детей команд
            foreach (var parentItem in AllRecords.Where(r => r.Data is eltavio.CmdFromProcessGenerateCommand)) {
                // Within the same process, attaches the command whose cmdID equals NewCmdID and
                // every link whose SrcCmdID equals NewCmdID. The generated command and whatever it
                // spawns then sit under the generation record.
                parentItem.AddChildren(AllRecords.Where(r =>
                    r != parentItem &&
                    r.Module.ProcessId == parentItem.Module.ProcessId &&
                    r.Parent == null &&
                    (
                        (r.Data is eltavio.IMCCommand && (r.Data as eltavio.IMCCommand).cmdID == (parentItem.Data as eltavio.CmdFromProcessGenerateCommand).NewCmdID)
                        || (r.Data is eltavio.ICommandGenCommandLink && (r.Data as eltavio.ICommandGenCommandLink).SrcCmdID == (parentItem.Data as eltavio.CmdFromProcessGenerateCommand).NewCmdID)
                    )
                ));
            }
            // Ищем все записи с типом EventSendToOtherProcess и заполняем детей событий
            foreach (var parentItem in AllRecords.Where(r => r.Data is eltavio.EventSendToOtherProcess)) {
                // Event counterpart of the command send pass: children are matched across
                // processes by SrcProcessID and SrcEventID against the sender's process and
                // eventID.
                parentItem.AddChildren(AllRecords.Where(r =>
                    r != parentItem &&
                    r.Parent == null &&
                    r.Data is eltavio.IFromProcessEventGenEventLink &&
                    (r.Data as eltavio.IFromProcessEventGenEventLink).SrcProcessID == parentItem.Module.ProcessId &&
                    (r.Data as eltavio.IFromProcessEventGenEventLink).SrcEventID == (parentItem.Data as eltavio.EventSendToOtherProcess).eventID
                    ));
            }
            // Ищем все записи с типом FromProcessEventGenEvent и заполняем детей событий
            foreach (var parentItem in AllRecords.Where(r => r.Data is eltavio.FromProcessEventGenEvent)) {
                // Same process only. Besides the event itself and its event-to-event links, any
                // IEventGeneratePackageID record for NewEventID is claimed here, before the
                // package passes run.
                parentItem.AddChildren(AllRecords.Where(r =>
                    r != parentItem &&
                    r.Module.ProcessId == parentItem.Module.ProcessId &&
                    r.Parent == null &&
                    (
                        (r.Data is eltavio.IEvent && (r.Data as eltavio.IEvent).eventID == (parentItem.Data as eltavio.FromProcessEventGenEvent).NewEventID)
                        || (r.Data is eltavio.IEventGenEventLink && (r.Data as eltavio.IEventGenEventLink).SrcEventID == (parentItem.Data as eltavio.FromProcessEventGenEvent).NewEventID)
                        || (r.Data is eltavio.IEventGeneratePackageID && (r.Data as eltavio.IEventGeneratePackageID).eventID == (parentItem.Data as eltavio.FromProcessEventGenEvent).NewEventID)
                    )
                ));
            }
            // Ищем все записи с типом CommandGenerateEvent и заполняем детей событий
            foreach (var parentItem in AllRecords.Where(r => r.Data is eltavio.CommandGenerateEvent)) {
                // The parent's event ID is read through its IEvent view. The process check inside
                // each branch repeats the outer one.
                parentItem.AddChildren(AllRecords.Where(r =>
                    r != parentItem &&
                    r.Module.ProcessId == parentItem.Module.ProcessId &&
                    r.Parent == null &&
                    (
                        (r.Data is eltavio.IEvent && r.Module.ProcessId == parentItem.Module.ProcessId && (r.Data as eltavio.IEvent).eventID == (parentItem.Data as eltavio.IEvent).eventID)
                        || (r.Data is eltavio.IEventGenEventLink && r.Module.ProcessId == parentItem.Module.ProcessId && (r.Data as eltavio.IEventGenEventLink).SrcEventID == (parentItem.Data as eltavio.IEvent).eventID)
                    )
                ));
            }
            // Ищем все записи с типом EventGenerateCommand и заполняем детей команд
            foreach (var parentItem in AllRecords.Where(r => r.Data is eltavio.EventGenerateCommand)) {
                // The parent's command ID is read through its IMCCommand view. Children are the
                // same-process command with that cmdID and links whose SrcCmdID equals it.
                parentItem.AddChildren(AllRecords.Where(r =>
                    r != parentItem &&
                    r.Parent == null &&
                    (
                        (r.Data is eltavio.IMCCommand && r.Module.ProcessId == parentItem.Module.ProcessId && (r.Data as eltavio.IMCCommand).cmdID == (parentItem.Data as eltavio.IMCCommand).cmdID)
                        || (r.Data is eltavio.ICommandGenCommandLink && r.Module.ProcessId == parentItem.Module.ProcessId && (r.Data as eltavio.ICommandGenCommandLink).SrcCmdID == (parentItem.Data as eltavio.IMCCommand).cmdID)
                    )
                ));
            }
            // Ищем все записи с типом ICommandGenCommandLink и заполняем детей команд
            foreach (var parentItem in AllRecords.Where(r => r.Data is eltavio.ICommandGenCommandLink)) {
                // Parents here are not filtered on Parent, so an already attached link still
                // adopts its own children, which builds chains. Example: link A (Src 5, New 6),
                // link B (Src 6, New 7) and command 7, all in one process and all parentless. A
                // adopts B because B's SrcCmdID 6 equals A's NewCmdID, and B adopts command 7.
                parentItem.AddChildren(AllRecords.Where(r =>
                    r != parentItem &&
                    r.Parent == null &&
                    (
                        (r.Data is eltavio.IMCCommand && r.Module.ProcessId == parentItem.Module.ProcessId && (r.Data as eltavio.IMCCommand).cmdID == (parentItem.Data as eltavio.ICommandGenCommandLink).NewCmdID)
                        || (r.Data is eltavio.ICommandGenCommandLink && r.Module.ProcessId == parentItem.Module.ProcessId && (r.Data as eltavio.ICommandGenCommandLink).SrcCmdID == (parentItem.Data as eltavio.ICommandGenCommandLink).NewCmdID)
                    )
                ));
            }
            // Ищем все записи с типом IEventGenEventLink и заполняем детей событий
            foreach (var parentItem in AllRecords.Where(r => r.Data is eltavio.IEventGenEventLink)) {
                // Event version of the link chaining above: links adopt same-process events whose
                // eventID equals their NewEventID and further links whose SrcEventID equals it.
                parentItem.AddChildren(AllRecords.Where(r =>
                    r != parentItem &&
                    r.Parent == null &&
                    (
                        (r.Data is eltavio.IEvent && r.Module.ProcessId == parentItem.Module.ProcessId && (r.Data as eltavio.IEvent).eventID == (parentItem.Data as eltavio.IEventGenEventLink).NewEventID)
                        || (r.Data is eltavio.IEventGenEventLink && r.Module.ProcessId == parentItem.Module.ProcessId && (r.Data as eltavio.IEventGenEventLink).SrcEventID == (parentItem.Data as eltavio.IEventGenEventLink).NewEventID)
                    )
                ));
            }
            // Ищем все записи с типом PackageGenerateCmdID и заполняем детей команд
            foreach (var parentItem in AllRecords.Where(r => r.Data is eltavio.PackageGenerateCmdID)) {
                // A package-generated command adopts the same-process command with its cmdID and
                // the links that start from that cmdID.
                parentItem.AddChildren(AllRecords.Where(r =>
                    r != parentItem &&
                    r.Parent == null &&
                    (
                        (r.Data is eltavio.IMCCommand && r.Module.ProcessId == parentItem.Module.ProcessId && (r.Data as eltavio.IMCCommand).cmdID == (parentItem.Data as eltavio.PackageGenerateCmdID).cmdID)
                        || (r.Data is eltavio.ICommandGenCommandLink && r.Module.ProcessId == parentItem.Module.ProcessId && (r.Data as eltavio.ICommandGenCommandLink).SrcCmdID == (parentItem.Data as eltavio.PackageGenerateCmdID).cmdID)
                    )
                ));
            }
            // Ищем все записи с типом CmdGeneratePackageID и заполняем детей пакетов
            foreach (var parentItem in AllRecords.Where(r => r.Data is eltavio.CmdGeneratePackageID)) {
                // Attaches the same-process package records carrying this packageID.
                parentItem.AddChildren(AllRecords.Where(r =>
                    r != parentItem &&
                    r.Parent == null &&
                    (
                        (r.Data is eltavio.IATOrderPackage && r.Module.ProcessId == parentItem.Module.ProcessId && (r.Data as eltavio.IATOrderPackage).packageID == (parentItem.Data as eltavio.CmdGeneratePackageID).packageID)
                    )
                ));
            }
            // Ищем все записи с типом EventGeneratePackageID и заполняем детей пакетов
            foreach (var parentItem in AllRecords.Where(r => r.Data is eltavio.EventGeneratePackageID)) {
                // Attaches the same-process package records carrying this packageID.
                parentItem.AddChildren(AllRecords.Where(r =>
                    r != parentItem &&
                    r.Parent == null &&
                    (
                        (r.Data is eltavio.IATOrderPackage && r.Module.ProcessId == parentItem.Module.ProcessId && (r.Data as eltavio.IATOrderPackage).packageID == (parentItem.Data as eltavio.EventGeneratePackageID).packageID)
                    )
                ));
            }
            // Ищем все записи с типом IATOrderPackage, группируем по пакетам и прикрепляем к родителям
            foreach (var package in AllRecords.Where(r => r.Data is eltavio.IATOrderPackage)
                .Select(r => (r.Data as eltavio.IATOrderPackage).packageID).Distinct()) {
                // For each distinct packageID, the first package record still without a parent
                // becomes the group head.
                RecordData parentItem = AllRecords.Where(r => r.Data is eltavio.IATOrderPackage && (r.Data as eltavio.IATOrderPackage).packageID == package
                    && r.Parent == null).FirstOrDefault();
                // Null when every record of this package already has a parent, and then the
                // package is skipped.
                if (parentItem != null) {
                    // Only records in the head's process join. Example: package 7 has A and B in
                    // process 1 and C in process 2, all parentless. A is head and gets B. The
                    // packageID is not visited again, so C stays at the top level.
                    parentItem.AddChildren(AllRecords.Where(r =>
                        r != parentItem &&
                        r.Parent == null &&
                        (r.Data is eltavio.IATOrderPackage && r.Module.ProcessId == parentItem.Module.ProcessId && (r.Data as eltavio.IATOrderPackage).packageID == (parentItem.Data as eltavio.IATOrderPackage).packageID)
                    ));
                }
            }
            // Ищем все записи с типом IMCCommand и заполняем детей команд
            foreach (var parentItem in AllRecords.Where(r => r.Data is eltavio.IMCCommand && r.Parent == null)) {
                // The outer Parent == null test runs as the loop reaches each record, so it sees
                // children attached by earlier iterations of this loop. A parentless command
                // collects same-process duplicates of its cmdID and links from it. It also
                // collects CmdFromProcessGenerateCommand records from any process whose
                // SrcProcessID and SrcCmdID point back at it.
                parentItem.AddChildren(AllRecords.Where(r =>
                    r != parentItem &&
                    r.Parent == null &&
                    (
                        (r.Data is eltavio.IMCCommand && (r.Data as eltavio.IMCCommand).cmdID == (parentItem.Data as eltavio.IMCCommand).cmdID && r.Module.ProcessId == parentItem.Module.ProcessId)
                        || (r.Data is eltavio.ICommandGenCommandLink && (r.Data as eltavio.ICommandGenCommandLink).SrcCmdID == (parentItem.Data as eltavio.IMCCommand).cmdID && r.Module.ProcessId == parentItem.Module.ProcessId)
                        || (r.Data is eltavio.CmdFromProcessGenerateCommand && (r.Data as eltavio.CmdFromProcessGenerateCommand).SrcCmdID == (parentItem.Data as eltavio.IMCCommand).cmdID && (r.Data as eltavio.CmdFromProcessGenerateCommand).SrcProcessID == parentItem.Module.ProcessId)
                    )
                ));
            }
            // Ищем все записи с типом IEvent и заполняем детей событий
            foreach (var parentItem in AllRecords.Where(r => r.Data is eltavio.IEvent && r.Parent == null)) {
                // Event counterpart of the command pass. FromProcessEventGenEvent records from
                // other processes are matched by SrcEventID and SrcProcessID against this event
                // and its process.
                parentItem.AddChildren(AllRecords.Where(r =>
                    r != parentItem &&
                    r.Parent == null &&
                    (
                        (r.Data is eltavio.IEvent && r != parentItem && (r.Data as eltavio.IEvent).eventID == (parentItem.Data as eltavio.IEvent).eventID && r.Module.ProcessId == parentItem.Module.ProcessId)
                        || (r.Data is eltavio.IEventGenEventLink && r != parentItem && (r.Data as eltavio.IEventGenEventLink).SrcEventID == (parentItem.Data as eltavio.IEvent).eventID && r.Module.ProcessId == parentItem.Module.ProcessId)
                        || (r.Data is eltavio.FromProcessEventGenEvent && (r.Data as eltavio.FromProcessEventGenEvent).SrcEventID == (parentItem.Data as eltavio.IEvent).eventID && (r.Data as eltavio.FromProcessEventGenEvent).SrcProcessID == parentItem.Module.ProcessId)
                    )
                ));
            }
            if (AllRecords.Any())
            {
                // Unlike the earlier passes, neither parents nor children are filtered on Parent
                // here. A generation record placed by an earlier pass can therefore be attached
                // again.
                IEnumerable<RecordData> searchParents = AllRecords.Where(r => r.Data is eltavio.PlaceSimpleCmd);
                if (searchParents.Any())
                {
                    foreach (var searchParent in searchParents)
                    {
                        // Every record that matches the same source process and command is
                        // attached. The ProcessId is cast to ulong to compare with
                        // SrcProcessID.
                        var sons = AllRecords.Where(r => r.Data is eltavio.CmdFromProcessGenerateCommand &&
                        (r.Data as eltavio.CmdFromProcessGenerateCommand).SrcProcessID == ((ulong)searchParent.Module.ProcessId) &&
                        (r.Data as eltavio.CmdFromProcessGenerateCommand).SrcCmdID == (searchParent.Data as eltavio.PlaceSimpleCmd).cmdID).ToList();
                        // When nothing matches, the list is empty and the command stays as it is.
                        if (sons.Any())
                            searchParent.AddChildren(sons);
                    }
                }

            }

            if (AllRecords.Any())
            {
                IEnumerable<RecordData> searchParents = AllRecords.Where(r => r.Data is eltavio.ATPRealOrderCancel);
                if (searchParents.Any())
                {
                    // searchParents is a deferred query, so Count() and ElementAt(i) re-run it on
                    // each call. The cancels are visited in list order.
                    for (var i = 0; i < searchParents.Count(); i++)
                    {
                        var searchParent = searchParents.ElementAt(i);
                        // An order matches a cancel when its OrderID equals the cancel's mcID,
                        // both process IDs of its mainCommand equal the cancel's process, and its
                        // mainCommand cmdID equals the cancel's cmdID.
                        var sons = AllRecords.Where(r => r.Data is eltavio.ATPOrder &&
                            (r.Data as eltavio.ATPOrder).OrderID == (searchParent.Data as eltavio.ATPRealOrderCancel).mcID &&
                            (r.Data as eltavio.ATPOrder).mainCommand.processId == searchParent.Module.ProcessId &&
                            (r.Data as eltavio.ATPOrder).mainCommand.Module.ProcessId == searchParent.Module.ProcessId &&
                            (r.Data as eltavio.ATPOrder).mainCommand.cmdID == (searchParent.Data as eltavio.ATPRealOrderCancel).cmdID);
                        // For every cancel but the last, orders that are already children of this
                        // cancel (compared by Equals) are dropped. With three cancels, indexes 0
                        // and 1 are filtered and index 2 is not.
                        if (i + 1 < searchParents.Count())
                            sons = sons.Where(r => !searchParent.HasChild(o => o.Equals(r)));

                        // sons is still deferred: Any runs the whole filter once, and AddChildren
                        // runs it again.
                        if (sons.Any())
                            searchParent.AddChildren(sons);
                    }
                }
            }
        }

        /// <summary>
        /// Converts records to views recursively, depth first, keeping input order at every level.
        /// An empty input gives an empty list.
        /// </summary>
        private static IEnumerable<HistoryBrowserProxy.Interface.IRecordViewTimeEvent> GetViewOrderHistory(IEnumerable<RecordData> records) {
            List<HistoryBrowserProxy.Interface.IRecordViewTimeEvent> recordViews = new List<HistoryBrowserProxy.Interface.IRecordViewTimeEvent>();
            HistoryBrowserProxy.Model.HistoryOrder.TimeEventOrder rec;
            foreach(RecordData record in records) {
                // The view's label is the string form of the group content looked up from the
                // record's Code. OrderZ is copied across unchanged.
                rec = new HistoryBrowserProxy.Model.HistoryOrder.TimeEventOrder(record, GetEGroupContentFromHistoryOrderByCode(record.Code).ToString());
                rec.OrderZ = record.OrderZ;
                // A record with null or empty Children becomes a leaf view.
                if (record.Children != null && record.Children.Any()) {
                    // Cast<RecordData> throws InvalidCastException if any child is not a
                    // RecordData.
                    rec.AddChildren(GetViewOrderHistory(record.Children.Cast<RecordData>()));
                }
                recordViews.Add(rec);
            }

            return recordViews;
        }
    }
}
