/*
 * Routes changes from event generators to subscriber lists keyed by category, with a separate
 * high-priority list. GetGenerator creates one generator per event id on its first request and
 * caches it. On Generate, a generator calls its own Changes handlers and then notifies each
 * category that CategoriesOf mapped for its id. GenerateAsync queues the same work on AsyncHelper.
 * The mode setter and the selections also reach subscribers through Notify.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using IxteTo.ActiveObject;
using PMAdapterInterface.environment;

namespace PortfolioCommon
{
    /// <summary>
    /// The portfolio UI's environment: the current selections, the event generators and the change
    /// notifier they feed, the mode, and the workspace name. A generated event reaches the
    /// subscribers of the category of the same name (ModeChanged goes to CurrentModeChanged,
    /// WSPLoadEvent to WSPCompleteLoadEvent and WorkspaceLoadingChanged, WORKSPACE_CHANGED_EVENT to
    /// WorkspaceChange); a change of the portfolio's content also goes to GeneralInitChanged.
    /// </summary>
    public class Environment : IEnvironment, IEventsGeneratorsFactory, IChangesNotifier, IChangesNotifierHighPriority, IDisposable
    {
        /// <summary>
        /// Filled lazily under a lock, so concurrent callers asking for the same id share one
        /// generator.
        /// </summary>
        private readonly Dictionary<EventsID, Generator> m_generators = new Dictionary<EventsID, Generator>();
        private readonly Dictionary<ChangesCategory, List<ChangesHandler>> m_subscribers = new Dictionary<ChangesCategory, List<ChangesHandler>>();
        /// <summary>
        /// Kept apart from the normal list so Notify can call a category's whole high-priority list
        /// before the normal one.
        /// </summary>
        private readonly Dictionary<ChangesCategory, List<ChangesHandler>> m_high = new Dictionary<ChangesCategory, List<ChangesHandler>>();
        /// <summary>
        /// Starts in Original, so assigning Original first raises nothing.
        /// </summary>
        private Mode m_mode = Mode.Original;

        /// <summary>
        /// Without an explicit helper, asynchronous work goes to a new ActiveObjectOnThread.
        /// </summary>
        public Environment(IntPtr _mainHwnd) : this(_mainHwnd, new ActiveObjectOnThread(true)) { }

        public Environment(IntPtr _mainHwnd, ActiveObject _asyncHelper)
        {
            MainHwnd = _mainHwnd;
            AsyncHelper = _asyncHelper;
            // Created after MainHwnd and AsyncHelper are assigned, since the mediator receives
            // this environment in its constructor.
            DataMediator = new DataMediator(this);
        }

        /// <summary>Asynchronous events and selections run here.</summary>
        public ActiveObject AsyncHelper { get; private set; }
        public DataMediator DataMediator { get; private set; }

        public ICurrentSymbolsEx CurrentSymbols { get { return DataMediator.currentSymbolsObj; } }
        public ICurrentSignalsEx CurrentSignals { get { return DataMediator.currentSignalsObj; } }
        public ICurrentStrategiesEx CurrentStrategies { get { return DataMediator.currentStrategiesObj; } }
        public ICurrentSymbolListEx CurrentSymbolList { get { return DataMediator.currentSymbolListObj; } }
        public ICurrentSignalListEx CurrentSignalList { get { return DataMediator.currentSignalListObj; } }
        public IEventsGeneratorsFactory EventsGenerators { get { return this; } }
        public IChangesNotifier ChangesNotifier { get { return this; } }
        public IntPtr MainHwnd { get; set; }
        public string WspName { get; set; }
        public object ChartEvnts { get; set; }

        /// <summary>
        /// Setting another mode notifies CurrentModeChanged and TradingModeChanged with the new mode,
        /// then SwitchRTmodeOn (RT or AT) or SwitchRTmodeOff (back to Original).
        /// </summary>
        public Mode CurrentMode
        {
            get { return m_mode; }
            set
            {
                // Assigning the current mode again returns early, so no notification repeats.
                if (m_mode == value)
                    return;
                m_mode = value;
                Notify(ChangesCategory.CurrentModeChanged, value);
                Notify(ChangesCategory.TradingModeChanged, value);
                // Example: going from Original to RT raises CurrentModeChanged, then
                // TradingModeChanged, then SwitchRTmodeOn, each with RT; going back raises the
                // first two with Original, then SwitchRTmodeOff.
                Notify(IsCurrentModeATorRT ? ChangesCategory.SwitchRTmodeOn : ChangesCategory.SwitchRTmodeOff, value);
            }
        }

        /// <summary>
        /// Mode is tested as flags, so any value with the RT or AT bit set counts, combined values
        /// included.
        /// </summary>
        public bool IsCurrentModeATorRT { get { return (m_mode & (Mode.RT | Mode.AT)) != 0; } }

        public IEventGenerator GetGenerator(EventsID ID)
        {
            lock (m_generators)
            {
                Generator g;
                // A generator's categories are worked out once, when it is first created for an
                // id.
                if (!m_generators.TryGetValue(ID, out g))
                    m_generators[ID] = g = new Generator(this, CategoriesOf(ID));
                return g;
            }
        }

        internal static ChangesCategory[] CategoriesOf(EventsID ID)
        {
            // Example: WSPLoadEvent gives WSPCompleteLoadEvent, then WorkspaceLoadingChanged.
            // StrategyChange gives a same-named category if one exists, then GeneralInitChanged.
            List<ChangesCategory> cats = new List<ChangesCategory>();
            ChangesCategory? main = CategoryOf(ID);
            // An id with no category of its own may still get GeneralInitChanged below. Otherwise
            // the array is empty, and Generate reaches only the generator's Changes handlers.
            if (main.HasValue)
                cats.Add(main.Value);
            switch (ID)
            {
                case EventsID.WSPLoadEvent:
                    cats.Add(ChangesCategory.WorkspaceLoadingChanged);
                    break;
                case EventsID.GridContentChange:
                case EventsID.StrategiesCollectionChange:
                case EventsID.StrategyChange:
                case EventsID.StrategyNameChanged:
                case EventsID.DefaultSymbolInfoChange:
                case EventsID.SignalsCollectionChange:
                case EventsID.PortfolioChanged:
                    cats.Add(ChangesCategory.GeneralInitChanged);
                    break;
            }
            return cats.ToArray();
        }

        private static ChangesCategory? CategoryOf(EventsID ID)
        {
            switch (ID)
            {
                case EventsID.ModeChanged: return ChangesCategory.CurrentModeChanged;
                case EventsID.WSPLoadEvent: return ChangesCategory.WSPCompleteLoadEvent;
                case EventsID.WORKSPACE_CHANGED_EVENT: return ChangesCategory.WorkspaceChange;
                // The four test and back-test ids share CalculationExecutionChange instead of
                // being matched by name.
                case EventsID.StartTest:
                case EventsID.StopTest:
                case EventsID.RunBackTestBegin:
                case EventsID.RunBackTestEnd: return ChangesCategory.CalculationExecutionChange;
            }
            ChangesCategory cat;
            // Any other id maps to the category member of the same name. The match is
            // case-sensitive, so names that differ only in case do not map.
            if (Enum.TryParse(ID.ToString(), out cat))
                return cat;
            return null;
        }

        public void Subscribe(ChangesCategory cat, ChangesHandler subscriber) { Add(m_subscribers, cat, subscriber); }
        public void UnSubscribe(ChangesCategory cat, ChangesHandler subscriber) { Remove(m_subscribers, cat, subscriber); }
        public void SubscribeHighPriority(ChangesCategory cat, ChangesHandler subscriber) { Add(m_high, cat, subscriber); }
        public void UnSubscribeHighPriority(ChangesCategory cat, ChangesHandler subscriber) { Remove(m_high, cat, subscriber); }

        private static void Add(Dictionary<ChangesCategory, List<ChangesHandler>> table, ChangesCategory cat, ChangesHandler h)
        {
            lock (table)
            {
                List<ChangesHandler> list;
                if (!table.TryGetValue(cat, out list))
                    table[cat] = list = new List<ChangesHandler>();
                // Adding the same handler twice keeps both entries, so it is called twice per
                // notification, and each Remove takes out one entry.
                list.Add(h);
            }
        }

        private static void Remove(Dictionary<ChangesCategory, List<ChangesHandler>> table, ChangesCategory cat, ChangesHandler h)
        {
            lock (table)
            {
                List<ChangesHandler> list;
                // Removing from an unknown category, or a handler that is not subscribed, does
                // nothing; an emptied list stays in the table.
                if (table.TryGetValue(cat, out list))
                    list.Remove(h);
            }
        }

        private static ChangesHandler[] Snapshot(Dictionary<ChangesCategory, List<ChangesHandler>> table, ChangesCategory cat)
        {
            lock (table)
            {
                List<ChangesHandler> list;
                // Copying under the lock lets the handlers run outside it, so a handler may
                // subscribe or unsubscribe during a notification without a changed-collection
                // error. Such a change takes effect from the next notification.
                return table.TryGetValue(cat, out list) ? list.ToArray() : new ChangesHandler[0];
            }
        }

        /// <summary>
        /// High-priority subscribers hear first; a failing subscriber is traced and the others still hear.
        /// </summary>
        public void Notify(ChangesCategory cat, object data)
        {
            foreach (ChangesHandler h in Snapshot(m_high, cat))
                Call(h, data);
            foreach (ChangesHandler h in Snapshot(m_subscribers, cat))
                Call(h, data);
        }

        private static void Call(ChangesHandler h, object data)
        {
            // The exception is written to Trace and swallowed, so Notify and Generate never see a
            // handler's exception.
            try { h(data); }
            catch (Exception x) { Trace.TraceError(x.ToString()); }
        }

        public void Dispose()
        {
            // Disposing the environment also disposes the helper, including one passed in by the
            // caller.
            AsyncHelper.Dispose();
        }

        private sealed class Generator : IEventGenerator
        {
            private readonly Environment m_owner;
            private readonly ChangesCategory[] m_categories;

            public Generator(Environment _owner, ChangesCategory[] _categories)
            {
                m_owner = _owner;
                m_categories = _categories;
            }

            public event ChangesHandler Changes;

            public void Generate(object data)
            {
                // The event is read once into a local, so a concurrent unsubscribe cannot null it
                // between the check and the call. All its handlers run inside one Call, so a
                // throwing handler stops the handlers after it in Changes.
                ChangesHandler h = Changes;
                if (h != null)
                    Call(h, data);
                // Direct Changes handlers hear before any category subscriber, the high-priority
                // ones included.
                foreach (ChangesCategory c in m_categories)
                    m_owner.Notify(c, data);
            }

            public void GenerateAsync(object data)
            {
                // Returns without waiting. Generate runs later on the helper with the same data
                // object, so changes made to that object after this call may be seen.
                m_owner.AsyncHelper.DoAsync(() => Generate(data));
            }
        }
    }
}
