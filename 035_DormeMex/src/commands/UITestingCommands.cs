/*
 * UI commands that start backtest, real-time backtest, autotrading, finish RT and optimization in
 * the business layer. The run commands share one sequence: raise VerifyData and verify the UI; if
 * a VerifyingException occurs, show its message and stop; otherwise raise RunBackTestBegin, run
 * the wrapped command, clear the data range reload interval and raise RunBackTestEnd. The RT and
 * AT variants refuse to start when the data range window cannot start real time. Optimization
 * calls the plain Do and raises the end event before clearing the interval.
 */
using System;

using PMAdapterInterface.portfolio;
using PMAdapterInterface.environment;

using DormeMex.Common;


namespace DormeMex.commands
{
    /// <summary>
    /// Command for launching Backtest procedure in PortfolioManagerAapter.
    /// </summary>
    class BackTestCommand_UI : UIBaseWrapCommand
    {
        protected readonly IEnvironment env;
        public BackTestCommand_UI(UICommandContext _context) : this(UICommandID.BackTest, _context)
        {
        }
        /// <summary>
        /// Lets the RT and AT subclasses reuse this run sequence under their own command ids.
        /// </summary>
        protected BackTestCommand_UI(UICommandID uiCommandId, UICommandContext _context)
            : base(uiCommandId, _context)
        {
            env = _context.Environment;
            m_enabled = true;
        }

        public override void DoCmdID(int cmdID)
        {
            try
            {
                // A VerifyingException from either call returns before RunBackTestBegin is raised.
                env.EventsGenerators.GetGenerator(EventsID.VerifyData).Generate(null);
                UIEnvironment.Verify();
            } 
            catch (VerifyingException ex)
            {
                ProductPathInfo.ProductPathInfo.MessageBox(ex.Message);
                return;
            }

            env.EventsGenerators.GetGenerator(EventsID.RunBackTestBegin).Generate(null);

            base.DoCmdID(cmdID);        	

            UIEnvironment.DataRangeWindow.ClearReloadInterval();
            env.EventsGenerators.GetGenerator(EventsID.RunBackTestEnd).Generate(null);
        }
    }

    /// <summary>
    /// Command for launching RTBackTest procedure in PortfolioManagerAapter.
    /// </summary>
    sealed class RTBackTestCommand_UI : BackTestCommand_UI
    {
        public RTBackTestCommand_UI(UICommandContext _context) : base(UICommandID.RTBackTest, _context)
        {
        }

        public override void DoCmdID(int cmdID)
        {
            // Checked before any verification, so when real time cannot start, only the message is
            // shown.
            if (!UIEnvironment.DataRangeWindow.CanStartRT)
            {
                ProductPathInfo.ProductPathInfo.MessageBox(DormeMex.Properties.Resources.RTNotPossibleOnHistoricalData);
                return;
            }

            base.DoCmdID(cmdID);
        }
    }

    /// <summary>
    /// Command for launching AutoTrading procedure in PortfolioManagerAapter.
    /// </summary>
    sealed class AutoTradeCommand_UI : BackTestCommand_UI
    {
        public AutoTradeCommand_UI(UICommandContext _context) : base(UICommandID.AutoTrade, _context)
        {
            m_enabled = true;
        }

        public override void DoCmdID(int cmdID)
        {
            if (!UIEnvironment.DataRangeWindow.CanStartRT)
            {
                ProductPathInfo.ProductPathInfo.MessageBox(DormeMex.Properties.Resources.ATNotPossibleOnHistoricalData);
                return;
            }

            base.DoCmdID(cmdID);        
        }
    }

    /// <summary>
    /// Command for launching FinishRT procedure in PortfolioManagerAapter.
    /// </summary>
    sealed class FinishRTCommand_UI : UIBaseWrapCommand
    {
        public FinishRTCommand_UI(UICommandContext _context) : base(UICommandID.FinishRT, _context)
        {
            // Set after the base constructor's UpdateState, so the command starts enabled until
            // the next update.
            m_enabled = true;
        }
    }

    /// <summary>
    /// Command for launching Optimization procedure in PortfolioManagerAapter.
    /// </summary>
    class OptimizationCommand_UI : UIBaseWrapCommand
    {
        readonly IEnvironment env;
        public OptimizationCommand_UI(UICommandContext _context) : base(UICommandID.Optimize, _context)
        {
            env = _context.Environment;
            m_enabled = true;
        }

        public override void DoCmdID(int cmdID)
        {
            try
            {
                env.EventsGenerators.GetGenerator(EventsID.VerifyData).Generate(null);
                UIEnvironment.Verify();
            } 
            catch(VerifyingException ex)
            {
                ProductPathInfo.ProductPathInfo.MessageBox(ex.Message);
                return;
            }

            env.EventsGenerators.GetGenerator(EventsID.RunBackTestBegin).Generate(null);

            // The plain Do is used, so the incoming command id is not forwarded as it is on the
            // backtest path.
            base.Do();

            env.EventsGenerators.GetGenerator(EventsID.RunBackTestEnd).Generate(null);

            UIEnvironment.DataRangeWindow.ClearReloadInterval();
        }
    }
}
