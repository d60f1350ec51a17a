/*
 * A history record whose name, time and visibility are set once in the constructor, with empty
 * tooltip and debug text and an always white background. Every shorter constructor chains to the
 * full one, which hands instanceName, parent and rData to TimeEventBase. Those without a time use
 * DateTime.Now, and all but the full one leave isView true.
 */
using System;
using HistoryBrowserProxy.Interface;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using HistoryBrowserProxy.Model_COM;
using HistoryBrowserProxy.Properties;
using HistoryBrowserProxy.Model.Logs;
using HistoryBrowserProxy.Model;

namespace HistoryBrowserProxy.Model
{
    /// <summary>
    /// Базовычй класс записи
    /// </summary>
    public class TimeEventGeneric : TimeEventBase, IRecordView
    {

        string _name;
        public override string Name
        {
            get
            {
                return _name;
            }
        }
        public override string ToolTip
        {
            get
            {
                return "";
            }
        }
        public override Brush Background
        {
            get
            {
                return Brushes.White;
            }
        }

        bool _isView;
        public override bool IsView
        {
            get
            {
                return _isView;
            }
        }

        DateTime _timeEvent;
        public override DateTime TimeEvent
        {
            get
            {
                return _timeEvent;
            }
        }
        /// <summary>
        /// Display text of TimeEvent, formatted by EventDiapason.ToFormatDateTime.
        /// </summary>
        public string S_TimeEvent
        {
            get
            {
                return EventDiapason.ToFormatDateTime(TimeEvent);
            }
        }
        public override string DebugInfo
        {
            get
            {
                return "";
            }
        }
        public TimeEventGeneric(string name, string instanceName, DateTime timeEvent, RecordData rData = null)
            : this(name, instanceName, timeEvent, null, rData)
        {
            _name = name;
        }


        /// <summary>
        /// Stamped with the current local time and no parent.
        /// </summary>
        public TimeEventGeneric(string name, string instanceName, RecordData rData = null)
            : this(name, instanceName, DateTime.Now, null, rData)
        {
            _name = name;
        }
        public TimeEventGeneric(string name, string instanceName, ITimeEvent parent, RecordData rData = null)
            : this(name, instanceName, DateTime.Now, parent, rData)
        {
            _name = name;
            // Blocks the calling thread 10 ms after building a child record, so the next record
            // stamped with DateTime.Now on this thread gets a later time.
            System.Threading.Thread.Sleep(10);
        }
        /// <summary>
        /// isView is the only way to make IsView false.
        /// </summary>
        public TimeEventGeneric(string name, string instanceName, DateTime timeEvent, ITimeEvent parent, RecordData rData = null, bool isView = true)
            : base(instanceName, parent, rData)
        {
            _name = name;
            _timeEvent = timeEvent;
            _isView = isView;
        }
    }
}
