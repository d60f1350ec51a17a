/*
 * Holds a graph model: a tree of IVisualEntity wrappers around user objects, and a list of
 * IRelation links between those objects. Roots sit in one list, and nested entries are added
 * through a parent's AddChild. Lookups and duplicate checks run over the flattened tree from
 * TreeBase.GetFlatList, so a user object is stored at most once at any depth, and a relation can
 * only join objects already present. Removing an element first drops every relation that touches
 * it or anything beneath it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BrineLia;
using WPFGraph.Interface;
namespace WPFGraph.Model
{
    public class Graph : IGraph
    {
        protected List<IVisualEntity> _visualElements = new List<IVisualEntity>();

        public IEnumerable<IVisualEntity> VisualElements { get { return _visualElements; } }

        /// <summary>
        /// The flattened tree that the lookups below search, not just the roots.
        /// </summary>
        public IEnumerable<IVisualEntity> FlatVisualElements { get { return TreeBase.GetFlatList(VisualElements).Cast<IVisualEntity>(); } }

        public IEnumerable<object> AllUserVisualElements
        {
            get
            {
                // An empty graph returns an empty array without flattening.
                if (VisualElements.Any() == false)
                    return new object[] { };

                return FlatVisualElements.Select(r => r.VisualElement);

            }
        }

        public IEnumerable<IRelation> Relations { get { return _elementsRelations; } }

        protected List<IRelation> _elementsRelations = new List<IRelation>();

        private Orientation _orientationGraph = Orientation.Vertical;
        public virtual Orientation OrientationGraph
        {
            get { return _orientationGraph; }
            set { _orientationGraph = value; }
        }

        public Thickness Padding { get; set; }

        public Boolean IsRelationsColorRandom { get; set; }

        public Graph()
            : base()
        {
            // Default padding is 20 on every side, and random relation colours are off.
            Padding = new Thickness(20);
            IsRelationsColorRandom = false;
        }

        public bool AddRelation(object el1, object el2, bool isAwait = false, bool isTwoMode = false)
        {
            // Both ends must already be in the graph; matching uses Equals on the user objects.
            if (el1 == null ||
                el2 == null ||
                AllUserVisualElements.Contains(el1) == false ||
                AllUserVisualElements.Contains(el2) == false)
            {
                return false;
            }

            // Direction is ignored: once A→B exists, B→A is refused too. An object may be related
            // to itself once.
            if (_elementsRelations.Any(r => r.Source.Equals(el1) && r.Target.Equals(el2) ||
                                r.Source.Equals(el2) && r.Target.Equals(el1)) == false)
            {
                _elementsRelations.Add(new Relation(el1, el2, isAwait, isTwoMode));
                return true;
            }
            return false;
        }

        public int AddRelations(object el, object[] els, bool isAwait, bool isTwoMode)
        {
            int resCount = 0;
            // A null array adds nothing and returns 0; the count includes only relations actually
            // created.
            if (els != null)
            {
                foreach (var el2 in els)
                {
                    if (AddRelation(el, el2, isAwait, isTwoMode) == true)
                        resCount++;
                }
            }

            return resCount;
        }

        public virtual bool AddVisualElement(object el, int orderZ = 0)
        {
            if (el == null)
                return false;
            // Rejects an object already present at any depth, not only among the roots.
            if (AllUserVisualElements.Contains(el) == false)
            {
                _visualElements.Add(new VisualEntity(el, orderZ));
                return true;
            }
            return false;
        }

        public virtual int AddVisualElement(object[] els, int orderZ = 0)
        {
            int resCount = 0;
            if (els != null)
            {
                foreach (var el in els)
                {
                    if (AddVisualElement(el, orderZ) == true)
                        resCount++;
                }
            }

            return resCount;
        }

        public virtual bool AddVisualElementChild(object elParent, object el, int orderZ = 0)
        {
            if (elParent == null || el == null)
                return false;

            if (AllUserVisualElements.Contains(el) == true)
                return false;

            // The Add methods never store an object twice, so SingleOrDefault finds at most one
            // match. An unknown parent returns false.
            var parent = FlatVisualElements.SingleOrDefault(r => r.VisualElement.Equals(elParent));
            if (parent != null)
            {
                parent.AddChild(new VisualEntity(el, orderZ), true);
                return true;
            }
            return false;
        }

        public virtual int AddVisualElementChildren(object elParent, object[] els, int orderZ = 0)
        {
            if (elParent == null || els == null)
                return 0;

            int resCount = 0;
            foreach (var el in els)
            {
                if (AddVisualElementChild(elParent, el, orderZ) == true)
                    resCount++;
            }

            return resCount;
        }

        public void ClearRelations()
        {
            _elementsRelations.Clear();
        }
        public void ClearVisualElements()
        {
            // Relations are cleared first, so none are left pointing at removed objects.
            ClearRelations();
            _visualElements.Clear();
        }

        public bool RemoveVisualElement(object el)
        {
            // A null or unknown element counts as already gone and returns true.
            if (el == null)
            {
                return true;
            }

            // This compares with Equals, like the Add methods.
            var visual = FlatVisualElements.SingleOrDefault(r => r.VisualElement.Equals(el));
            if (visual == null)
                return true;
            // Collects the element and all its descendants, so relations to any of them go before
            // the subtree is removed.
            var removed = TreeBase.GetFlatList(new[] { visual }).Cast<IVisualEntity>().Select(r => r.VisualElement).ToList();
            _elementsRelations.RemoveAll(r => removed.Contains(r.Source) || removed.Contains(r.Target));
            // A root is removed from the root list; a nested entry is removed through its parent.
            if (visual.Parent == null)
                return _visualElements.Remove(visual);
            return visual.Parent.RemoveChild(visual, true, true);
        }
    }
}
