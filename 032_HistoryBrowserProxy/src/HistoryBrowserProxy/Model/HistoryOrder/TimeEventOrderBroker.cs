using System;
using System.Collections.Generic;
using System.Windows.Media;
using HistoryBrowserProxy.Interface;

namespace HistoryBrowserProxy.Model.HistoryOrder
{
    /// <summary>
    /// The broker's side of an order-history event: an event of the trading plug-in (or one of its
    /// targets) shown again on the broker's line of the timeline, linked to the event it mirrors.
    /// </summary>
    public class TimeEventOrderBroker : TimeEventBase
    {
        /// <summary>The event this one mirrors.</summary>
        public IRecordViewTimeEvent Source { get; private set; }

        /// <summary>The event the broker element links to: the source itself.</summary>
        public IRecordViewTimeEvent Target { get; private set; }

        /// <summary>Further events that the broker produced from the source; none are known here.</summary>
        public IEnumerable<IRecordViewTimeEvent> Targets { get; private set; }

        /// <summary>The event the broker answered back with; none is known here.</summary>
        public IRecordViewTimeEvent ReturnTarget { get; private set; }

        /// <summary>True when the broker element comes before the plug-in event (a request sent on).</summary>
        public bool IsRelateToParent { get; private set; }

        /// <summary>True for an element that stands for a real broker event (not a target copy).</summary>
        public bool IsReal { get; private set; }

        public TimeEventOrderBroker(IRecordViewTimeEvent source, string brokerName, bool isTarget = false)
            : base(brokerName, null, source.RData)
        {
            Source = source;
            Target = source;
            IsReal = !isTarget;
            OrderZ = source.OrderZ;
        }

        public override string Name { get { return Source.Name; } }
        public override string ToolTip { get { return Source.ToolTip; } }
        public override bool IsView { get { return Source.IsView; } }
        public override DateTime TimeEvent { get { return Source.TimeEvent; } }
        public override Brush Background { get { return Source.Background; } }
        public override string DebugInfo { get { return Source.DebugInfo; } }
    }
}
