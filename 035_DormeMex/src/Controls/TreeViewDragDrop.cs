/*
 * Extends the tree control so the application decides about clicks and selection. Clicks go to the
 * assigned view after base handling, and single-node selection is decided by the actor holder.
 * Both setters must be assigned before the control is used.
 */
using System.Windows.Forms;
using Aga.Controls.Tree;
using DormeMex.views;
using DormeMex.views.tree;
using TreeView = DormeMex.views.TreeView;

namespace DormeMex.Controls {
	public class TreeViewDragDrop : TreeViewAdv {
		private TreeView _view;
		private TreeViewActorHolder actors;

		public TreeView _TreeView {
			set { _view = value; }
		}

		public TreeViewActorHolder Actors {
			set { actors = value; }
		}

		protected override void OnMouseClick(MouseEventArgs e) {
			base.OnMouseClick(e);
			TreeNodeAdvMouseEventArgs mouseArgs = CreateMouseArgs(e);
			_view.OnNodeMouseClick(null, mouseArgs);
		}
		
		public override bool IsSelectionAllowedForNode(TreeNodeAdv _node) {
			if (_node == null)
				return true;
			return actors.CanSelect(_node);
		}

		public override bool CanSelectFullRangeToNode(TreeNodeAdv _node) {
			if (_node == null)
				return true;
			// A range can only run between nodes on the anchor's level. With the anchor at level
			// 1, Shift-selecting a level-2 node is refused.
			return SelectionStart != null && SelectionStart.Level == _node.Level;
		}
	}
}
