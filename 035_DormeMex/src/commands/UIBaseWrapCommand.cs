/*
 * A UI command that delegates to a business-layer command found by the translated UI id. It
 * mirrors that command's Enabled state and reacts to its Changed event. Execution calls are
 * forwarded, and failures are written to the trace rather than rethrown.
 */
using System;
using System.Diagnostics;

using PMAdapterInterface.commands;
using PMAdapterInterface.environment;
using DormeMex.Common;

namespace DormeMex.commands
{
    class UIBaseWrapCommand : UIBaseCommand
    {
        protected readonly IUIEnvironment uIEnvironment;
        private readonly ICommand blCommand;

        public UIBaseWrapCommand(UICommandID _id, UICommandContext _context)
            : base(_id, _context)
        {
            uIEnvironment = _context.UIEnvironment;
            // A business command must be returned for this id, because the Changed subscription
            // and the first UpdateState both use it.
            blCommand = _context.PortfolioManager.Commands.GetCommand(UICommandsFactory.ToCommandID(id));
            blCommand.Changed += OnChangeEvent;
            UpdateState();
        }

        public override void DoCmdID(int cmdID)
        {
            // When the business command throws NotImplementedException for the id overload, its
            // plain Do runs instead; any other exception is traced and dropped.
            try
            {
                blCommand.DoCmdID(cmdID);
            }
            catch (NotImplementedException)
            {
                blCommand.Do();
            }
            catch (System.Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
        }

        public override void DoCmdID(int cmdID, object _data)
        {
            try
            {
                blCommand.DoCmdID(cmdID, _data);
            }
            catch (NotImplementedException)
            {
                blCommand.Do(_data);
            }
            catch (System.Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
        }

        public override void Do()
        {
            try
            {
                blCommand.Do();
            }
            catch (System.Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
        }

        public override void Do(object _data)
        {
            try
            {
                blCommand.Do(_data);
            }
            catch (System.Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
        }

        /// <summary>
        /// Reads the business command live rather than the cached m_enabled.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                return blCommand.Enabled;
            }
        }

        public sealed override bool UpdateState()
        {
            // Returns true only when the state flipped, for example false before and true now; an
            // unchanged state returns false.
            bool oldEnabled = m_enabled;
            m_enabled = blCommand.Enabled;
            return !(m_enabled == oldEnabled);
        }
    }
}
