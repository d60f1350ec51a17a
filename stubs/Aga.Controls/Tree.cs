// Stand-in for Aga.Controls' TreeViewAdv (not served here): a model of nodes (TreeModel/Node), the
// view's node mirror (TreeNodeAdv), multi-selection, and a plain drawing of the visible rows. Only the
// members that 035 calls are written.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Aga.Controls.Tree
{
    public enum NodePosition { Inside, Before, After }

    public interface ITreeModel
    {
        event EventHandler StructureChanged;
    }

    /// <summary>A model node: text, check state, children.</summary>
    public class Node
    {
        private readonly NodeCollection m_nodes;

        public Node() : this("") { }
        public Node(string _text)
        {
            Text = _text;
            m_nodes = new NodeCollection(this);
        }

        public string Text { get; set; }
        public object Tag { get; set; }
        public virtual bool IsChecked { get; set; }
        public Node Parent { get; internal set; }
        internal TreeModel Model { get; set; }
        public Collection<Node> Nodes { get { return m_nodes; } }
        public int Index { get { return Parent == null ? -1 : Parent.Nodes.IndexOf(this); } }

        internal TreeModel FindModel()
        {
            Node n = this;
            while (n.Parent != null) n = n.Parent;
            return n.Model;
        }

        public override string ToString() { return Text; }

        private sealed class NodeCollection : Collection<Node>
        {
            private readonly Node m_owner;
            public NodeCollection(Node _owner) { m_owner = _owner; }
            private void Changed() { TreeModel m = m_owner.FindModel(); if (m != null) m.OnStructureChanged(); }
            protected override void InsertItem(int index, Node item) { item.Parent = m_owner; base.InsertItem(index, item); Changed(); }
            protected override void SetItem(int index, Node item) { this[index].Parent = null; item.Parent = m_owner; base.SetItem(index, item); Changed(); }
            protected override void RemoveItem(int index) { this[index].Parent = null; base.RemoveItem(index); Changed(); }
            protected override void ClearItems() { foreach (Node n in this) n.Parent = null; base.ClearItems(); Changed(); }
        }
    }

    public class TreeModel : ITreeModel
    {
        private readonly Node m_root = new Node();

        public TreeModel() { m_root.Model = this; }

        public Node Root { get { return m_root; } }
        public Collection<Node> Nodes { get { return m_root.Nodes; } }

        public event EventHandler StructureChanged;
        internal void OnStructureChanged() { if (StructureChanged != null) StructureChanged(this, EventArgs.Empty); }
    }

    /// <summary>The view's node for a model node.</summary>
    public class TreeNodeAdv
    {
        private readonly List<TreeNodeAdv> m_children = new List<TreeNodeAdv>();

        internal TreeNodeAdv(TreeViewAdv _tree, TreeNodeAdv _parent, Node _node)
        {
            Tree = _tree;
            Parent = _parent;
            Node = _node;
        }

        public TreeViewAdv Tree { get; private set; }
        public TreeNodeAdv Parent { get; private set; }
        internal Node Node { get; private set; }
        /// <summary>The model node the row shows.</summary>
        public object Tag { get { return Node; } }
        public ReadOnlyCollection<TreeNodeAdv> Children { get { return m_children.AsReadOnly(); } }
        internal List<TreeNodeAdv> ChildList { get { return m_children; } }
        public int Index { get { return Parent == null ? -1 : Parent.m_children.IndexOf(this); } }
        public int Level { get { return Parent == null ? 0 : Parent.Level + 1; } }
        public bool IsExpanded { get; set; } = true;
        public void ExpandAll() { foreach (TreeNodeAdv n in Tree.GetFlatMap(this)) n.IsExpanded = true; Tree.Invalidate(); }
        public void Collapse() { IsExpanded = false; Tree.Invalidate(); }
        public bool IsSelected { get { return Tree.SelectedNodes.Contains(this); } }
        /// <summary>The nodes selected in this node's tree.</summary>
        public ReadOnlyCollection<TreeNodeAdv> SelectedNodes { get { return Tree.SelectedNodes; } }

        /// <summary>This node and its ancestors, nearest first.</summary>
        public static IEnumerable<TreeNodeAdv> GetFlatMapInverse(TreeNodeAdv _node)
        {
            for (TreeNodeAdv n = _node; n != null && n.Parent != null; n = n.Parent)
                yield return n;
        }

        public override string ToString() { return Node == null ? "" : Node.Text; }
    }

    public class TreeNodeAdvMouseEventArgs : MouseEventArgs
    {
        public TreeNodeAdvMouseEventArgs(MouseEventArgs _args, TreeNodeAdv _node)
            : base(_args.Button, _args.Clicks, _args.X, _args.Y, _args.Delta)
        {
            Node = _node;
        }

        public TreeNodeAdv Node { get; private set; }
        public bool Handled { get; set; }
    }

    public class TreeViewAdv : Control
    {
        private ITreeModel m_model;
        private TreeNodeAdv m_root;
        private readonly List<TreeNodeAdv> m_selection = new List<TreeNodeAdv>();
        private readonly List<NodeControls.NodeControl> m_controls = new List<NodeControls.NodeControl>();

        public TreeViewAdv()
        {
            m_root = new TreeNodeAdv(this, null, new Node());
            DoubleBuffered = true;
            BackColor = SystemColors.Window;
            RowHeight = 18;
        }

        public int RowHeight { get; set; }
        public TreeNodeAdv Root { get { return m_root; } }
        public IList<NodeControls.NodeControl> NodeControls { get { return m_controls; } }
        public TreeNodeAdv SelectionStart { get; private set; }

        public ITreeModel Model
        {
            get { return m_model; }
            set
            {
                TreeModel old = m_model as TreeModel;
                if (old != null) old.StructureChanged -= OnStructureChanged;
                m_model = value;
                TreeModel m = m_model as TreeModel;
                if (m != null) m.StructureChanged += OnStructureChanged;
                FullUpdate();
            }
        }

        public event EventHandler SelectionChanged;
        public event EventHandler<TreeNodeAdvMouseEventArgs> NodeMouseDoubleClick;

        private void OnStructureChanged(object sender, EventArgs e) { FullUpdate(); }

        /// <summary>Rebuilds the view's nodes from the model, keeping the selection of nodes still there.</summary>
        public void FullUpdate()
        {
            List<Node> selected = m_selection.Select(n => n.Node).ToList();
            TreeModel m = m_model as TreeModel;
            m_root = new TreeNodeAdv(this, null, m == null ? new Node() : m.Root);
            Build(m_root);
            m_selection.Clear();
            foreach (TreeNodeAdv n in AllNodes)
                if (selected.Contains(n.Node)) m_selection.Add(n);
            Invalidate();
        }

        private void Build(TreeNodeAdv _parent)
        {
            foreach (Node n in _parent.Node.Nodes)
            {
                TreeNodeAdv c = new TreeNodeAdv(this, _parent, n);
                _parent.ChildList.Add(c);
                Build(c);
            }
        }

        /// <summary>Every node below the root, depth first.</summary>
        public IEnumerable<TreeNodeAdv> AllNodes { get { return GetFlatMap(m_root.Children.ToArray()); } }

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

        public ReadOnlyCollection<TreeNodeAdv> SelectedNodes { get { return m_selection.AsReadOnly(); } }

        public TreeNodeAdv SelectedNode
        {
            get { return m_selection.Count > 0 ? m_selection[0] : null; }
            set
            {
                m_selection.Clear();
                if (value != null && IsSelectionAllowedForNode(value))
                    m_selection.Add(value);
                SelectionStart = value;
                OnSelectionChanged();
            }
        }

        /// <summary>Adds a node to the selection (Ctrl+click).</summary>
        public void AddToSelection(TreeNodeAdv _node)
        {
            if (_node == null || m_selection.Contains(_node) || !IsSelectionAllowedForNode(_node))
                return;
            m_selection.Add(_node);
            OnSelectionChanged();
        }

        protected virtual void OnSelectionChanged()
        {
            Invalidate();
            if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
        }

        public virtual bool IsSelectionAllowedForNode(TreeNodeAdv _node) { return true; }
        public virtual bool CanSelectFullRangeToNode(TreeNodeAdv _node) { return true; }

        public void ExpandAll() { foreach (TreeNodeAdv n in AllNodes) n.IsExpanded = true; Invalidate(); }
        public void CollapseAll() { foreach (TreeNodeAdv n in AllNodes) n.IsExpanded = false; Invalidate(); }
        public void BeginUpdate() { }
        public void EndUpdate() { Invalidate(); }

        private List<TreeNodeAdv> VisibleRows()
        {
            List<TreeNodeAdv> rows = new List<TreeNodeAdv>();
            AddVisible(m_root, rows);
            return rows;
        }

        private static void AddVisible(TreeNodeAdv _parent, List<TreeNodeAdv> _rows)
        {
            foreach (TreeNodeAdv c in _parent.Children)
            {
                _rows.Add(c);
                if (c.IsExpanded)
                    AddVisible(c, _rows);
            }
        }

        public TreeNodeAdv GetNodeAt(Point _pt)
        {
            List<TreeNodeAdv> rows = VisibleRows();
            int i = _pt.Y / RowHeight;
            return i >= 0 && i < rows.Count ? rows[i] : null;
        }

        protected TreeNodeAdvMouseEventArgs CreateMouseArgs(MouseEventArgs e)
        {
            return new TreeNodeAdvMouseEventArgs(e, GetNodeAt(e.Location));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            TreeNodeAdv n = GetNodeAt(e.Location);
            if (n == null) return;
            if ((ModifierKeys & Keys.Control) != 0) AddToSelection(n);
            else if (!m_selection.Contains(n) || e.Button == MouseButtons.Left) SelectedNode = n;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            TreeNodeAdvMouseEventArgs a = CreateMouseArgs(e);
            if (a.Node != null && NodeMouseDoubleClick != null) NodeMouseDoubleClick(this, a);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            List<TreeNodeAdv> rows = VisibleRows();
            for (int i = 0; i < rows.Count; i++)
            {
                TreeNodeAdv n = rows[i];
                Rectangle r = new Rectangle(0, i * RowHeight, Width, RowHeight);
                bool sel = m_selection.Contains(n);
                if (sel) e.Graphics.FillRectangle(SystemBrushes.Highlight, r);
                string text = (n.Node.IsChecked ? "[x] " : "") + n.Node.Text;
                TextRenderer.DrawText(e.Graphics, text, Font, new Point(4 + 16 * (n.Level - 1), r.Y + 2), sel ? SystemColors.HighlightText : ForeColor);
            }
        }
    }
}

namespace Aga.Controls.Tree.NodeControls
{
    public abstract class NodeControl
    {
        public TreeViewAdv Parent { get; set; }
    }

    /// <summary>Edits a node's label; the edited text is in _label when DoApplyChanges runs.</summary>
    public class NodeTextBox : NodeControl
    {
        protected string _label;

        protected virtual string GetLabelForEdit(TreeNodeAdv node) { return node.ToString(); }
        protected virtual void DoApplyChanges(TreeNodeAdv node, Control editor) { }

        /// <summary>Applies a label as typed in the editor.</summary>
        public void ApplyLabel(TreeNodeAdv node, string label)
        {
            _label = label;
            DoApplyChanges(node, null);
        }

        public string LabelForEdit(TreeNodeAdv node) { return GetLabelForEdit(node); }

        /// <summary>Starts editing the selected node's label in a text box over the tree.</summary>
        public void BeginEdit()
        {
            TreeNodeAdv node = Parent == null ? null : Parent.SelectedNode;
            if (node == null)
                return;
            TextBox box = new TextBox { Text = GetLabelForEdit(node), Width = Parent.Width };
            Parent.Controls.Add(box);
            box.Focus();
            box.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) { _label = box.Text; DoApplyChanges(node, box); Parent.Controls.Remove(box); Parent.Invalidate(); }
                else if (e.KeyCode == Keys.Escape) Parent.Controls.Remove(box);
            };
            box.LostFocus += (s, e) => Parent.Controls.Remove(box);
        }
    }
}
