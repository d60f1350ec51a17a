/*
 * Defines per-kind behaviour for nodes of a drag-and-drop portfolio tree: an actor routes menus,
 * copy and paste to commands found through the main controller, and converts tree nodes and
 * selections into environment contexts. Each actor registers itself with the holder when
 * constructed. Drag and drop has three steps: TryBeginDragDrop creates a dynamic command from the
 * selection, GetDirection queries it while hovering, and EndDragDrop runs it once and always
 * disposes it. EmptyActor and StrategyActor both map a node's index to a strategy context.
 */
using System;
using System.Linq;
using DormeMex.Controls;
using DormeMex.commands;
using PMAdapterInterface.commands;
using DormeMex.menus;
using PMAdapterInterface.environment;
using PortfolioCommon;
using DormeMex.controllers;

namespace DormeMex.views.tree
{
	/// <summary>
	/// Its fields are copied into each actor at construction, so later changes here do not reach
	/// existing actors.
	/// </summary>
	public class ActorContext
	{
		public ActorContext( MainController _ctr, TreeViewActorHolder _holder, IEnvironment _env, TreeViewDragDrop _tree)
		{
			ctr = _ctr;
			holder = _holder;
			env = _env;
			tree = _tree;
		}
		public MainController ctr;
		public TreeViewActorHolder holder;
		public IEnvironment env;
		public TreeViewDragDrop tree;
	}
	public abstract class TreeViewActorBase
	{
		private TreePopupMenuBase popupMenu;
		private UICommandID copyCommandId;
		private UICommandID pasteCommandId;
		private UICommandID dragCommandId;

		private IDynamicCommand dragDropCommand;
		private MainController mainController;
		protected TreeViewActorHolder holder;
		protected IEnvironment env;
		protected TreeViewDragDrop tree;
		protected Aga.Controls.Tree.TreeModel model;
		public TreeViewActorBase( ActorContext _ctx, TreePopupMenuBase _popupMenu, UICommandID _copyCommandId,  UICommandID _pasteCommandId, UICommandID _dragCommandId)
		{
			popupMenu = _popupMenu;
			copyCommandId = _copyCommandId;
			pasteCommandId = _pasteCommandId;
			dragCommandId = _dragCommandId;
			mainController = _ctx.ctr;
			holder = _ctx.holder;
			env = _ctx.env;
			tree = _ctx.tree;
			// The tree's model must be an Aga TreeModel or this cast throws.
			model = (Aga.Controls.Tree.TreeModel)tree.Model;
			// Registration happens in the base constructor, before any derived constructor body
			// runs, so for example StrategyActor's multiPopupMenu is still null at that point.
			holder.Add(this);
		}
		public bool Enabled
		{
			get
			{				
				// True exactly while a drag started by TryBeginDragDrop has not been finalized.
				return null != dragDropCommand;
			}
		}
		public virtual void ShowMenu( System.Windows.Forms.Control control,  System.Drawing.Point pos,  Aga.Controls.Tree.TreeNodeAdv _node)
		{
			popupMenu.Show(control, pos, _node);
		}
		public virtual void OnDeleteKey()
		{
			popupMenu.OnDeleteKey();
		}
		public void TryCopy()
		{
			var cmd = mainController.Commands.GetCommand(copyCommandId);
			if (cmd.Enabled)
				cmd.Do();
		}
		public void TryPaste()
		{
			var cmd = mainController.Commands.GetCommand(pasteCommandId);
			if (cmd.Enabled)
				cmd.Do();
		}
		public void TryBeginDragDrop( Aga.Controls.Tree.Node _node)
		{
			// The drag works on the selection as it is when the drag starts, not at drop time.
			dragDropCommand = mainController.Commands.CreateDynamicCommand(dragCommandId, GetSelectionAsCurrentContext());
		}

		public void EndDragDrop( Aga.Controls.Tree.TreeNodeAdv _node, Aga.Controls.Tree.NodePosition _pos)
		{
			// A drop on no node, or with no drag active, just clears the drag state.
			if (!IsDragActive(_node))
			{
				FinalizeDragDrop();
				return;
			}
			// The node's Tag must be a PortfolioNode or this cast throws.
			var cond = holder.GetContextForNode((PortfolioNode)_node.Tag);
			try
			{
				var dir = CalcDropDirection(_pos, dragDropCommand.GetDropDirection(cond));
				if (dir != DropDirection.NoDrop)
				{
					dragDropCommand.Do(cond, dir);					
				}
			}
			finally
			{
				// Runs whether the command executed, was skipped or threw, so each drag ends with
				// its command disposed and Enabled false.
				FinalizeDragDrop();
			}
		}

		private bool IsDragActive(Aga.Controls.Tree.TreeNodeAdv _node)
		{
			return _node != null && Enabled;
		}
		public DropDirection CalcDropDirection(Aga.Controls.Tree.NodePosition _pos, DropDirection _dirCan)
		{
			// Intersects the drop position with the allowed flags; for example, Inside with
			// Into|ToEnd allowed yields Into, while Before with only Into allowed yields NoDrop.
			if (_pos == Aga.Controls.Tree.NodePosition.Inside && (_dirCan & DropDirection.Into) != 0)
			{
				return _dirCan & DropDirection.Into;
			}
			else if (_pos == Aga.Controls.Tree.NodePosition.Before && (_dirCan & DropDirection.ToBegin) != 0)
			{
				return _dirCan & DropDirection.ToBegin;
			}
			else if (_pos == Aga.Controls.Tree.NodePosition.After && (_dirCan & DropDirection.ToEnd) != 0)
			{
				return _dirCan & DropDirection.ToEnd;
			}
			return DropDirection.NoDrop;
		}
		public DropDirection GetDirection(Aga.Controls.Tree.TreeNodeAdv _node)
		{
			if (!IsDragActive(_node))
			{
				return DropDirection.NoDrop;
			}
			return dragDropCommand.GetDropDirection(holder.GetContextForNode((PortfolioNode)_node.Tag));
		}

		private void FinalizeDragDrop()
		{
			if(Enabled)
				dragDropCommand.Dispose();
			dragDropCommand = null;
		}
		public void OnEnvironmentSelectionChange(ICurrentContext newSelection)
		{
			// An empty non-null selection clears the tree selection. If the environment has no
			// current items the change is ignored, which keeps the index [0] lookups of the actors
			// here in range, since both read env.CurrentStrategies.
			if (newSelection != null && newSelection.Count == 0)
			{
				tree.SelectedNode = null;
				return;
			}
			else if (GetEnvironmentContext().Count == 0)
				return;
			OnEnvironmentSelectionChangeImpl(newSelection);
		}
		public virtual bool CanSelect(Aga.Controls.Tree.Node _node)
		{
			return false;
		}
		public abstract ICurrentContext GetContextForNode( Aga.Controls.Tree.Node _node);
		public abstract ICurrentContext GetSelectionAsCurrentContext();
		public abstract void Select();
		public abstract bool CanBeChildOf(Aga.Controls.Tree.Node _node);
		public abstract void OnEnvironmentSelectionChangeImpl(object newSelection);
		public abstract ICurrentContext GetEnvironmentContext();

		public void ExecuteDefaultCmd(TreeViewDragDrop tree, Aga.Controls.Tree.TreeNodeAdv node)
		{
			popupMenu.ExecuteDefaultCmd(tree, node);
		}
	}
	public class EmptyActor : TreeViewActorBase
	{
		public EmptyActor( ActorContext _ctx, TreePopupMenuBase _popupMenu, UICommandID _copyCommandId,  UICommandID _pasteCommandId, UICommandID _dragCommandId)
			: base(_ctx, _popupMenu, _copyCommandId, _pasteCommandId, _dragCommandId)
		{
		}
		public override ICurrentContext GetContextForNode(Aga.Controls.Tree.Node _node)
		{
			// The node's Index is taken as the strategy index, matching the lookup of
			// tree.Root.Children by strategy index below.
			return new CurrentStrategyContext(_node.Index);
		}
		public override void Select()
		{
			// Sends only the first selected node, unlike StrategyActor, which sends all of them.
			env.DataMediator.SelectStrategyWithSymbols(new int[] { tree.SelectedNodes[0].Index });
		}

		public override bool CanBeChildOf(Aga.Controls.Tree.Node _node)
		{
			return false;
		}
		public override void OnEnvironmentSelectionChangeImpl(object newSelection)
		{
			tree.SelectedNode = tree.Root.Children[env.CurrentStrategies[0]];
		}
		public override PMAdapterInterface.environment.ICurrentContext GetEnvironmentContext()
		{
			return env.CurrentStrategies;
		}

		public override PMAdapterInterface.environment.ICurrentContext GetSelectionAsCurrentContext()
		{
			return new CurrentStrategyContext(this.tree.SelectedNode.Index);
		}
	}
	public class StrategyActor : TreeViewActorBase
	{
		public StrategyActor(ActorContext _ctx, TreePopupMenuBase _popupMenu, TreePopupMenuBase _multiPopupMenu, UICommandID _copyCommandId, UICommandID _pasteCommandId, UICommandID _dragCommandId)
			: base(_ctx, _popupMenu, _copyCommandId, _pasteCommandId, _dragCommandId)
		{
			multiPopupMenu = _multiPopupMenu;
		}
		public override void ShowMenu(System.Windows.Forms.Control control, System.Drawing.Point pos, Aga.Controls.Tree.TreeNodeAdv _node)
		{
			// Exactly one current strategy gets the single-item menu; zero or several get the
			// multi-selection menu.
			if (env.CurrentStrategies.Count == 1)
				base.ShowMenu(control, pos, _node);
			else
                multiPopupMenu.Show(control, pos, _node);
		}
		public override ICurrentContext GetContextForNode(Aga.Controls.Tree.Node _node)
		{
			return new CurrentStrategyContext(_node.Index);
		}
		public override void Select()
		{
            // Sends the indices of every selected node, in selection order.
            env.DataMediator.SelectStrategyWithSymbols(tree.SelectedNodes.Select(n => n.Index).ToArray());
		}

		public override bool CanBeChildOf(Aga.Controls.Tree.Node _node)
		{
			return false;
		}
		public override void OnEnvironmentSelectionChangeImpl(object newSelection)
		{
			tree.SelectedNode = tree.Root.Children[env.CurrentStrategies[0]];
		}
		public override PMAdapterInterface.environment.ICurrentContext GetEnvironmentContext()
		{
			return env.CurrentStrategies;
		}

		public override PMAdapterInterface.environment.ICurrentContext GetSelectionAsCurrentContext()
		{
			return new CurrentStrategyContext(this.tree.SelectedNode.Index);
		}

		private TreePopupMenuBase multiPopupMenu;

		public override bool CanSelect(Aga.Controls.Tree.Node _node)
		{
			// Selectable whenever the environment has any current strategy; otherwise it falls
			// back to the base, which returns false.
			if (env.CurrentStrategies.Count > 0)
				return true;
			return base.CanSelect(_node);
		}
	}
}
