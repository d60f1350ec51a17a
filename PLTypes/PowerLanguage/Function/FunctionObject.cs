namespace PowerLanguage.Function
{
    /// <summary>
    /// A function that a study calls: a series of its results, calculated by CalcBar in the
    /// context of the bar the engine is on.
    /// </summary>
    public abstract class FunctionObject<T> : CStudyControl, ISeries<T>
    {
        /// <summary>CalcBar has run on the current bar.</summary>
        protected bool m_calculated;
        /// <summary>CalcBar is running.</summary>
        protected bool m_calculating;
        /// <summary>The results, one per bar, of a function that keeps them.</summary>
        protected VariableSeries<T> m_var;

        protected FunctionObject(CStudyControl master, bool isFunction, int dataStream)
            : base(master, dataStream)
        {
        }

        /// <summary>The function's handle into the engine, for the context switches.</summary>
        protected IStudyHost m_unmanaged_stub { get { return Host; } }

        protected int my_ds()
        {
            return DataStream;
        }

        public abstract T this[int barsAgo] { get; }

        public T Value { get { return this[0]; } }

        /// <summary>Calculates the function on the current bar.</summary>
        public void Call()
        {
            T unused = this[0];
        }

        protected abstract T CalcBar();

        public abstract void DoFakeExecute();
        public abstract void BeforeConstructImpl();
        public abstract void DestroyImpl();

        /// <summary>Puts the function's variables back to where the current bar found them.</summary>
        protected void _recover()
        {
            RecoverVars();
        }

        protected void DoRecoveryVars(int dataStream)
        {
            RecoverVars();
        }

        /// <summary>Called by the engine once the function is constructed, before its Create.</summary>
        internal override void BeforeCreate()
        {
            BeforeConstructImpl();
        }

        internal override void BeginBar()
        {
            m_calculated = false;
            base.BeginBar();
        }

        /// <summary>A function that no one read on this bar is calculated now, so its series has no gap.</summary>
        internal override void EndBar()
        {
            DoFakeExecute();
        }

        protected override void Dispose(bool disposing)
        {
            DestroyImpl();
        }
    }
}
