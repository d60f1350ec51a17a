// Event glue of the four outgoing interfaces, in the form the type-library importer gives it:
// the *_Event interfaces that the coclasses implement, and for each one an event provider that
// advises a sink on the COM object's connection point when a handler is added.
namespace ATCenterProxy.interop
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// The attribute pairs the outgoing interface with the provider class the runtime creates for
    /// the COM object when a handler is added through this interface.
    /// </summary>
    [ComEventInterface(typeof(ITC_ItemsChanged), typeof(ITC_ItemsChanged_EventProvider)), ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface ITC_ItemsChanged_Event
    {
        event ITC_ItemsChanged_OnItemChangedEventHandler OnItemChanged;
    }

    [ComEventInterface(typeof(ITC_ListItemsChanged), typeof(ITC_ListItemsChanged_EventProvider)), ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface ITC_ListItemsChanged_Event
    {
        event ITC_ListItemsChanged_OnDataChangedEventHandler OnDataChanged;
    }

    [ComEventInterface(typeof(ITC_CommandChanged), typeof(ITC_CommandChanged_EventProvider)), ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface ITC_CommandChanged_Event
    {
        event ITC_CommandChanged_OnChangeEventHandler OnChange;
    }

    /// <summary>
    /// All six events share one connection point; every added handler, whatever its event, advises
    /// its own sink.
    /// </summary>
    [ComEventInterface(typeof(ITC_TradingProfileDataChange), typeof(ITC_TradingProfileDataChange_EventProvider)), ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface ITC_TradingProfileDataChange_Event
    {
        event ITC_TradingProfileDataChange_OnRealTimeEventHandler OnRealTime;
        event ITC_TradingProfileDataChange_OnConnectionChangedEventHandler OnConnectionChanged;
        event ITC_TradingProfileDataChange_OnEzirohtuaChangedEventHandler OnEzirohtuaChanged;
        event ITC_TradingProfileDataChange_OnSymbolMappingChangedEventHandler OnSymbolMappingChanged;
        event ITC_TradingProfileDataChange_OnRealTime2EventHandler OnRealTime2;
        event ITC_TradingProfileDataChange_OnRealTime3EventHandler OnRealTime3;
    }

    /// <summary>
    /// Keeps one advised sink per added handler on the source object's connection point for the
    /// outgoing interface <paramref name="iid"/>; removing the handler unadvises its sink.
    /// </summary>
    internal abstract class ConnectionPointEventProvider : IDisposable
    {
        private readonly IConnectionPointContainer m_container;
        /// <summary>
        /// Not readonly because FindConnectionPoint takes it by ref.
        /// </summary>
        private Guid m_iid;
        /// <summary>
        /// Looked up on the first Advise and released after the last handler is removed, so it is
        /// null while no handler is added.
        /// </summary>
        private IConnectionPoint m_point;
        /// <summary>
        /// A list rather than a dictionary because the same delegate may be added more than once,
        /// each time with its own cookie.
        /// </summary>
        private readonly List<KeyValuePair<Delegate, int>> m_cookies = new List<KeyValuePair<Delegate, int>>();

        protected ConnectionPointEventProvider(object source, Type sourceInterface)
        {
            // Throws InvalidCastException when the source object has no connection points.
            m_container = (IConnectionPointContainer)source;
            m_iid = sourceInterface.GUID;
        }

        protected void Advise(Delegate handler, object sink)
        {
            // The lock guards both the cookie list and m_point, so adds and removes from different
            // threads don't interleave.
            lock (m_cookies)
            {
                if (m_point == null)
                    m_container.FindConnectionPoint(ref m_iid, out m_point);
                // The cookie identifies this sink for the later Unadvise.
                m_point.Advise(sink, out int cookie);
                m_cookies.Add(new KeyValuePair<Delegate, int>(handler, cookie));
            }
        }

        protected void Unadvise(Delegate handler)
        {
            lock (m_cookies)
            {
                // Delegate equality compares target and method, and the last match is taken; e.g.
                // adding h twice and removing it once leaves one sink, so h still runs once per
                // event.
                int i = m_cookies.FindLastIndex(p => p.Key.Equals(handler));
                // Removing a handler that was never added does nothing.
                if (i < 0)
                    return;
                m_point.Unadvise(m_cookies[i].Value);
                m_cookies.RemoveAt(i);
                // With no sinks left the connection point is let go; the next Advise looks it up
                // again.
                if (m_cookies.Count == 0)
                    Release();
            }
        }

        /// <summary>
        /// ReleaseComObject drops the runtime's reference to the COM connection point object.
        /// </summary>
        private void Release()
        {
            if (m_point != null)
                Marshal.ReleaseComObject(m_point);
            m_point = null;
        }

        public void Dispose()
        {
            lock (m_cookies)
            {
                // With no handlers the list is empty, so m_point is never touched while null.
                foreach (var p in m_cookies)
                    m_point.Unadvise(p.Value);
                m_cookies.Clear();
                Release();
            }
        }
    }

    /// <summary>
    /// ClassInterfaceType.None leaves COM seeing only the sink interface this class implements.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class ITC_ItemsChanged_SinkHelper : ITC_ItemsChanged
    {
        internal ITC_ItemsChanged_OnItemChangedEventHandler m_OnItemChanged;
        /// <summary>
        /// A sink with no delegate ignores the call.
        /// </summary>
        public void OnItemChanged(ETM_ChangeTypeOfEvent kind_of_changes, object[] _items) { m_OnItemChanged?.Invoke(kind_of_changes, _items); }
    }

    internal sealed class ITC_ItemsChanged_EventProvider : ConnectionPointEventProvider, ITC_ItemsChanged_Event
    {
        public ITC_ItemsChanged_EventProvider(object source) : base(source, typeof(ITC_ItemsChanged)) { }

        public event ITC_ItemsChanged_OnItemChangedEventHandler OnItemChanged
        {
            // Each add makes a new sink holding just this delegate, which is also the key its
            // removal looks for.
            add { Advise(value, new ITC_ItemsChanged_SinkHelper { m_OnItemChanged = value }); }
            remove { Unadvise(value); }
        }
    }

    [ClassInterface(ClassInterfaceType.None)]
    public sealed class ITC_ListItemsChanged_SinkHelper : ITC_ListItemsChanged
    {
        internal ITC_ListItemsChanged_OnDataChangedEventHandler m_OnDataChanged;
        public void OnDataChanged(ETM_ChangeTypeOfEvent kind_of_changes, int from, int to) { m_OnDataChanged?.Invoke(kind_of_changes, from, to); }
    }

    internal sealed class ITC_ListItemsChanged_EventProvider : ConnectionPointEventProvider, ITC_ListItemsChanged_Event
    {
        public ITC_ListItemsChanged_EventProvider(object source) : base(source, typeof(ITC_ListItemsChanged)) { }

        public event ITC_ListItemsChanged_OnDataChangedEventHandler OnDataChanged
        {
            add { Advise(value, new ITC_ListItemsChanged_SinkHelper { m_OnDataChanged = value }); }
            remove { Unadvise(value); }
        }
    }

    [ClassInterface(ClassInterfaceType.None)]
    public sealed class ITC_CommandChanged_SinkHelper : ITC_CommandChanged
    {
        internal ITC_CommandChanged_OnChangeEventHandler m_OnChange;
        public void OnChange() { m_OnChange?.Invoke(); }
    }

    internal sealed class ITC_CommandChanged_EventProvider : ConnectionPointEventProvider, ITC_CommandChanged_Event
    {
        public ITC_CommandChanged_EventProvider(object source) : base(source, typeof(ITC_CommandChanged)) { }

        public event ITC_CommandChanged_OnChangeEventHandler OnChange
        {
            add { Advise(value, new ITC_CommandChanged_SinkHelper { m_OnChange = value }); }
            remove { Unadvise(value); }
        }
    }

    [ClassInterface(ClassInterfaceType.None)]
    public sealed class ITC_TradingProfileDataChange_SinkHelper : ITC_TradingProfileDataChange
    {
        /// <summary>
        /// A sink from the provider below has only one of these set; COM calls every method on
        /// every sink, and the null ones do nothing.
        /// </summary>
        internal ITC_TradingProfileDataChange_OnRealTimeEventHandler m_OnRealTime;
        internal ITC_TradingProfileDataChange_OnConnectionChangedEventHandler m_OnConnectionChanged;
        internal ITC_TradingProfileDataChange_OnEzirohtuaChangedEventHandler m_OnEzirohtuaChanged;
        internal ITC_TradingProfileDataChange_OnSymbolMappingChangedEventHandler m_OnSymbolMappingChanged;
        internal ITC_TradingProfileDataChange_OnRealTime2EventHandler m_OnRealTime2;
        internal ITC_TradingProfileDataChange_OnRealTime3EventHandler m_OnRealTime3;

        public void OnRealTime(double bid, double ask) { m_OnRealTime?.Invoke(bid, ask); }
        public void OnConnectionChanged(ETM_ConnectionChanged _new_state) { m_OnConnectionChanged?.Invoke(_new_state); }
        public void OnEzirohtuaChanged(bool _val) { m_OnEzirohtuaChanged?.Invoke(_val); }
        public void OnSymbolMappingChanged() { m_OnSymbolMappingChanged?.Invoke(); }
        public void OnRealTime2(double bid, double ask, bool bid_from_brocker, bool ask_from_brocker) { m_OnRealTime2?.Invoke(bid, ask, bid_from_brocker, ask_from_brocker); }
        public void OnRealTime3(double bid, double ask, long bid_size, long ask_size, bool bid_from_brocker, bool ask_from_brocker) { m_OnRealTime3?.Invoke(bid, ask, bid_size, ask_size, bid_from_brocker, ask_from_brocker); }
    }

    internal sealed class ITC_TradingProfileDataChange_EventProvider : ConnectionPointEventProvider, ITC_TradingProfileDataChange_Event
    {
        public ITC_TradingProfileDataChange_EventProvider(object source) : base(source, typeof(ITC_TradingProfileDataChange)) { }

        public event ITC_TradingProfileDataChange_OnRealTimeEventHandler OnRealTime
        {
            // Each event's add makes a sink with only its own field set, so a handler runs only
            // for the event it was added to.
            add { Advise(value, new ITC_TradingProfileDataChange_SinkHelper { m_OnRealTime = value }); }
            remove { Unadvise(value); }
        }
        public event ITC_TradingProfileDataChange_OnConnectionChangedEventHandler OnConnectionChanged
        {
            add { Advise(value, new ITC_TradingProfileDataChange_SinkHelper { m_OnConnectionChanged = value }); }
            remove { Unadvise(value); }
        }
        public event ITC_TradingProfileDataChange_OnEzirohtuaChangedEventHandler OnEzirohtuaChanged
        {
            add { Advise(value, new ITC_TradingProfileDataChange_SinkHelper { m_OnEzirohtuaChanged = value }); }
            remove { Unadvise(value); }
        }
        public event ITC_TradingProfileDataChange_OnSymbolMappingChangedEventHandler OnSymbolMappingChanged
        {
            add { Advise(value, new ITC_TradingProfileDataChange_SinkHelper { m_OnSymbolMappingChanged = value }); }
            remove { Unadvise(value); }
        }
        public event ITC_TradingProfileDataChange_OnRealTime2EventHandler OnRealTime2
        {
            add { Advise(value, new ITC_TradingProfileDataChange_SinkHelper { m_OnRealTime2 = value }); }
            remove { Unadvise(value); }
        }
        public event ITC_TradingProfileDataChange_OnRealTime3EventHandler OnRealTime3
        {
            add { Advise(value, new ITC_TradingProfileDataChange_SinkHelper { m_OnRealTime3 = value }); }
            remove { Unadvise(value); }
        }
    }
}
