// Stand-in for Aga.Controls.Tree.NodeControls: the icon and text columns of a TreeViewAdv row.
using System;
using System.Windows.Forms;

namespace Aga.Controls.Tree
{
    public class TreeColumn { }
}

namespace Aga.Controls.Tree.NodeControls
{
    public class NodeControlValueEventArgs : EventArgs
    {
        public NodeControlValueEventArgs(TreeNodeAdv node) { Node = node; }
        public TreeNodeAdv Node { get; private set; }
        public object Value { get; set; }
    }

    public abstract class NodeControl
    {
        public string DataPropertyName { get; set; }
        public int LeftMargin { get; set; }
        public TreeColumn ParentColumn { get; set; }
        internal TreeViewAdv Parent { get; set; }
    }

    public class NodeIcon : NodeControl { }

    public class NodeTextBox : NodeControl
    {
        /// <summary>The label the user typed, set before DoApplyChanges runs.</summary>
        protected string _label;

        public bool IncrementalSearchEnabled { get; set; }
        public event EventHandler<NodeControlValueEventArgs> IsEditEnabledValueNeeded;

        /// <summary>Starts editing the label of the selected node.</summary>
        public void BeginEdit() { if (Parent != null) Parent.BeginEditSelected(); }

        internal bool IsEditEnabled(TreeNodeAdv node)
        {
            var args = new NodeControlValueEventArgs(node) { Value = true };
            IsEditEnabledValueNeeded?.Invoke(this, args);
            return (bool)args.Value;
        }

        internal void ApplyLabel(TreeNodeAdv node, string label)
        {
            _label = label;
            DoApplyChanges(node, null);
        }

        protected virtual void DoApplyChanges(TreeNodeAdv node, Control editor)
        {
            Node data = node.Tag as Node;
            if (data != null) data.Text = _label;
        }
    }
}
