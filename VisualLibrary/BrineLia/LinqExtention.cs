using System;
using System.Collections;
using System.Collections.Generic;

namespace BrineLia
{
    /// <summary>Extension methods over sequences.</summary>
    public static class LinqExtention
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            if (source == null) return;
            foreach (var item in source)
                action(item);
        }

        /// <summary>Calls the action with each item and its position.</summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T, int> action)
        {
            if (source == null) return;
            var i = 0;
            foreach (var item in source)
                action(item, i++);
        }

        /// <summary>The position of the first item equal to 'value', or -1.</summary>
        public static int IndexOf<T>(this IEnumerable<T> source, T value)
        {
            var i = 0;
            foreach (var item in source)
            {
                if (EqualityComparer<T>.Default.Equals(item, value)) return i;
                i++;
            }
            return -1;
        }

        public static int IndexOf(this IEnumerable source, object value)
        {
            var i = 0;
            foreach (var item in source)
            {
                if (Equals(item, value)) return i;
                i++;
            }
            return -1;
        }

        /// <summary>The position of the first item that matches, or -1.</summary>
        public static int IndexOf<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            var i = 0;
            foreach (var item in source)
            {
                if (predicate(item)) return i;
                i++;
            }
            return -1;
        }
    }
}
