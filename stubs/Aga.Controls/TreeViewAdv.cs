// Stand-in for Aga.Controls.Tree.TreeViewAdv: shows the model's nodes through a WinForms TreeView,
// with multi-selection kept by the control, node dragging and label editing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Aga.Controls.Tree.NodeControls;

namespace Aga.Controls.Tree
{
    public enum TreeSelectionMode { Single, Multi, MultiSameParent }
    public enum NodePosition { Inside, Before, After }

    public struct DropPosition
    {
        public TreeNodeAdv Node { get; set; }
        public NodePosition Position { get; set; }
    }

    public class TreeNodeAdvMouseEventArgs : MouseEventArgs
    {
        public TreeNodeAdvMouseEventArgs(MouseEventArgs args) : base(args.Button, args.Clicks, args.X, args.Y, args.Delta) { }
        public TreeNodeAdv Node { get; internal set; }
    }

    public partial class TreeNodeAdv
    {
        internal readonly List<TreeNodeAdv> children = new List<TreeNodeAdv>();
        internal TreeNode view;
        private readonly TreeViewAdv _tree;

        internal TreeNodeAdv(TreeViewAdv tree, object tag) { _tree = tree; Tag = tag; Children = children.AsReadOnly(); }

        public object Tag { get; private set; }
        public TreeNodeAdv Parent { get; internal set; }
        public ReadOnlyCollection<TreeNodeAdv> Children { get; private set; }
        public bool IsSelected { get { return _tree.selection.Contains(this); } }

        public void Expand() { IsExpanded = true; }

        public bool IsExpanded
        {
            get { return view == null || view.IsExpanded; }
            set { if (view != null) { if (value) view.Expand(); else view.Collapse(); } }
        }
    }

    public partial class TreeViewAdv : Control
    {
        private readonly TreeView _view = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private ITreeModel _model;
        private int _updating;
        internal readonly List<TreeNodeAdv> selection = new List<TreeNodeAdv>();

        public TreeViewAdv()
        {
            Root = new TreeNodeAdv(this, null);
            NodeControls = new NodeControlCollection(this);
            _view.LabelEdit = true;
            Controls.Add(_view);
            _view.AfterSelect += (s, e) => SelectFromView(e.Node, ModifierKeys);
            _view.NodeMouseDoubleClick += (s, e) => NodeMouseDoubleClick?.Invoke(this, new TreeNodeAdvMouseEventArgs(e) { Node = (TreeNodeAdv)e.Node.Tag });
            _view.MouseDown += (s, e) => SelectForContextMenu(e);
            _view.MouseUp += (s, e) => OnMouseUp(e);
            _view.MouseClick += (s, e) => OnMouseClick(e);
            _view.KeyDown += (s, e) => OnKeyDown(e);
            _view.ItemDrag += (s, e) => { SelectFromView((TreeNode)e.Item, Keys.None, true); ItemDrag?.Invoke(this, e); };
            _view.DragOver += (s, e) => { UpdateDropPosition(e); OnDragOver(e); };
            _view.DragDrop += (s, e) => { UpdateDropPosition(e); OnDragDrop(e); };
            _view.BeforeLabelEdit += (s, e) => e.CancelEdit = !(TextBox != null && TextBox.IsEditEnabled((TreeNodeAdv)e.Node.Tag));
            _view.AfterLabelEdit += (s, e) =>
            {
                e.CancelEdit = true;
                if (e.Label != null && TextBox != null) TextBox.ApplyLabel((TreeNodeAdv)e.Node.Tag, e.Label);
            };
        }

        /// <summary>The tree has the focus while its inner view or the view's label editor has it.</summary>
        public override bool Focused { get { return ContainsFocus; } }

        private NodeTextBox TextBox { get { return NodeControls.OfType<NodeTextBox>().FirstOrDefault(); } }

        public event EventHandler<TreeNodeAdvMouseEventArgs> NodeMouseDoubleClick;
        public event ItemDragEventHandler ItemDrag;

        public Collection<NodeControl> NodeControls { get; private set; }
        public TreeNodeAdv Root { get; private set; }
        public TreeSelectionMode SelectionMode { get; set; }
        public object DefaultToolTipProvider { get; set; }
        /// <summary>
        /// These four are only kept: the inner TreeView draws no tool tips, drop mark, line colour
        /// or row heights from them, as TreeViewAdv does.
        /// </summary>
        public Color DragDropMarkColor { get; set; }
        public Color LineColor { get; set; }
        public bool AutoRowHeight { get; set; }
        public DropPosition DropPosition { get; private set; }

        public override bool AllowDrop { get { return _view.AllowDrop; } set { _view.AllowDrop = value; } }
        public override Color BackColor { get { return _view.BackColor; } set { _view.BackColor = value; } }

        public ITreeModel Model
        {
            get { return _model; }
            set
            {
                if (_model != null) _model.StructureChanged -= OnStructureChanged;
                _model = value;
                if (_model != null) _model.StructureChanged += OnStructureChanged;
                Rebuild();
            }
        }

        public TreeNodeAdv SelectedNode
        {
            get { return selection.Count > 0 ? selection[0] : null; }
            set
            {
                selection.Clear();
                if (value != null) selection.Add(value);
                _view.SelectedNode = value == null ? null : value.view;
                SelectionStart = value;
                OnSelectionChanged();
            }
        }

        public ReadOnlyCollection<TreeNodeAdv> SelectedNodes { get { return selection.AsReadOnly(); } }

        internal void BeginEditSelected() { if (_view.SelectedNode != null) _view.SelectedNode.BeginEdit(); }

        private sealed class NodeControlCollection : Collection<NodeControl>
        {
            private readonly TreeViewAdv _owner;
            public NodeControlCollection(TreeViewAdv owner) { _owner = owner; }
            protected override void InsertItem(int index, NodeControl item) { item.Parent = _owner; base.InsertItem(index, item); }
        }

        public void BeginUpdate() { _updating++; _view.BeginUpdate(); }
        public void EndUpdate() { _view.EndUpdate(); if (--_updating == 0) Rebuild(); }

        public void ScrollTo(TreeNodeAdv node) { if (node.view != null) node.view.EnsureVisible(); }

        public TreeNodeAdv FindNodeByTag(object tag) { return Find(Root, tag); }

        public void DoDragDropSelectedNodes(DragDropEffects allowedEffects)
        {
            if (selection.Count > 0) _view.DoDragDrop(selection.ToArray(), allowedEffects);
        }

        public virtual bool IsSelectionAllowedForNode(TreeNodeAdv node) { return true; }

        protected TreeNodeAdvMouseEventArgs CreateMouseArgs(MouseEventArgs e)
        {
            TreeNode hit = _view.GetNodeAt(e.X, e.Y);
            return new TreeNodeAdvMouseEventArgs(e) { Node = hit == null ? null : (TreeNodeAdv)hit.Tag };
        }

        private static TreeNodeAdv Find(TreeNodeAdv root, object tag)
        {
            foreach (TreeNodeAdv child in root.Children)
            {
                if (child.Tag == tag) return child;
                TreeNodeAdv found = Find(child, tag);
                if (found != null) return found;
            }
            return null;
        }

        private void SelectFromView(TreeNode node, Keys modifiers, bool keep = false)
        {
            TreeNodeAdv adv = node == null ? null : (TreeNodeAdv)node.Tag;
            if (adv == null) return;
            // Only Control widens the selection here; TreeViewAdv also selects a range with Shift
            // in its multi modes.
            bool multi = SelectionMode != TreeSelectionMode.Single && (modifiers & Keys.Control) != 0;
            if (keep && selection.Contains(adv)) return;
            if (!multi) selection.Clear();
            // MultiSameParent holds only as far as IsSelectionAllowedForNode checks it, unlike
            // TreeViewAdv, which keeps such a selection under one parent.
            if (!selection.Contains(adv) && (selection.Count == 0 || IsSelectionAllowedForNode(adv))) selection.Add(adv);
            if (!multi) SelectionStart = adv;
            OnSelectionChanged();
        }

        /// <summary>A right click on a node outside the selection selects that node, so its context menu acts on it.</summary>
        private void SelectForContextMenu(MouseEventArgs e)
        {
            TreeNode hit = e.Button == MouseButtons.Right ? _view.GetNodeAt(e.X, e.Y) : null;
            if (hit == null || selection.Contains((TreeNodeAdv)hit.Tag)) return;
            if (_view.SelectedNode == hit) SelectFromView(hit, ModifierKeys);
            else _view.SelectedNode = hit;
        }

        private void UpdateDropPosition(DragEventArgs e)
        {
            TreeNode hit = _view.GetNodeAt(_view.PointToClient(new Point(e.X, e.Y)));
            // Every drop lands Inside the node under the mouse in this stub. TreeViewAdv also
            // gives Before or After, depending on where in the row the mouse is.
            DropPosition = new DropPosition { Node = hit == null ? null : (TreeNodeAdv)hit.Tag, Position = NodePosition.Inside };
        }

        private void OnStructureChanged(object sender, EventArgs e) { if (_updating == 0) Rebuild(); }

        private Node ModelRoot()
        {
            ITreeModel m = _model;
            while (m is SortedTreeModel) m = ((SortedTreeModel)m).InnerModel;
            return m is TreeModel ? ((TreeModel)m).Root : null;
        }

        private void Rebuild()
        {
            var expanded = new HashSet<object>();
            Collect(Root, expanded);
            var selectedTags = selection.Select(n => n.Tag).ToList();
            Root.children.Clear();
            selection.Clear();
            _view.Nodes.Clear();
            Node root = ModelRoot();
            if (root != null) Fill(Root, root, _view.Nodes, expanded);
            foreach (object tag in selectedTags)
            {
                TreeNodeAdv n = FindNodeByTag(tag);
                if (n != null) selection.Add(n);
            }
            if (selection.Count > 0) _view.SelectedNode = selection[0].view;
        }

        private static void Collect(TreeNodeAdv node, HashSet<object> expanded)
        {
            foreach (TreeNodeAdv c in node.Children)
            {
                if (c.view != null && c.view.IsExpanded) expanded.Add(c.Tag);
                Collect(c, expanded);
            }
        }

        private void Fill(TreeNodeAdv parent, Node data, TreeNodeCollection views, HashSet<object> expanded)
        {
            IEnumerable<Node> nodes = data.Nodes;
            SortedTreeModel sorted = _model as SortedTreeModel;
            if (sorted != null && sorted.Comparer != null)
            {
                var list = nodes.ToList();
                list.Sort((a, b) => sorted.Comparer.Compare(a, b));
                nodes = list;
            }
            foreach (Node n in nodes)
            {
                var adv = new TreeNodeAdv(this, n) { Parent = parent };
                adv.view = new TreeNode(n.Text) { Tag = adv };
                parent.children.Add(adv);
                views.Add(adv.view);
                Fill(adv, n, adv.view.Nodes, expanded);
                if (expanded.Contains(n)) adv.view.Expand();
            }
        }
    }
}
