/*
 * Base for commands that keeps an enabled flag, an optional external enabler and the change
 * categories the command listens to. AddChangeCategory subscribes OnChangeEvent with the
 * environment's notifier. Each notification, or a call to Refresh, runs do_update, which lets the
 * subclass recompute state in UpdateState and then raises Changed to listeners such as an
 * AggCommand. Dispose undoes the subscriptions and drops the environment.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using PMAdapterInterface.commands;
using PMAdapterInterface.environment;

namespace PortfolioCommon
{
    public abstract class BaseCommand: ICommand
    {
        #region ICommand members
        
        public event ChangesHandler Changed;
        
        // A command overrides the forms it handles; the others throw NotImplementedException, on which
        // a wrapping command falls back to the plain form.
        public virtual void Do() { throw new NotImplementedException(); }
        public virtual void DoCmdID(int cmdID) { throw new NotImplementedException(); }
        public virtual void Do(object _data) { throw new NotImplementedException(); }
        public virtual void DoCmdID(int cmdID, object _data) { throw new NotImplementedException(); }
        
        #endregion ICommand members

        protected BaseCommand( IEnvironment _environment )
        {
            this.m_environment = _environment;
        }

        public void Refresh()
        {
            do_update( null );
        }

        /// <summary>
        /// Write-only from outside; when set, Enabled also requires it to return true for this
        /// command's environment.
        /// </summary>
        public TExternalCommandEnabler ExternalEnabler { private get; set; }


        public virtual bool Enabled
        {
            get
            {
                // Both m_enabled and the enabler must agree, so m_enabled true with an enabler
                // returning false gives false; without an enabler, m_enabled alone decides.
                return m_enabled && ( null == ExternalEnabler || ExternalEnabler( m_environment ) );
            }
        }

        public virtual bool EnabledAlways
        {
            get
            {
                return m_Enabled_Always;
            }
        }

        protected void AddChangeCategory( ChangesCategory category )
        {
            m_environment.ChangesNotifier.Subscribe( category, OnChangeEvent );
            // Recorded so Dispose can unsubscribe; adding a category twice records it twice, and
            // Dispose then unsubscribes it twice.
            m_subscribed_events.Add( category );
        }

        protected virtual void OnChangeEvent( object data )
        {
            do_update( data );
        }

        protected void do_update( object data )
        {
            try
            {
                // The bool from UpdateState is not used, and Changed fires regardless; any
                // exception from the update or a listener is traced and swallowed, so a notifier
                // or Refresh caller never sees it.
                UpdateState();

                FireChanges(data);
            }
            catch ( Exception x )
            {
                Trace.TraceError( x.ToString() );
            }
        }

        protected void FireChanges(object data)
        {
            if ( null != Changed ) Changed( data );
        }

        /// <summary>
        /// Пересчитать доступность команды
        /// </summary>
        /// <returns>Возвращает true, если команда доступна</returns>
        public virtual bool UpdateState()
        {
            // The base version changes no state.
            return false;
        }

        public virtual void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            
            // If the notifier throws ApplicationException midway, the catch leaves the remaining
            // categories in the list and m_environment set, while disposed stays true, so the
            // cleanup is not retried.
            try
            {
                IChangesNotifier notif = m_environment.ChangesNotifier;
                foreach ( ChangesCategory c in m_subscribed_events )
                {
                    notif.UnSubscribe( c, OnChangeEvent );
                }
                m_subscribed_events.Clear();

                m_environment = null;
            }
            catch ( ApplicationException )
            {
                // notifier tables are cleared;
            }
        }

        protected IEnvironment                      m_environment           = null;
        protected readonly List<ChangesCategory>    m_subscribed_events     = new List<ChangesCategory>();

        protected bool                              m_enabled               = false;
        protected bool                              m_Enabled_Always        = false;
        protected volatile	bool			        disposed				= false;
    }
}
