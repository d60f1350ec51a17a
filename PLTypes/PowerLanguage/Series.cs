using System;
using System.Collections.Generic;

namespace PowerLanguage
{
    /// <summary>A value per bar, read as [barsAgo]; [0] is the current bar.</summary>
    public interface ISeries<out T>
    {
        T this[int barsAgo] { get; }
        T Value { get; }
    }

    /// <summary>A value that a study reads and writes on its current bar.</summary>
    public interface IVar<T> : ISeries<T>
    {
        new T Value { get; set; }
    }

    public static class SeriesExtensions
    {
        public static T GetValue<T>(this ISeries<T> series, int barsAgo)
        {
            return series[barsAgo];
        }
    }

    /// <summary>
    /// What a variable of a study keeps over the bars: the engine saves its state when a bar
    /// starts and recovers it when the bar is calculated again.
    /// </summary>
    internal interface IRecoverable
    {
        void Save();
        void Recover();
    }

    /// <summary>A variable that keeps its value from bar to bar.</summary>
    public class VariableObject<T> : IVar<T>, IRecoverable
    {
        private T m_value;
        private T m_saved;

        public VariableObject(CStudyControl owner) : this(owner, default(T)) { }

        public VariableObject(CStudyControl owner, T defaultValue)
        {
            m_value = m_saved = defaultValue;
            if (owner != null)
                owner.RegisterVar(this);
        }

        public T Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        /// <summary>The value the variable starts with.</summary>
        public T DefaultValue
        {
            get { return m_saved; }
            set { m_value = m_saved = value; }
        }

        /// <summary>A simple variable keeps no history: every barsAgo reads its value.</summary>
        public T this[int barsAgo] { get { return m_value; } }

        void IRecoverable.Save() { m_saved = m_value; }
        void IRecoverable.Recover() { m_value = m_saved; }
    }

    /// <summary>
    /// A variable that keeps one value per bar of its data stream; a new bar starts with the
    /// value of the bar before it.
    /// </summary>
    public class VariableSeries<T> : ISeries<T>, IVar<T>, IRecoverable
    {
        private readonly CStudyControl m_owner;
        private readonly int m_ds;
        private readonly T m_default;
        private readonly List<T> m_values = new List<T>();
        private T m_saved;

        public VariableSeries(CStudyControl owner) : this(owner, default(T)) { }

        public VariableSeries(CStudyControl owner, T defaultValue) : this(owner, defaultValue, owner.DataStream) { }

        public VariableSeries(CStudyControl owner, T defaultValue, int dataStream)
        {
            m_owner = owner;
            m_default = defaultValue;
            m_ds = dataStream;
            owner.RegisterVar(this);
        }

        private int index(int barsAgo)
        {
            int current = m_owner.BarIndex(m_ds);
            while (m_values.Count <= current)
                m_values.Add(m_values.Count == 0 ? m_default : m_values[m_values.Count - 1]);
            return current - barsAgo;
        }

        public T this[int barsAgo]
        {
            get
            {
                int i = index(barsAgo);
                if (barsAgo < 0)
                    throw new ArgumentOutOfRangeException("barsAgo");
                return i < 0 ? m_default : m_values[i];
            }
        }

        public T Value
        {
            get { return this[0]; }
            set { m_values[index(0)] = value; }
        }

        void IRecoverable.Save() { m_saved = this[0]; }
        void IRecoverable.Recover() { m_values[index(0)] = m_saved; }
    }

    /// <summary>A series computed on demand from a function of barsAgo.</summary>
    public class Lambda<T> : ISeries<T>
    {
        private readonly Func<int, T> m_func;

        public Lambda(Func<int, T> func)
        {
            m_func = func;
        }

        public T this[int barsAgo] { get { return m_func(barsAgo); } }

        public T Value { get { return m_func(0); } }
    }
}
