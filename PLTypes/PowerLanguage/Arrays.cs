/*
 * Gives studies fixed-size 1-D and 2-D arrays that are sized by their highest index, so each
 * dimension has one more slot than the number passed in. The simple classes act as both the series
 * and the array: every barsAgo indexer and Value return the same instance, so an older bar reads
 * the current contents. DefaultValue fills every slot, including the extra top one. The owner
 * argument is accepted but not stored.
 */
using System;

namespace PowerLanguage
{
    /// <summary>One array of a study, by index.</summary>
    public interface IArray<T>
    {
        T this[int index] { get; set; }
        int Length { get; }
        void Set(int index, T value);
    }

    public interface IArray2D<T>
    {
        T this[int index1, int index2] { get; set; }
        int Length1 { get; }
        int Length2 { get; }
    }

    /// <summary>An array per bar, read as [barsAgo].</summary>
    public interface IArraySeries<T> : ISeries<IArray<T>>
    {
        int Length { get; }
    }

    public interface IArraySeries2D<T> : ISeries<IArray2D<T>>
    {
        int Length1 { get; }
        int Length2 { get; }
    }

    /// <summary>
    /// An array declared with its highest index, as study arrays are: size n holds indexes 0..n.
    /// A simple array keeps no history, so every barsAgo reads the same array.
    /// </summary>
    public class ArraySimple<T> : IArraySeries<T>, IArray<T>
    {
        private readonly T[] m_data;

        public ArraySimple(CStudyControl owner, int size)
        {
            // For example, size 5 allocates six slots with indexes 0 through 5, and Length reports
            // 5 again.
            m_data = new T[size + 1];
        }

        public T DefaultValue
        {
            set { for (int i = 0; i < m_data.Length; i++) m_data[i] = value; }
        }

        /// <summary>
        /// This indexer is explicit so that the public this[int] stays the barsAgo indexer; element
        /// access goes through an IArray&lt;T&gt; reference or through Set.
        /// </summary>
        T IArray<T>.this[int index]
        {
            get { return m_data[index]; }
            set { m_data[index] = value; }
        }

        public void Set(int index, T value) { m_data[index] = value; }

        public IArray<T> this[int barsAgo] { get { return this; } }
        public IArray<T> Value { get { return this; } }
        public int Length { get { return m_data.Length - 1; } }
    }

    public class Array2DSimple<T> : IArraySeries2D<T>, IArray2D<T>
    {
        private readonly T[,] m_data;

        public Array2DSimple(CStudyControl owner, int size1, int size2)
        {
            // Both dimensions get one extra slot: sizes (2, 3) allocate 3 × 4, and Length1 and
            // Length2 report 2 and 3.
            m_data = new T[size1 + 1, size2 + 1];
        }

        public T DefaultValue
        {
            set
            {
                for (int i = 0; i < m_data.GetLength(0); i++)
                    for (int j = 0; j < m_data.GetLength(1); j++)
                        m_data[i, j] = value;
            }
        }

        public T this[int index1, int index2]
        {
            get { return m_data[index1, index2]; }
            set { m_data[index1, index2] = value; }
        }

        public IArray2D<T> this[int barsAgo] { get { return this; } }
        public IArray2D<T> Value { get { return this; } }
        public int Length1 { get { return m_data.GetLength(0) - 1; } }
        public int Length2 { get { return m_data.GetLength(1) - 1; } }
    }
}
