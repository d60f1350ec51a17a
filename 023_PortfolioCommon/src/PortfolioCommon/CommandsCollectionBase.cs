/*
 * CommandContext only pairs an environment with a portfolio manager. CommandsCollectionBase maps
 * each CommandID to one BaseCommand that a subclass registers through Add. When the CommandID enum
 * member carries CalcModeDependenceAttribute, Add gives the command an external enabler, so the
 * command is enabled only while the environment is in Mode.Original. Dispose and Refresh pass on
 * to every registered command.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using PMAdapterInterface.commands;
using PMAdapterInterface.environment;

namespace PortfolioCommon
{
    public class CommandContext
    {
        private readonly IEnvironment environment;
        private readonly PMAdapterInterface.portfolio.IPortfolioManager portfolioManager;

        public CommandContext( IEnvironment _environment, PMAdapterInterface.portfolio.IPortfolioManager _portfolioManager )
        {
            environment = _environment;
            portfolioManager = _portfolioManager;
        }

        public IEnvironment Environment { get { return environment; } }
        public PMAdapterInterface.portfolio.IPortfolioManager PortfolioManager { get { return portfolioManager; } }
    }

    public abstract class CommandsCollectionBase : ICommandsCollection
    {
        private readonly Dictionary<CommandID, BaseCommand> m_cmds = new Dictionary<CommandID, BaseCommand>();
        protected CommandsCollectionBase() { }

        #region ICommandsCollection Members

        /// <summary>
        /// Throws KeyNotFoundException for an id that was never added.
        /// </summary>
        public ICommand GetCommand( CommandID id ) { return m_cmds[ id ]; }

        #endregion

        public abstract IDynamicCommand CreateDynamicCommand( CommandID id, ICurrentContext _context );

        protected void Add( CommandID _id, BaseCommand _cmd )
        {
            // The enabler is set before insertion, so a duplicate id makes Dictionary.Add throw
            // ArgumentException after the enabler has already been assigned to the new command.
            CheckForExternalEnabler( _id, _cmd );
            m_cmds.Add( _id , _cmd );
        }

        static bool CheckForExternalEnabler(CommandID commandId)
        {
            System.Type type = typeof( CommandID );
            // Looks the enum member up by name; a value with no named member formats as a number,
            // yields no member and makes memInfo[0] throw IndexOutOfRangeException.
            MemberInfo[] memInfo = type.GetMember( commandId.ToString() );
            object[]     attributes = memInfo[ 0 ].GetCustomAttributes( typeof( CalcModeDependenceAttribute ), false );
            return 0 < attributes.Length;
        }

        private static void CheckForExternalEnabler( CommandID commandId, BaseCommand cmd)
        {
            // The delegate is evaluated on each Enabled read, so the command follows mode switches
            // without being registered again.
            if ( CheckForExternalEnabler( commandId ) )
                cmd.ExternalEnabler = delegate( IEnvironment env ) { return Mode.Original == env.CurrentMode; };
        }

        protected static bool CheckForExternalEnablerNow( CommandID commandId, IEnvironment env )
        {
            // Makes the same test at once for a given environment, for commands not built through
            // Add; unmarked ids always pass.
            return !CheckForExternalEnabler( commandId ) || Mode.Original == env.CurrentMode;
        }

        public virtual void Dispose()
        {
            if ( disposed )
                return;
            disposed = true;

            // Disposes every command before clearing; a second Dispose returns early.
            foreach ( BaseCommand cmd in m_cmds.Values )
                cmd.Dispose();
            m_cmds.Clear();
        }

        public void Refresh() { foreach ( var kvp in m_cmds ) kvp.Value.Refresh(); }

        private volatile bool disposed;
    }
}
