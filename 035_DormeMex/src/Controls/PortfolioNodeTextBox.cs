/*
 * A tree-node text box that lets the user rename a portfolio strategy in place. Editing starts
 * from the name on the node's Tag object. Committing an edit checks focus, name length and name
 * uniqueness against the portfolio manager's strategy list, then writes the new name back through
 * the node.
 */
namespace DormeMex.Controls
{
	using System.Windows.Forms;
	using Aga.Controls.Tree;
	using Aga.Controls.Tree.NodeControls;
	using DormeMex.views;
	using PMAdapterInterface.portfolio;
	using IPortfolioStrategy = PMAdapterInterface.portfolio.IPortfolioStrategy;
	using DormeMex.Properties;
    using PowerLanguage;
    using BugSlayerClientNET;
    using CSGeneratorEnums;
    public class PortfolioNodeTextBox : NodeTextBox
	{
        private TreeViewAdv tree;
        private IPortfolioManager portfolioManager;
        public PortfolioNodeTextBox(TreeViewAdv _tree)
		{
            tree = _tree;
		}

        // shuld be set after creating this object
        public IPortfolioManager PortfolioManager
        {
            set { portfolioManager = value; }
        }

		/// <summary>
		/// DoApplyChanges dereferences portfolioManager without a null check, so PortfolioManager
		/// must be assigned before any edit is committed. node.Index serves both as the tree
		/// position and as the index into Strategies, so the tree order must match the manager's
		/// list order. An empty _label, or one longer than that strategy's NameLength, is dropped
		/// silently.
		/// </summary>
		protected override void DoApplyChanges(TreeNodeAdv node, Control editor)
		{
            if (null == node || !tree.Focused || string.IsNullOrEmpty(_label) || _label.Length > portfolioManager.Strategies[node.Index].NameLength)
                return;

            for (int i = 0; i < portfolioManager.Strategies.Count; ++i)
            {
                if (portfolioManager.Strategies[i].Name == _label)
                {
                    // A name that only matches the node's own strategy is left alone and raises no
                    // clash warning.
                    if (node.Index == i)
                        return;

                    ProductPathInfo.ProductPathInfo.MessageBox(Resources.renameStrategyWarning);
                    return;
                }
            }

            IPortfolioStrategy _temp = portfolioManager.Strategies[node.Index];
            _temp.Name = _label;
            PortfolioStrategy(node).Update(_temp);
		}

        
		protected override string GetLabelForEdit(TreeNodeAdv node)
		{
			return PortfolioStrategy(node).Name;
		}

		/// <summary>
		/// The direct cast throws InvalidCastException when Tag holds another type.
		/// </summary>
		private static PortfolioNodeStrategy PortfolioStrategy(TreeNodeAdv node)
		{
			return ((PortfolioNodeStrategy)node.Tag);
		}
	}
}
