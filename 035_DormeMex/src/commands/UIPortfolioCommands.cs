/*
 * Commands that create a new portfolio workspace, save it, and save it to a new location. Only the
 * DoCmdID(int) entry point does work, and the other overloads throw NotImplementedException. Save
 * tracks unsaved changes through change events and is enabled only while changes exist. Save As
 * clears that state after it succeeds, by looking up the Save command in the UI command factory.
 */
using DormeMex.Common;
using PMAdapterInterface.environment;

namespace DormeMex.commands
{
    /// <summary>
    /// Command for creating new Poortfolio
    /// </summary>
    sealed class NewPortfolioCommand : DisabledForATRTModeCommand
    {
        readonly UICommandContext context;

        public NewPortfolioCommand(UICommandContext _context)
            : base(UICommandID.NewPortfolio, _context)
        {
            context = _context;
        }

        public override void Do()
        {
            throw new System.NotImplementedException();
        }

        public override void Do(object _data)
        {
            throw new System.NotImplementedException();
        }

        public override void DoCmdID(int cmdID)
        {
        	// The command id is passed on as the workspace argument, with the New creation type;
        	// the base class enables this only while IsCurrentModeATorRT is false.
        	context.UIEnvironment.WorkspaceManager.CreateWorkspace(cmdID, WspCreateType.New);
        }

        public override void DoCmdID(int cmdID, object _data)
        {
            throw new System.NotImplementedException();
        }
    }

    /// <summary>
    /// Command for saving current workspace and loading Poortfolio(and other prompts) from folder
    /// </summary>
    sealed class SavePortfolioCommand : UIBaseCommand
    {
        readonly UICommandContext context;
        /// <summary>
        /// True while the workspace has unsaved changes; UpdateState copies it into m_enabled.
        /// </summary>
        bool m_data_changed;

        public SavePortfolioCommand(UICommandContext _context)
            : base(UICommandID.SavePortfolio, _context)
        {
            context = _context;
            m_enabled = false;
            m_data_changed = false;
            AddChangeCategory(ChangesCategory.GeneralInitChanged);
            AddChangeCategory(ChangesCategory.WorkspaceLoadingChanged);
        }

        public override void DoCmdID(int cmdID)
        {
        	// The flag stays set when SaveWorkspace returns false, so Save remains enabled after a
        	// failed save.
        	m_data_changed = !context.UIEnvironment.WorkspaceManager.SaveWorkspace(cmdID);
            do_update(null);
        }

        protected override void OnChangeEvent(object data)
        {
            // A workspace event that reports a load clears the flag, a workspace event without a
            // load leaves it unchanged, and any other change data marks the workspace changed;
            // every case still reaches the base handler.
            if (data is WSPEventInfo)
            {
                if (((WSPEventInfo)data).IsWSPLoaded)
                    m_data_changed = false;

                base.OnChangeEvent(data);
            }
            else
            {
                m_data_changed = true;
                base.OnChangeEvent(data);
            }
        }

        public override bool UpdateState()
        {
            m_enabled = m_data_changed;
            // Returns true on every call, while the wrapped commands return true only when their
            // state flips.
            return true;
        }

        /// <summary>
        /// Used after a successful Save As, so the workspace just saved is not reported as changed.
        /// </summary>
        public void DisableSave()
        {
            m_data_changed = false;
            do_update(null);
        }

        public override void Do()
        {
            throw new System.NotImplementedException();
        }

        public override void Do(object _data)
        {
            throw new System.NotImplementedException();
        }

        public override void DoCmdID(int cmdID, object _data)
        {
            throw new System.NotImplementedException();
        }
    }

    /// <summary>
    /// Command for saving Poortfolio(and other prompts) to folder
    /// </summary>
    sealed class SavePortfolioAsCommand : UIBaseCommand
    {
        readonly UICommandContext context;

        public SavePortfolioAsCommand(UICommandContext _context)
            : base(UICommandID.SavePortfolioAs, _context)
        {
            context = _context;
            m_enabled = true;
        }

        public override void Do()
        {
            throw new System.NotImplementedException();
        }

        public override void Do(object _data)
        {
            throw new System.NotImplementedException();
        }

        public override void DoCmdID(int cmdID)
        {
        	if ( context.UIEnvironment.WorkspaceManager.SaveWorkspaceAs(cmdID) ){
                // The command registered under SavePortfolio must be a SavePortfolioCommand, or
                // this cast throws.
                PMAdapterInterface.commands.ICommand savePortf = context.UICommandFactory.GetCommand(UICommandID.SavePortfolio);
                ((SavePortfolioCommand)savePortf).DisableSave();
            }
        }

        public override void DoCmdID(int cmdID, object _data)
        {
            throw new System.NotImplementedException();
        }
    }
}
