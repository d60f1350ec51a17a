using System.Collections;
using System.Collections.Generic;

namespace PowerLanguage
{
    /// <summary>Checks on collections that the compiler and the verifier use.</summary>
    public static class CollectionChecks
    {
        /// <summary>True when the collection is there and holds at least one item.</summary>
        public static bool HasItems(ICollection _items)
        {
            return _items != null && _items.Count > 0;
        }

        /// <summary>True when the collection is there and holds at least one item.</summary>
        public static bool IsNotNull<T>(this ICollection<T> _items)
        {
            return _items != null && _items.Count > 0;
        }

        public static bool IsNullOrEmpty<T>(this ICollection<T> _items)
        {
            return !_items.IsNotNull();
        }
    }
}
