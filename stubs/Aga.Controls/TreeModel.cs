// Stand-in for Aga.Controls.Tree's model classes (Node, TreeModel, SortedTreeModel): a plain node
// tree that tells its view when it changes.
using System;
using System.Collections;
using System.Collections.ObjectModel;

namespace Aga.Controls.Tree
{
    public interface ITreeModel
    {
        event EventHandler StructureChanged;
    }

    public class Node
    {
        private string _text;
        private Node _parent;
        internal TreeModel Model;

        public Node() : this(string.Empty) { }
        public Node(string text) { _text = text; Nodes = new NodeCollection(this); }

        public NodeCollection Nodes { get; private set; }
        public object Tag { get; set; }
        public string Text { get { return _text; } set { _text = value; NotifyModel(); } }

        public Node Parent
        {
            get { return _parent; }
            set
            {
                if (value == _parent) return;
                if (_parent != null) _parent.Nodes.Remove(this);
                if (value != null) value.Nodes.Add(this);
            }
        }

        public Node NextNode
        {
            get
            {
                if (_parent == null) return null;
                int i = _parent.Nodes.IndexOf(this);
                return i + 1 < _parent.Nodes.Count ? _parent.Nodes[i + 1] : null;
            }
        }

        internal void SetParent(Node p) { _parent = p; }

        internal void NotifyModel()
        {
            Node n = this;
            while (n._parent != null) n = n._parent;
            if (n.Model != null) n.Model.OnStructureChanged();
        }

        public sealed class NodeCollection : Collection<Node>
        {
            private readonly Node _owner;
            internal NodeCollection(Node owner) { _owner = owner; }

            protected override void InsertItem(int index, Node item)
            {
                if (item._parent != null && item._parent != _owner) item._parent.Nodes.Remove(item);
                else if (item._parent == _owner) { int old = IndexOf(item); if (old >= 0) { base.RemoveItem(old); if (old < index) index--; } }
                item._parent = _owner;
                base.InsertItem(Math.Min(index, Count), item);
                _owner.NotifyModel();
            }

            protected override void RemoveItem(int index)
            {
                this[index]._parent = null;
                base.RemoveItem(index);
                _owner.NotifyModel();
            }

            protected override void ClearItems()
            {
                foreach (Node n in this) n._parent = null;
                base.ClearItems();
                _owner.NotifyModel();
            }
        }
    }

    public class TreeModel : ITreeModel
    {
        public TreeModel() { Root = new Node(); Root.Model = this; }
        public Node Root { get; private set; }
        public event EventHandler StructureChanged;
        internal void OnStructureChanged() { StructureChanged?.Invoke(this, EventArgs.Empty); }
    }

    public class SortedTreeModel : ITreeModel
    {
        public SortedTreeModel(ITreeModel innerModel)
        {
            InnerModel = innerModel;
            innerModel.StructureChanged += (s, e) => StructureChanged?.Invoke(this, e);
        }
        public ITreeModel InnerModel { get; private set; }
        public IComparer Comparer { get; set; }
        public event EventHandler StructureChanged;
    }
}
