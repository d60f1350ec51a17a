/*
 * Nodes of a parent/child tree whose changes are reported through the base class's
 * OnPropertyChanged, so a bound view can follow them. Each node keeps a link up to its parent and
 * an observable list of its children, and the add, remove and clear methods keep both sides in
 * step. Walks up (FirstParent, FlatFirstParent) follow Parent, while walks down (FlatThis,
 * GetFlatList) follow Children. TreeBaseView adds an expanded flag for tree views, and the
 * extension methods flatten from a single node or from a set of nodes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace BrineLia
{
    /// <summary>A node of a tree: its parent and its children.</summary>
    public interface ITreeBase
    {
        ITreeBase Parent { get; set; }
        ObservableCollection<ITreeBase> Children { get; }
        /// <summary>The root of the tree that holds this node (the node itself when it has no parent).</summary>
        ITreeBase FirstParent { get; }
        /// <summary>The ancestors, nearest first.</summary>
        IEnumerable<ITreeBase> FlatFirstParent { get; }
        /// <summary>All descendants, depth first (the node itself not included).</summary>
        IEnumerable<ITreeBase> FlatThis { get; }
        bool HasChildren { get; }
        bool HasChild(Func<ITreeBase, bool> predicate);
        void AddChild(ITreeBase child, bool isSetParent = true);
        void AddChildren(IEnumerable<ITreeBase> children, bool isSetParent = true);
        bool RemoveChild(ITreeBase child, bool isRecursive = false, bool isDispose = false);
        void ClearChildren();
    }

    [Serializable]
    public class TreeBase : Notify, ITreeBase, IDisposable
    {
        /// <summary>
        /// The back link is left out of serialization while the children are kept, so a
        /// deserialized node has a null Parent until something sets it again.
        /// </summary>
        [NonSerialized]
        private ITreeBase _parent;
        private readonly ObservableCollection<ITreeBase> _children = new ObservableCollection<ITreeBase>();

        public ITreeBase Parent
        {
            get { return _parent; }
            set
            {
                _parent = value;
                OnPropertyChanged(nameof(Parent));
            }
        }

        public ObservableCollection<ITreeBase> Children => _children;

        public ITreeBase FirstParent
        {
            get
            {
                ITreeBase node = this;
                while (node.Parent != null)
                    node = node.Parent;
                return node;
            }
        }

        public IEnumerable<ITreeBase> FlatFirstParent
        {
            get
            {
                for (var node = Parent; node != null; node = node.Parent)
                    yield return node;
            }
        }

        public IEnumerable<ITreeBase> FlatThis => GetFlatList(Children).ToList();

        public bool HasChildren => Children.Count > 0;

        public bool HasChild(Func<ITreeBase, bool> predicate)
        {
            return FlatThis.Any(predicate);
        }

        /// <summary>
        /// The parent is set before the child is added, so a handler of the collection change
        /// already sees the link. The child is not taken out of an earlier parent's Children,
        /// adding the same child twice lists it twice, and a null child is ignored.
        /// </summary>
        public virtual void AddChild(ITreeBase child, bool isSetParent = true)
        {
            if (child == null) return;
            if (isSetParent) child.Parent = this;
            Children.Add(child);
            OnPropertyChanged(nameof(HasChildren));
        }

        public virtual void AddChildren(IEnumerable<ITreeBase> children, bool isSetParent = true)
        {
            // The sequence is copied first, so passing a list that changes as children are added,
            // such as another node's Children, does not break the loop.
            foreach (var child in children.ToList())
                AddChild(child, isSetParent);
        }

        /// <summary>
        /// Takes the child out of this node (with isRecursive, out of whichever node of the branch holds it);
        /// its parent is cleared, and it is disposed when asked.
        /// </summary>
        public virtual bool RemoveChild(ITreeBase child, bool isRecursive = false, bool isDispose = false)
        {
            var removed = Children.Remove(child);
            if (removed)
            {
                // Only a link that points here is cleared; a child added with isSetParent false
                // keeps whatever parent it had.
                if (child.Parent == this) child.Parent = null;
                OnPropertyChanged(nameof(HasChildren));
            }
            else if (isRecursive)
            {
                // Searches the branch depth first over a copy and stops at the first node that
                // removes the child. Sub-nodes are called with isDispose false, so the outer call
                // is the only place the child is disposed.
                foreach (var sub in Children.ToList())
                    if (sub.RemoveChild(child, true, false)) { removed = true; break; }
            }
            if (removed && isDispose) (child as IDisposable)?.Dispose();
            return removed;
        }

        public virtual void ClearChildren()
        {
            // Links that point to another node are kept, as in RemoveChild.
            foreach (var child in Children.ToList())
                if (child.Parent == this) child.Parent = null;
            Children.Clear();
            OnPropertyChanged(nameof(HasChildren));
        }

        /// <summary>The items and all their descendants, each parent before its children.</summary>
        public static IEnumerable<ITreeBase> GetFlatList(IEnumerable items)
        {
            if (items == null) yield break;
            // Each level is copied before it is walked, and results come lazily, so a caller that
            // stops early never visits the rest. Example: root A with children B (which holds D)
            // and C yields A, B, D, C.
            foreach (var item in items.OfType<ITreeBase>().ToList())
            {
                yield return item;
                foreach (var sub in GetFlatList(item.Children))
                    yield return sub;
            }
        }

        public virtual void Dispose()
        {
            // Each child that implements IDisposable is disposed before the links are cleared; a
            // TreeBase child in turn clears its own branch. The loop runs over a copy of the list.
            foreach (var child in Children.ToList())
                (child as IDisposable)?.Dispose();
            ClearChildren();
        }
    }

    /// <summary>A tree node shown in a tree view: it can be expanded.</summary>
    [Serializable]
    public class TreeBaseView : TreeBase
    {
        private bool _isExpanded;

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                // The notification is raised on every set, even when the value is unchanged.
                _isExpanded = value;
                OnPropertyChanged(nameof(IsExpanded));
            }
        }
    }

    public static class TreeBaseExtensions
    {
        /// <summary>The node and all its descendants.</summary>
        public static IEnumerable<ITreeBase> GetFlatList(this ITreeBase node)
        {
            // Unlike FlatThis, the result starts with the node itself.
            return TreeBase.GetFlatList(new[] { node });
        }

        public static IEnumerable<ITreeBase> GetFlatList(this IEnumerable<ITreeBase> nodes)
        {
            return TreeBase.GetFlatList(nodes);
        }
    }
}
