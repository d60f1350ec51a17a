/*
 * Models one order as it appears in one logs session: the session, an MC order id, and timestamped
 * broker IDs. The earliest and latest broker IDs by timestamp drive GetRelatedOrders, which chains
 * orders from different sessions whose IDs meet end to start. Equality and hashing use the session
 * name (ignoring case), MCOrderId and, unless the three-argument Equals turns it off, the latest
 * broker ID. Setters call OnPropertyChanged from the Notify base.
 */
using HistoryBrowserProxy.Model.Logs;
using BrineLia;
using System;
using System.Collections.Generic;
using System.Linq;

namespace HistoryBrowserProxy.Model.HistoryOrder
{
    public class SessionOrder : Notify, IEquatable<SessionOrder>
    {
        /// <summary>
        /// Session 
        /// </summary>
        LogsSession _session;
        /// <summary>
        /// Session 
        /// </summary>
        public LogsSession Session
        {
            get
            {
                return _session;
            }
            set
            {
                _session = value;
                OnPropertyChanged(() => Session);
            }
        }

        int _mcOrderId;
        /// <summary>
        /// MC Order ID. Maybe unique
        /// </summary>
        public int MCOrderId
        {
            get
            {
                return _mcOrderId;
            }
            set
            {
                _mcOrderId = value;
                OnPropertyChanged(() => MCOrderId);
            }
        }

        Tuple<string, DateTime>[] _brokersId;
        /// <summary>
        /// Broker order ID. It is not unique
        /// </summary>
        public Tuple<string, DateTime>[] BrokersId
        {
            get
            {
                return _brokersId;
            }
            set
            {
                _brokersId = value;
                OnPropertyChanged(() => BrokersId);
                // ActualBrokerID is computed from this array, so its change is announced here as
                // well.
                OnPropertyChanged(() => ActualBrokerID);
            }
        }
        /// <summary>
        /// Last actual broker id
        /// </summary>
        public string ActualBrokerID
        {
            get
            {
                // A null or empty array gives an empty string. Example: [("A", 10:00), ("B",
                // 10:05)] gives "B" here and "A" from StartBrokerID. With equal times OrderBy
                // keeps array order, so the later entry is picked here and the earlier one there.
                if (BrokersId == null || !BrokersId.Any())
                    return "";
                return BrokersId.OrderBy(o => o.Item2).Last().Item1;
            }
        }

        /// <summary>
        /// First broker id
        /// </summary>
        public string StartBrokerID
        {
            get
            {
                if (BrokersId == null || !BrokersId.Any())
                    return "";
                return BrokersId.OrderBy(o => o.Item2).First().Item1;
            }
        }

        /// <summary>
        /// Fields are assigned directly, so construction calls no OnPropertyChanged, and the array
        /// reference is kept as passed.
        /// </summary>
        public SessionOrder(LogsSession session, int mcOrderId, Tuple<string, DateTime>[] brokersId)
        {
            _session = session;
            _mcOrderId = mcOrderId;
            _brokersId = brokersId;
        }

        public SessionOrder[] GetRelatedOrders(SessionOrder[] allorders)
        {
            return GetRelatedOrders(allorders, this);
        }

        /// <summary>
        /// Get all Session Orders that are connected to each other
        /// All orders in return array are considered to be connected except one - defaultOrder
        /// All orders are connected by some BRoker ID
        /// </summary>
        /// <param name="allorders"></param>
        /// <param name="defaultOrder">Default session order</param>
        /// <returns></returns>
        public static SessionOrder[] GetRelatedOrders(SessionOrder[] allorders, SessionOrder defaultOrder)
        {
            // With a null allorders the result is just defaultOrder; with a null defaultOrder it
            // is an empty array.
            if (allorders != null && defaultOrder != null)
            {
                SessionOrder[] brothorders;
                // relatedOrders is both the result and the work queue, and the loop rereads Count
                // each time. Orders added in one pass therefore become bases in later passes,
                // giving a breadth-first walk.
                var relatedOrders = new List<SessionOrder>() { defaultOrder };

                for (int iInd = 0; iInd < relatedOrders.Count; iInd++)
                {
                    var baseOrder = relatedOrders[iInd];
                    // A candidate must not already be in the list (full Equals, broker ID
                    // included) and must have a Session different from the base's. It must also
                    // link by ID: either its latest ID equals the base's first ID, or its first ID
                    // equals the base's latest ID, compared case-sensitively. ToArray runs the
                    // query to completion before AddRange, because the lambda reads relatedOrders
                    // and changing the list mid-enumeration would throw.
                    brothorders = allorders.Where(o => !relatedOrders.Any(ro => o.Equals(ro)) && //This order is not in related order
                    o.Session != baseOrder.Session && //Order is not from same session
                    (string.Equals(o.ActualBrokerID, baseOrder.StartBrokerID) || string.Equals(o.StartBrokerID, baseOrder.ActualBrokerID))) //Order current equal to start or start only
                    .ToArray();
                    if (brothorders.Any())
                        relatedOrders.AddRange(brothorders);
                }
                return relatedOrders.ToArray();
            }
            else if (defaultOrder == null)
                return new SessionOrder[0];

            return new[] { defaultOrder };
        }

        public bool Equals(SessionOrder other)
        {
            return Equals(other, true);
        }

        public bool Equals(SessionOrder other, bool isBrokerIDEquals)
        {
            return Equals(this, other, isBrokerIDEquals);

        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SessionOrder);
        }

        /// <summary>
        /// Two nulls count as equal and exactly one null as unequal. Otherwise the session names
        /// must match ignoring case, MCOrderId must match, and, when isBrokerIDEquals is true,
        /// ActualBrokerID must match ignoring case.
        /// </summary>
        public static bool Equals(SessionOrder order1, SessionOrder order2, bool isBrokerIDEquals)
        {
            var res = true;
            if (order1 != null && order2 != null)
                res = string.Equals(order1.Session.Name, order2.Session.Name, StringComparison.InvariantCultureIgnoreCase)
                       && Object.Equals(order1.MCOrderId, order2.MCOrderId) &&
                       (!isBrokerIDEquals || string.Equals(order1.ActualBrokerID, order2.ActualBrokerID, StringComparison.InvariantCultureIgnoreCase));
            else if (order1 != null || order2 != null)
                res = false;

            return res;
        }

        /// <summary>
        /// Case-insensitive hashes of the session name and ActualBrokerID keep this in step with
        /// the default Equals. It does not follow Equals with isBrokerIDEquals false: orders that
        /// differ only by broker ID are equal there but may hash differently.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = 352033288;
            if (Session != null)
                hashCode = hashCode * -1521134295 + MCOrderId.GetHashCode();
            hashCode = hashCode * -1521134295 + (Session != null && Session.Name != null ? StringComparer.InvariantCultureIgnoreCase.GetHashCode(Session.Name) : 0);
            hashCode = hashCode * -1521134295 + StringComparer.InvariantCultureIgnoreCase.GetHashCode(ActualBrokerID);
            return hashCode;
        }
    }
}
