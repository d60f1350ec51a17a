using System;
using System.Collections.Generic;

namespace PowerLanguage
{
    /// <summary>What studies and functions offer to the functions that a study calls.</summary>
    public interface IStudy
    {
        IInstrument Bars { get; }
        IInstrument BarsOfData(int dataNumber);
        IEnvironment Environment { get; }
        IExecInfo ExecInfo { get; }
        IExecControl ExecControl { get; }
        IStrategyPerformance StrategyInfo { get; }
        ITrendLineContainer DrwTrendLine { get; }
        ITextContainer DrwText { get; }
    }

    /// <summary>
    /// A study or a function in a study. Functions are created with the study (or function) that
    /// calls them as master and share its host, the engine that hands in the bars and drives the
    /// calculation bar by bar.
    /// </summary>
    public class CStudyControl : IStudy, IDisposable
    {
        private readonly CStudyControl m_master;
        private readonly int m_ds;
        private IStudyHost m_host;
        private readonly List<IRecoverable> m_vars = new List<IRecoverable>();
        /// <summary>On the study at the top: every function under it, in creation order.</summary>
        private readonly List<CStudyControl> m_functions = new List<CStudyControl>();

        protected CStudyControl() { }

        protected CStudyControl(CStudyControl master, int dataStream)
        {
            m_master = master;
            m_ds = dataStream;
            Root.m_functions.Add(this);
        }

        internal CStudyControl Root
        {
            get { return m_master == null ? this : m_master.Root; }
        }

        internal IList<CStudyControl> Functions { get { return m_functions; } }

        /// <summary>The data stream the calculation runs on, 0 for the first.</summary>
        public int DataStream { get { return m_ds; } }

        public IStudyHost Host
        {
            get { return m_master == null ? m_host : m_master.Host; }
            internal set { m_host = value; }
        }

        internal void RegisterVar(IRecoverable o)
        {
            m_vars.Add(o);
        }

        internal void SaveVars()
        {
            foreach (IRecoverable v in m_vars) v.Save();
        }

        internal void RecoverVars()
        {
            foreach (IRecoverable v in m_vars) v.Recover();
        }

        internal int BarIndex(int dataStream)
        {
            return Host.BarIndex(dataStream);
        }

        public IInstrument Bars { get { return BarsOfData(m_ds + 1); } }

        /// <summary>The data stream by number, 1 for the first.</summary>
        public IInstrument BarsOfData(int dataNumber)
        {
            return Host.BarsOfData(dataNumber - 1);
        }

        public IEnvironment Environment { get { return Host.Environment; } }
        public IExecInfo ExecInfo { get { return Host.ExecInfo; } }
        public IExecControl ExecControl { get { return Host.ExecControl; } }
        public IStrategyPerformance StrategyInfo { get { return Host.StrategyInfo; } }
        public ITrendLineContainer DrwTrendLine { get { return Host.DrwTrendLine; } }
        public ITextContainer DrwText { get { return Host.DrwText; } }

        protected virtual void Create() { }
        protected virtual void StartCalc() { }
        protected virtual void StopCalc() { }

        internal virtual void BeforeCreate() { }
        internal void DoCreate() { Create(); }
        internal void DoStartCalc() { StartCalc(); }
        internal void DoStopCalc() { StopCalc(); }

        /// <summary>Called by the engine at the start of each bar.</summary>
        internal virtual void BeginBar()
        {
            SaveVars();
        }

        /// <summary>Called by the engine at the end of each bar.</summary>
        internal virtual void EndBar() { }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing) { }
    }

    /// <summary>
    /// The native study engine as the study API reaches it: the data streams with their current
    /// bar, the environment of the chart, and the context switch to an earlier bar.
    /// </summary>
    public interface IStudyHost
    {
        /// <summary>The data stream by index, 0 for the first.</summary>
        IInstrument BarsOfData(int dataStream);
        /// <summary>Index of the current bar of the data stream in its bars, counted from 0.</summary>
        int BarIndex(int dataStream);
        IEnvironment Environment { get; }
        IExecInfo ExecInfo { get; }
        IExecControl ExecControl { get; }
        IStrategyPerformance StrategyInfo { get; }
        ITrendLineContainer DrwTrendLine { get; }
        ITextContainer DrwText { get; }
        /// <summary>Moves the current bar of the data stream back by barsAgo until Leave.</summary>
        void Enter(int dataStream, int barsAgo);
        void Leave();
    }

    public interface IEnvironment
    {
        bool Optimizing { get; }
        DateTime RightScreenTime { get; }
        double HighestScaleValue { get; }
        double LowestScaleValue { get; }
    }

    public interface IExecInfo
    {
        int MaxBarsBack { get; }
        int ExecOffset { get; }
    }

    public interface IExecControl
    {
        /// <summary>Stops the calculation with a message.</summary>
        void Abort(string message);
    }
}
