using System;
using System.Windows.Media;
using BrineLia;

namespace HistoryBrowserProxy.Interface
{
    /// <summary>
    /// A node of a record tree that stands at a time: what TimeEventBase gives its callers.
    /// </summary>
    public interface IRecordViewTimeEvent : IRecordView, ITimeEvent
    {
        int OrderZ { get; set; }
        string Name { get; }
        string ToolTip { get; }
        bool IsView { get; }
        new string InstanceName { get; set; }
        DateTime TimeEvent { get; }
        Brush Background { get; }
        string DebugInfo { get; }
        int IndexFromFirstParent { get; }
    }
}
