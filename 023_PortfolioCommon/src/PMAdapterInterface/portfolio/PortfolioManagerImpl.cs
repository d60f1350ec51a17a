/*
 * Abstract base for a portfolio manager: subclasses supply the collections, settings and lookups,
 * while this class owns a private active object that runs follow-up commands off the caller's
 * thread. OnCalcError queues StopATImmediately and OnSwitchedAT queues FinishRT, each tagged with
 * a fresh command ID from IDSGeneratorNet. Each handler keeps a busy flag that is set only while
 * its queued delegate runs, and a call arriving while that flag is set is dropped with a trace
 * line. Dispose marks the manager and disposes the active object; overrides reach that cleanup
 * only through base.Dispose().
 */
using System;
using System.Diagnostics;

using IxteTo.ActiveObject;

using PMAdapterInterface.commands;
using PMAdapterInterface.enums;
using PMAdapterInterface.environment;
using BugSlayerClientNET;

namespace PMAdapterInterface.portfolio
{
    public abstract class PortfolioManagerImpl : IPortfolioManager
    {
        /// <summary>
        /// Work passed to DoAsync runs here; it is disposed together with the manager. Under Mono a plain
        /// thread serves, as for the environment's helper: Mono's X11 driver has one message queue, which a
        /// second message loop would share with the program's own.
        /// </summary>
        readonly ActiveObject m_events = Type.GetType( "Mono.Runtime" ) != null ? (ActiveObject)new ActiveObjectOnThread( true ) : new ActiveObjectOnWindowMessages( true );
        /// <summary>
        /// Set first in Dispose so that a repeated Dispose returns at once; volatile so a check on
        /// another thread sees the change.
        /// </summary>
        protected volatile  bool     disposed = false;
        
        #region IPortfolioManager members
        public abstract ICommandsCollection     Commands           { get; }
        public abstract IPortfolioStrategies    Strategies         { get; }
        public abstract ISymbolsProperties      SymbolsCommonSettings    { get; }
        public abstract IPortfolioProperties    PortfolioProperties      { get; }
        public abstract IDefaultSymbolsInfo     DefaultSymbolInfo   { get; }
        public abstract IPortfolioAT            ATRT               { get; }
        public abstract IResolutionPlugins      ResolutionPlugins  { get; }
        public abstract ISignalsInfo            Signals            { get; }
        public abstract DataServerMode          ServerMode         { get; set; }
        public abstract string                  PMMSignal          { get; }
		
		/// <summary>
		/// поиск символа среди символов в состоянии Global по имени и ПУ
		/// </summary>
		/// <param name="symbolName">имя символа</param>
        /// <param name="datafeed">имя ПУ</param>
		/// <returns>найденный инструмент или null</returns>
        public abstract Instrument FindGlobalSymbol(string symbolName, string datafeed);
        
        #endregion

        #region IDisposable members

        public virtual void Dispose()
        {
            if(disposed)
				return;
			disposed = true;
            
            m_events.Dispose();
        }
        
        #endregion

        #region Internal events raising

        /// <summary>
        /// True only while the queued StopATImmediately delegate runs on m_events.
        /// </summary>
        private bool m_on_calc_error_executing = false;

        protected void OnCalcError()
        {
            // The flag is read on the calling thread but set inside the delegate, so calls made
            // before the first delegate starts each queue their own stop; only calls landing while
            // one runs, such as one raised again from inside the stop command, are dropped.
            if ( m_on_calc_error_executing )
            {
                Trace.TraceInformation( "!!!OnCalcError m_on_calc_error_executing = true RETURN" );
                return;
            }

            Trace.TraceInformation( "OnCalcError" );

            m_events.DoAsync
            (
                delegate()
                {
                    m_on_calc_error_executing = true;
                    // The finally block clears the flag even when the command throws, so a failed
                    // stop does not block later ones.
                    try
                    {
                        ICommand cmd_stop_immediately = Commands.GetCommand( CommandID.StopATImmediately );
                        Trace.TraceInformation( "CommandID.StopATImmediately Do" );
                        int cmdID = IDSGeneratorNet.nextCmdID();
                        cmd_stop_immediately.DoCmdID( cmdID );
                    }
                    finally
                    {
                        m_on_calc_error_executing = false;
                    }
                }
            );
        }

        /// <summary>
        /// True only while the queued FinishRT delegate runs on m_events.
        /// </summary>
        private bool m_switching_AT_executing = false;

        protected void OnSwitchedAT         ( int ctx )
        {
            if ( m_switching_AT_executing )
            {
                Trace.TraceInformation( "!!!OnSwitchedAT m_switching_AT_executing = true RETURN" );
                return;
            }

            Trace.TraceInformation( "OnSwitchedAT" );

            m_events.DoAsync
            (
                delegate()
                {
                    // Checked again when the delegate runs, so it does nothing if a FinishRT run
                    // is in progress at that moment.
                    if ( m_switching_AT_executing )
                        return;

                    m_switching_AT_executing = true;
                    try
                    {
                        ICommand cmd_overtake = Commands.GetCommand( CommandID.FinishRT );
                        // FinishRT runs only while its command reports Enabled, which for a
                        // BaseCommand may also depend on its ExternalEnabler; ctx is passed on as
                        // the command's data argument.
                        if ( cmd_overtake.Enabled )
                        {
                            Trace.TraceInformation( "CommandID.FinishRT Do" );
                            int cmdID = IDSGeneratorNet.nextCmdID();
                            cmd_overtake.DoCmdID( cmdID, ctx );
                        }
                    }
                    finally
                    {
                        m_switching_AT_executing = false;
                    }
                }
            );
        }

        #endregion Internal events raising
    }    
}
