/*
 * Starts in-place editing through a PortfolioNodeTextBox that the owner injects via the write-only
 * Editor property. Do ignores its argument and calls BeginEdit on that editor. The class derives
 * from DisabledForATRTModeCommand rather than UIBaseCommand directly.
 */
using BugSlayerClientNET;
using DormeMex.Controls;
using PMAdapterInterface.portfolio;
using DormeMex.views;

namespace DormeMex.commands
{
    /// <summary>
    /// Команда начинает редактирование имени стратегии в TreeView
    /// </summary>
    internal sealed class BeginRenameStrategyCommand : DisabledForATRTModeCommand
    {
        #region Constructors (Public)

        public BeginRenameStrategyCommand(UICommandContext _context)
            : base(UICommandID.BeginRenameStrategy, _context)
        {
        }
        #endregion //Constructors

        #region Properties (Public)
        public PortfolioNodeTextBox Editor
        {
            set
            {
                editor = value;
            }
        }
        #endregion //Properties

        #region Methods (Public)
        public override void Do(object _e)
        {
            editor.BeginEdit();
        }
        #endregion //Methods

        #region Fields (Private)

        /// <summary>
        /// Null until Editor is assigned, so Editor must be set before Do runs.
        /// </summary>
        private PortfolioNodeTextBox editor;
        #endregion //Fields
    }
}
