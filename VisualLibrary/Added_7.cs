// Members of the in-house helper library that the history browser parts (017, 032, 052, 002) call
// and that the library itself does not hold.
using System;

namespace BrineLia
{
    public static class TreeBaseRemoveExtention
    {
        /// <summary>
        /// Removes a child of the node; with isRecursive the child is looked for in the whole branch,
        /// with isDispose a removed child is disposed.
        /// </summary>
        public static bool RemoveChild(this ITreeBase node, ITreeBase child, bool isRecursive, bool isDispose)
        {
            bool removed = node.RemoveChild(child);
            if (!removed && isRecursive)
            {
                foreach (var sub in node.Children)
                    if (sub.RemoveChild(child, true, false)) { removed = true; break; }
            }
            if (removed && isDispose)
                (child as IDisposable)?.Dispose();
            return removed;
        }
    }
}

