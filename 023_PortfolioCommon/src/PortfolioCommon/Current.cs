/*
 * Holds an ordered list of selected items and keeps it in step with the data mediator. Subclasses
 * store the list in ChangeSelection, forward single or multiple selection requests to the mediator
 * in ChangeDMSelection, and narrow the list after strategies shrink. ChangeInner replaces the list
 * only when it really differs. ChangeOuter adds a CurrentSelectionChange event on a real change.
 * SelectAsync defers the mediator call to the environment's active object. PortfolioManager must
 * be set before any subclass Update runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using PMAdapterInterface;
using PMAdapterInterface.environment;
using PMAdapterInterface.portfolio;
using IxteTo.ActiveObject;

namespace PortfolioCommon
{
    public abstract class Current<T> : ICurrentSelectionEx<T> where T : IComparable
    {
        /// <summary>
        /// Subclasses replace this reference rather than edit the list in place.
        /// </summary>
        protected List<T> selection;
        protected readonly Environment environment;
        protected readonly IEventGenerator curCellChange;
        protected IPortfolioManager portfolioManager;
        /// <summary>
        /// There is only a setter, and it is null until set. Subclass Update methods dereference
        /// it, and the copy constructor does not carry it over.
        /// </summary>
        public IPortfolioManager PortfolioManager
        {
            set { this.portfolioManager = value; }
        }
        protected readonly DataMediator selectionsHost;

        private readonly EventWindowsQueue m_async_call_helper;

        /// <summary>
        /// Wraps the active object so that every selection request runs ChangeDMSelection later on
        /// that object's own queue.
        /// </summary>
        private class EventWindowsQueue
        {
            private readonly ActiveObject m_transport;

            public void CallAsync(Current<T> _acceptor, T _selection) { m_transport.DoAsync(() => _acceptor.ChangeDMSelection(_selection)); }
            public void CallAsync(Current<T> _acceptor, List<T> _selection) { m_transport.DoAsync(() => _acceptor.ChangeDMSelection(_selection)); }

            public EventWindowsQueue(ActiveObject mTransport) { m_transport = mTransport; }
        };

        /// <summary>
        /// Reads environment.AsyncHelper and the CurrentSelectionChange generator once, so both
        /// must already exist when a selection object is built.
        /// </summary>
        protected Current(Environment _environment, DataMediator _host)
        {
            this.selection = new List<T>();
            this.environment = _environment;
            this.m_async_call_helper = new EventWindowsQueue(environment.AsyncHelper);
            this.selectionsHost = _host;
            this.curCellChange = environment.EventsGenerators.GetGenerator(EventsID.CurrentSelectionChange);
        }

        protected Current(Current<T> _from)
            : this(_from.environment, _from.selectionsHost)
        {
            // Copies the source list into a new list so the two selections never share storage.
            this.selection = new List<T>(_from.selection);
        }

        #region ICurrentSelection<T> Members

        public int Count
        {
            get { return this.selection.Count; }
        }

        public T this[int index]
        {
            get { return this.selection[index]; }
        }

        #endregion

        protected abstract void ChangeSelection(List<T> _new);
        /// <summary>
        /// Compares items in order with CompareTo, so [1,2] against [2,1] counts as different and
        /// is replaced. An empty list against an empty list is equal and returns false. Any
        /// exception, such as a null list or a null item, is traced and reported as false.
        /// </summary>
        internal bool ChangeInner(List<T> _new)
        {
            try
            {
                bool sameSelections = selection.Count == _new.Count;
                for (int i = 0; sameSelections && i < _new.Count; i++)
                {
                    sameSelections = selection[i].CompareTo(_new[i]) == 0;
                }

                if (!sameSelections)
                {
                    ChangeSelection(_new);
                    return true;
                }
            }
            catch (Exception e)
            {
                Trace.TraceError(e.ToString());                
            }

            return false;
        }

        /// <summary>
        /// The event carries the context object, not the list, and fires only when ChangeInner
        /// reports a real change.
        /// </summary>
        internal void ChangeOuter(CurrentContext<T> _data)
        {
            if (this.ChangeInner(_data.AsList()))
                this.curCellChange.Generate(_data);
        }

        /// <summary>
        /// Empties the selection without raising CurrentSelectionChange. If the selection is
        /// already empty, nothing is replaced.
        /// </summary>
        internal void ResetInner()
        {
            this.ChangeInner(new List<T>());
        }

        #region ICurrentSelectionEx<T> Members

        protected abstract void ChangeDMSelection(T _new);
        protected abstract void ChangeDMSelection(List<T> _new);

        /// <summary>
        /// Returns at once. The mediator call runs later on the active object's queue.
        /// </summary>
        public void SelectAsync(T _selection)
        {
            m_async_call_helper.CallAsync(this, _selection);
        }

        public void SelectAsync(List<T> _selection)
        {
            m_async_call_helper.CallAsync(this, _selection);
        }

        #endregion
    }
}
