using System;
using System.Windows.Media;
using HistoryBrowserProxy.Model.Logs;

namespace HistoryBrowserProxy.Model
{
    /// <summary>
    /// A span of the events graph (a container, workspace, chart, trading server, profile or
    /// auto-trading run): it starts at its opening record and stops at its closing one, if the logs
    /// hold it. The events inside it are its children.
    /// </summary>
    public class EventDiapason : TimeEventBase
    {
        private readonly string _name;

        public DateTime DTStart { get; set; }

        /// <summary>Null while the span is open in the logs.</summary>
        public DateTime? DTStop { get; set; }

        public EventDiapason(string name, DateTime dtStart, DateTime? dtStop, RecordData rData)
            : base(name, null, rData)
        {
            _name = name;
            DTStart = dtStart;
            DTStop = dtStop;
        }

        public override string Name { get { return _name; } }

        public override string ToolTip
        {
            get
            {
                return string.Format("{0}\r\n{1} - {2}", _name, ToFormatDateTime(DTStart),
                    DTStop.HasValue ? ToFormatDateTime(DTStop.Value) : "...");
            }
        }

        public override bool IsView { get { return true; } }

        public override DateTime TimeEvent { get { return DTStart; } }

        public override Brush Background { get { return Brushes.White; } }

        public override string DebugInfo { get { return RData != null && RData.Data != null ? RData.Data.GetType().Name : ""; } }

        /// <summary>The date and time of an event as the graph shows it, milliseconds included.</summary>
        public static string ToFormatDateTime(DateTime time)
        {
            return time.ToString("dd.MM.yyyy HH:mm:ss.fff");
        }
    }
}
