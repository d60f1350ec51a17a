/*
 * Expands or collapses the selected tree nodes, with the direction fixed at construction by
 * isExpand mapping to TreeExpandAll or TreeCollapseAll. Do casts its argument to TreeNodeAdv and
 * applies the chosen action to each node in its SelectedNodes.
 */
using System.Linq;
using Aga.Controls.Tree;
using DormeMex.views;

namespace DormeMex.commands
{
    /// <summary>
    /// Команда раскрытия/закрытия дерева стратегий
    /// </summary>
    internal sealed class TreeExpandCollapsedAllCommand : UIBaseCommand
    {
        #region Constructors (Public)

        public TreeExpandCollapsedAllCommand(bool isExpand, UICommandContext _context)
            :base(isExpand ? UICommandID.TreeExpandAll : UICommandID.TreeCollapseAll, _context)
        {
            m_enabled = true;
        }
        #endregion //Constructors

        #region Methods (Public)
        public override void Do(object _e)
        {
            var nodes = ((TreeNodeAdv) _e).SelectedNodes;
            // Null and empty selections both end up null, so nothing is expanded or collapsed.
            var selectedNodes = nodes != null && nodes.Any() ? nodes : null;
            if (selectedNodes != null)
                foreach (var item in selectedNodes)
                {
                    switch (id)
                    {
                        case UICommandID.TreeExpandAll:
                            item.ExpandAll();
                            break;
                        case UICommandID.TreeCollapseAll:
                            // Collapsing calls Collapse while expanding calls ExpandAll, so the
                            // two directions use different members.
                            item.Collapse();
                            break;
                    }
                }
        }
        #endregion //Methods
    }
}
