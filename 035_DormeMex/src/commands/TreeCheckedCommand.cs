/*
 * Sets, clears or flips the checked state of each selected portfolio node, with one instance per
 * mode chosen by the nullable constructor flag. Do expects its argument to be a TreeNodeAdv and
 * walks that node's SelectedNodes. It acts only on items whose Tag is a checkable PortfolioNode.
 * Enabled is computed from the environment mode instead of from m_enabled.
 */
using Aga.Controls.Tree;
using DormeMex.views;
using System.Linq;

namespace DormeMex.commands
{
    /// <summary>
    /// Команда устанавливает вчекнутые/невчекнутые состояния стратегиям
    /// для всех выделенных узлов.
    /// </summary>
    internal sealed class TreeCheckedCommand : UIBaseCommand
    {
        #region Constructors (Public)

        /// <summary>
        /// A value of true maps to Check, false maps to UnCheck, and null maps to CheckInverse; the
        /// switch in Do covers exactly these three ids.
        /// </summary>
        public TreeCheckedCommand(bool? isChecked, UICommandContext _context)
            : base(isChecked.HasValue ? (isChecked.Value ? UICommandID.Check :
                                    UICommandID.UnCheck) : UICommandID.CheckInverse, _context)
        {
            m_enabled = true;
        }
        #endregion //Constructors

        #region Methods (Public)
        public override void Do(object _e)
        {
            var nodes = ((TreeNodeAdv) _e).SelectedNodes;  
            // A null or empty selection becomes null, so the loop is skipped and Do returns
            // without changes.
            var selectedNodes = nodes != null && nodes.Any() ?  nodes: null;
            if (selectedNodes != null)
            {
                foreach (var item in selectedNodes)
                {
                    var node = item.Tag as DormeMex.views.PortfolioNode;
                    if (node != null && node.IsCheckable)
	                {
		                switch (id)
	                    {
	                        case UICommandID.Check:
                                    node.IsChecked = true;
                                    break;
                            case UICommandID.UnCheck:
                                    node.IsChecked = false;
                                    break;
                            case UICommandID.CheckInverse:
                                    // Example: three selected nodes checked true, false and true
                                    // become false, true and false.
                                    node.IsChecked = !(node.IsChecked);
                                    break;
	                     }
	                }
                        
                }
            }
        }

        public override bool Enabled // В режимах АТ и РТ команда запрещена
        {
            get
            {
                return !m_environment.IsCurrentModeATorRT;
            }
        }
        #endregion //Methods
    }
}
