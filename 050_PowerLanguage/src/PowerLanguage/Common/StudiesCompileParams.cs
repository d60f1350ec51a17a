/*
 * Holds immutable compile settings: a build mode, a compile-all flag, and an Optimization flag
 * derived from the mode, with Debug as the parameterless default.
 */
namespace PowerLanguage.Common
{

    using global::System;

    [Serializable]
    public sealed class StudiesCompileParams
    {
        private bool m_Optimization;
        private StudiesCompileMode m_Mode;
        private bool m_CompileAll;

        public StudiesCompileParams()
            : this(StudiesCompileMode.Debug)
        {}

        public StudiesCompileParams(StudiesCompileMode _mode,
            bool compileAll =false)
        {
            this.CompileAll = compileAll;
            this.Mode = _mode;
            // Optimization is true only for Release; e.g. new
            // StudiesCompileParams(StudiesCompileMode.Debug, true) gives CompileAll true and
            // Optimization false.
            this.Optimization = ((StudiesCompileMode.Release == _mode));
        }

        public bool Optimization
        {
            get { return this.m_Optimization; }
            private set { m_Optimization = value; }
        }

        public StudiesCompileMode Mode
        {
            get { return this.m_Mode; }
            private set { m_Mode = value; }
        }

        public bool CompileAll
        {
            get { return this.m_CompileAll; }
            private set { m_CompileAll = value; }
        }

        public StudiesCompileParams Clone()
        {
            // Optimization is derived again from Mode rather than copied, which gives the same
            // value since only the constructor sets it.
            return new StudiesCompileParams(Mode, CompileAll);
        }
    }
}
