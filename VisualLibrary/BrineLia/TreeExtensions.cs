// Members of the in-house library that the order monitor (044) calls and the library did not hold.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace BrineLia
{
    public static class TreeBaseMoveExtensions
    {
        /// <summary>The nearest ancestor of the node that is a T, or null.</summary>
        public static T FirstParentCast<T>(this ITreeBase node) where T : class, ITreeBase
        {
            return node.FlatFirstParent.OfType<T>().FirstOrDefault();
        }

        /// <summary>Takes the node from its parent's children and adds it to the new parent's.</summary>
        public static void Move(this ITreeBase node, ITreeBase newParent)
        {
            node.Parent?.RemoveChild(node);
            newParent.AddChild(node);
        }
    }
}

namespace BrineLia.SimplesWPF
{
    public static class VisualTreeExtensions
    {
        /// <summary>The elements of type T in the visual tree below the element, breadth first.</summary>
        public static IEnumerable<T> Descendants<T>(this DependencyObject element) where T : DependencyObject
        {
            var queue = new Queue<DependencyObject>();
            queue.Enqueue(element);
            while (queue.Count > 0)
            {
                var current = queue.Dequeue();
                for (int i = 0, count = VisualTreeHelper.GetChildrenCount(current); i < count; i++)
                {
                    var child = VisualTreeHelper.GetChild(current, i);
                    if (child is T found)
                        yield return found;
                    queue.Enqueue(child);
                }
            }
        }
    }
}
