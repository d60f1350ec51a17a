/*
 * Searches an object graph by reflection, depth first, for values of type T. Find examines one
 * object: it skips null and simple values, stops at repeats and past the depth limit, walks
 * collections by index, and otherwise reads public instance fields and then readable non-indexed
 * properties, handing each to Visit. Visit builds the member path and either records a match or
 * calls Find one level deeper. A matched value is recorded and not searched any further.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace BrineLia
{
    public static class ReflectionHelper
    {
        /// <summary>
        /// Finds, in the object and the objects its public fields and properties hold (lists included), the
        /// values of type T, each with its member path ("order.positionIDLite"). True when any was found.
        /// </summary>
        public static bool FindMemberValues<T>(object obj, out List<KeyValuePair<string, T>> values)
        {
            values = new List<KeyValuePair<string, T>>();
            // The seen set compares by reference, so distinct objects whose Equals calls them
            // equal are both searched, while one object reached by two paths is searched only
            // under the first.
            Find(obj, string.Empty, values, new HashSet<object>(ReferenceComparer.Instance), 0);
            return values.Count > 0;
        }

        /// <summary>
        /// The root is depth 0 and Find returns once depth exceeds 16, so at most 17 levels are
        /// examined.
        /// </summary>
        private const int MaxDepth = 16;

        private static void Find<T>(object obj, string path, List<KeyValuePair<string, T>> values, HashSet<object> seen, int depth)
        {
            if (obj == null || depth > MaxDepth) return;
            var type = obj.GetType();
            // Strings are collections of characters and would otherwise be walked as a list.
            if (type.IsPrimitive || obj is string || obj is decimal || obj is DateTime || type.IsEnum) return;
            // A boxed value type is a new object on every read and cannot be tracked, so only
            // reference types enter the set; structs rely on the depth limit instead.
            if (!type.IsValueType && !seen.Add(obj)) return;

            // Only a collection's items are searched, not its own members. A dictionary yields
            // KeyValuePair items whose Key and Value are then visited, giving paths such as
            // "prices[0].Value".
            if (obj is IEnumerable list)
            {
                var i = 0;
                foreach (var item in list)
                {
                    var itemPath = path + "[" + i++ + "]";
                    if (item is T t) values.Add(new KeyValuePair<string, T>(itemPath, t));
                    else Find(item, itemPath, values, seen, depth + 1);
                }
                return;
            }

            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                Visit(field.Name, field.GetValue(obj), path, values, seen, depth);
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Indexers need arguments and write-only properties cannot be read, so both are
                // skipped; a getter that throws only skips that property.
                if (!property.CanRead || property.GetIndexParameters().Length > 0) continue;
                object value;
                try
                {
                    value = property.GetValue(obj, null);
                }
                catch (Exception)
                {
                    continue;
                }
                Visit(property.Name, value, path, values, seen, depth);
            }
        }

        private static void Visit<T>(string name, object value, string path, List<KeyValuePair<string, T>> values, HashSet<object> seen, int depth)
        {
            // Members of the root get no leading dot: "order", then "order.positionIDLite".
            var memberPath = path.Length == 0 ? name : path + "." + name;
            if (value is T t) values.Add(new KeyValuePair<string, T>(memberPath, t));
            else Find(value, memberPath, values, seen, depth + 1);
        }

        private class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();
            /// <summary>
            /// RuntimeHelpers.GetHashCode gives the identity hash, ignoring any GetHashCode
            /// override, which matches the ReferenceEquals test.
            /// </summary>
            public new bool Equals(object x, object y) => ReferenceEquals(x, y);
            public int GetHashCode(object obj) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
        }
    }
}
