// Stand-in for Aga.Controls.Tree (see TreeViewAdv.cs): the members the portfolio desktop (035) calls
// beside those the other callers use.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;

namespace Aga.Controls.Tree
{
    public partial class Node
    {
        public virtual bool IsChecked { get; set; }
        /// <summary>The position among the parent's nodes; -1 for a root.</summary>
        public int Index { get { return Parent == null ? -1 : Parent.Nodes.IndexOf(this); } }
    }

    public partial class TreeNodeAdv
    {
        public TreeViewAdv Tree { get { return _tree; } }
        public int Index { get { return Parent == null ? -1 : Parent.children.IndexOf(this); } }
        public int Level { get { return Parent == null ? 0 : Parent.Level + 1; } }
        /// <summary>The nodes selected in this node's tree.</summary>
        public ReadOnlyCollection<TreeNodeAdv> SelectedNodes { get { return _tree.SelectedNodes; } }
        public void Collapse() { IsExpanded = false; }
        public override string ToString() { Node n = Tag as Node; return n == null ? string.Empty : n.Text; }
        public void ExpandAll() { foreach (TreeNodeAdv n in _tree.GetFlatMap(this)) n.IsExpanded = true; }

        /// <summary>This node and its ancestors below the root, nearest first.</summary>
        public static IEnumerable<TreeNodeAdv> GetFlatMapInverse(TreeNodeAdv _node)
        {
            for (TreeNodeAdv n = _node; n != null && n.Parent != null; n = n.Parent)
                yield return n;
        }
    }

    public partial class TreeViewAdv
    {
        /// <summary>The node a range selection starts from.</summary>
        public TreeNodeAdv SelectionStart { get; private set; }
        public event EventHandler SelectionChanged;
        protected virtual void OnSelectionChanged() { SelectionChanged?.Invoke(this, EventArgs.Empty); }
        public virtual bool CanSelectFullRangeToNode(TreeNodeAdv node) { return true; }

        /// <summary>The nodes and all their descendants, depth first.</summary>
        public IEnumerable<TreeNodeAdv> GetFlatMap(params TreeNodeAdv[] _nodes)
        {
            foreach (TreeNodeAdv n in _nodes)
            {
                yield return n;
                foreach (TreeNodeAdv c in GetFlatMap(n.Children.ToArray()))
                    yield return c;
            }
        }
    }
}

namespace Aga.Controls.Tree.NodeControls
{
    public partial class NodeTextBox
    {
        /// <summary>The text the editor starts with.</summary>
        protected virtual string GetLabelForEdit(TreeNodeAdv node) { return node.ToString(); }
    }
}
