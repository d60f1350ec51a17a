// Stand-in for the native study engine: it hands a study the bars its caller gives and drives the
// calculation bar by bar (Create, StartCalc, then per bar the study's calculation and the functions
// that no one read), with the context switches that functions ask for. Charts, orders and the data
// server are not part of it.
using System;
using System.Collections.Generic;
using System.Linq;
using PowerLanguage;

namespace StudyEngine
{
    public sealed class StudyRunner : IStudyHost, IEnvironment, IExecInfo, IExecControl
    {
        private readonly List<BarsInstrument> m_streams = new List<BarsInstrument>();
        private readonly int[] m_index;
        private readonly Stack<KeyValuePair<int, int>> m_contexts = new Stack<KeyValuePair<int, int>>();
        private readonly Drawings m_drawings = new Drawings();

        /// <param name="maxBarsBack">Bars kept as history before the first calculated bar.</param>
        /// <param name="resolution">Resolution of every data stream.</param>
        /// <param name="dataStreams">Bars of each data stream, oldest first; the first drives the calculation.</param>
        public StudyRunner(int maxBarsBack, Resolution resolution, params Bar[][] dataStreams)
        {
            MaxBarsBack = maxBarsBack;
            for (int i = 0; i < dataStreams.Length; i++)
                m_streams.Add(new BarsInstrument(this, i, dataStreams[i], resolution));
            m_index = new int[dataStreams.Length];
        }

        public int MaxBarsBack { get; private set; }
        public int ExecOffset { get { return 0; } }
        public bool Optimizing { get { return false; } }
        public DateTime RightScreenTime { get { return m_streams[0].LastBarTime; } }
        public double HighestScaleValue { get { return m_streams[0].All.Max(b => b.High); } }
        public double LowestScaleValue { get { return m_streams[0].All.Min(b => b.Low); } }

        public IEnvironment Environment { get { return this; } }
        public IExecInfo ExecInfo { get { return this; } }
        public IExecControl ExecControl { get { return this; } }
        public IStrategyPerformance StrategyInfo { get; set; }
        public ITrendLineContainer DrwTrendLine { get { return m_drawings; } }
        public ITextContainer DrwText { get { return m_drawings; } }

        /// <summary>The drawings on the chart that the study made and did not delete.</summary>
        public IList<IDrawObject> Objects { get { return m_drawings.Objects; } }

        public void Abort(string message)
        {
            throw new PLException(message);
        }

        public IInstrument BarsOfData(int dataStream)
        {
            return m_streams[dataStream];
        }

        public int BarIndex(int dataStream)
        {
            int index = m_index[dataStream];
            foreach (KeyValuePair<int, int> c in m_contexts)
                if (c.Key == dataStream) index -= c.Value;
            return index;
        }

        public void Enter(int dataStream, int barsAgo)
        {
            m_contexts.Push(new KeyValuePair<int, int>(dataStream, barsAgo));
        }

        public void Leave()
        {
            m_contexts.Pop();
        }

        /// <summary>
        /// Runs the study over the bars: Create and StartCalc of the study and of every function it
        /// creates, then per bar from MaxBarsBack on: calcBar, then the functions not read on the bar.
        /// </summary>
        public void Run(CStudyControl study, Action calcBar)
        {
            study.Host = this;
            study.DoCreate();
            IList<CStudyControl> functions = study.Functions;
            for (int i = 0; i < functions.Count; i++)
            {
                functions[i].BeforeCreate();
                functions[i].DoCreate();
            }
            study.DoStartCalc();
            foreach (CStudyControl f in functions.ToArray())
                f.DoStartCalc();

            for (int bar = MaxBarsBack; bar < m_streams[0].All.Count; bar++)
            {
                m_index[0] = bar;
                DateTime time = m_streams[0].All[bar].Time;
                for (int ds = 1; ds < m_streams.Count; ds++)
                    m_index[ds] = Math.Max(0, m_streams[ds].All.FindLastIndex(b => b.Time <= time));
                study.BeginBar();
                foreach (CStudyControl f in functions)
                    f.BeginBar();
                calcBar();
                foreach (CStudyControl f in functions.ToArray())
                    f.EndBar();
            }

            study.DoStopCalc();
            foreach (CStudyControl f in functions)
                f.DoStopCalc();
        }
    }
}
