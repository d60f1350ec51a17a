/*
 * Composite command that acts through the first of its child commands that is enabled. Subclasses
 * register children with AddCmd, which also subscribes to each child's Changed event. A change in
 * any child therefore re-runs this command's own update and re-raises Changed. Enabled is true
 * when any child is enabled; with no children it is false and every Do form does nothing.
 */
using System.Collections.Generic;
using System.Linq;

using PMAdapterInterface.commands;
using PMAdapterInterface.environment;
using BugSlayerClientNET;

namespace PortfolioCommon
{
    public class AggCommand : BaseCommand
    {
        private readonly List<ICommand> m_items = new List<ICommand>();

        public AggCommand( IEnvironment _environment )
            : base( _environment )
        { }

        public override void Dispose()
        {
            if ( disposed )
                return;

            // Detaches from each child before the base cleanup; the children themselves are not
            // disposed here.
            foreach ( ICommand cmd in m_items )
                cmd.Changed -= OnChangeEvent;
            base.Dispose();
        }

        protected void AddCmd( ICommand _cmd )
        {
            _cmd.Changed += OnChangeEvent;
            m_items.Add( _cmd );
        }

        public override bool Enabled
        {
            get
            {
                return m_items.Any( command => command.Enabled );
            }
        }

        /// <summary>
        /// Only the first enabled child runs, because of the break; a new ID is drawn for it and
        /// logged against the caller's cmdID so the two can be linked.
        /// </summary>
        public override void DoCmdID( int cmdID )
        {
            foreach ( ICommand cmd in m_items.Where( command => command.Enabled ) )
            {
                int cmdid = IDSGeneratorNet.nextCmdID();
                BSClientNET.WriteTALogCommandGenerateCommand( cmdID, cmdid );
                cmd.DoCmdID( cmdid );
                break;
            }
        }

        public override void Do()
        {
            foreach ( ICommand cmd in m_items.Where( command => command.Enabled ) )
            {
                cmd.Do();
                break;
            }
        }
        
        public override void Do( object _data )
        {
            foreach ( ICommand cmd in m_items.Where( command => command.Enabled ) )
            {
                cmd.Do( _data );
                break;
            }
        }

        public override void DoCmdID( int cmdID, object _data )
        {
            foreach ( ICommand cmd in m_items.Where( command => command.Enabled ) )
            {
                int cmdid = IDSGeneratorNet.nextCmdID();
                BSClientNET.WriteTALogCommandGenerateCommand( cmdID, cmdid );
                cmd.DoCmdID( cmdid, _data );
                break;
            }
        }
    }
}
