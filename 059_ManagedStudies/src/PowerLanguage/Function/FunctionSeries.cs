/*
 * Provides two base classes for functions whose value comes from CalcBar. FunctionSeries stores
 * each result in a VariableSeries, so readers can index earlier bars, and recomputes only when the
 * m_calculated flag is clear or on a repeat read. FunctionSimple keeps no series and calls CalcBar
 * on every indexer read, inside a function context for the requested bar offset and data stream.
 */
using PowerLanguage;
using PowerLanguage.Function;
using System.Runtime.InteropServices;

namespace PowerLanguage.Function
{
    public abstract class FunctionSeries<T> : FunctionObject<T>
    {
        public sealed override T this[int barsAgo]
        {
            get
            {
                // While CalcBar is running, a nested read of this indexer skips recalculation and
                // returns the stored series, which prevents endless recursion.
                if (!m_calculating)
                {
                    bool isNeedSaveState = false;
                    // A read after the value was already computed clears the flag, so _calculate
                    // runs again and first restores saved state with _recover.
                    if (m_calculated)
                    {
                        m_calculated = false;
                        isNeedSaveState = true;
                    }
                    _calculate(isNeedSaveState);
                }
                 // The index reads the series, where 0 is the value just computed.
                 return m_var[barsAgo];
            }
        }

        public FunctionSeries(CStudyControl master)
            : base(master, true, 0)
        {
            m_var = null;
        }

        public FunctionSeries(CStudyControl master, int dataStream)
            : base(master, true, dataStream)
        {
            m_var = null;
        }

        private void stub()
        { }

        public sealed override void DoFakeExecute()
        {
            // Makes sure the current bar gets a value even if no indexer read triggered the
            // calculation.
            if (!m_calculated)
                _calculate(false);
        }

        public sealed override void BeforeConstructImpl()
        {
            // Creates the series bound to this function's data stream, starting at default(T).
            m_var = new VariableSeries<T>(this, default(T), my_ds());

        }
        public sealed override void DestroyImpl()
        {
            m_var = null;
        }
        private unsafe void _calculate([MarshalAsAttribute(UnmanagedType.U1)] bool _recover_first)
        {
            if (!m_calculated)
            {
                // The finally block clears this flag even if CalcBar throws.
                m_calculating = true;
                try
                {
                    global::Module1.EnterFunctionContext(m_unmanaged_stub, true, 0, my_ds());

                    if (_recover_first)
                        _recover();

                    m_var.Value = CalcBar();

                    global::Module1.LeaveFunctionContext(m_unmanaged_stub);
                }
                finally
                {
                    m_calculating = false;
                }
            }

            // Set on both paths, so the next outside read or fake execute sees the bar as done.
            m_calculated = true;
        }


        protected override void Dispose([MarshalAsAttribute(UnmanagedType.U1)] bool a)
        {
            // Both branches forward the disposing flag unchanged to the base class.
            if (a)
            {
                try
                {
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }	
    }

    public abstract class FunctionSimple<T> : FunctionObject<T>
    {
        public sealed override T this[int barsAgo]
        {
            get
            {
                // After an earlier read, saved variable state is restored before CalcBar runs
                // again.
                if (m_calculated)
                    DoRecoveryVars(my_ds());
                return _calculate(barsAgo);
            }
        }

        public FunctionSimple(CStudyControl master)
            : base(master, true, 0)
        { }

        public FunctionSimple(CStudyControl master, int dataStream)
            : base(master, true, dataStream)
        { }

        private void stub()
        { }

        public sealed override void DoFakeExecute()
        { }

        public sealed override void BeforeConstructImpl()
        { }
        public sealed override void DestroyImpl()
        { }

        private unsafe T _calculate(int bars_ago)
        {
            // Context is switched unless reading bar 0 of stream 0; for example, barsAgo 2 on
            // stream 0 enters with offset 2.
            bool isNeedRestoreStub = (!(0 == my_ds() && 0 == bars_ago));
            if (isNeedRestoreStub)
                global::Module1.EnterFunctionContext(m_unmanaged_stub, false, bars_ago, my_ds());
            T ret = CalcBar();
            if (isNeedRestoreStub)
                global::Module1.LeaveFunctionContext(m_unmanaged_stub);
            m_calculated = true;
            return ret;
        }

        protected override void Dispose([MarshalAsAttribute(UnmanagedType.U1)] bool a)
        {
            if (a)
            {
                try
                {
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
