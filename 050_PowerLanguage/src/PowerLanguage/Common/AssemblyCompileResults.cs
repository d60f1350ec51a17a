/*
 * Collects per-study errors from checking or compiling an assembly, plus a flag for an error not
 * tied to any study. Several results can be merged with Accumulate, and the outcome counts as
 * success only when both are clear. The compile variant adds the path of the produced assembly.
 */
using System;
using System.Collections.Generic;

namespace PowerLanguage.Common
{
    [Serializable]
    public class AssemblyCheckingResults
    {
        /// <summary>
        /// The parameterless form starts with an empty, writable error list and no common error, so
        /// the result is successful.
        /// </summary>
        public AssemblyCheckingResults() : this(new List<CompileStudyError>()) {}
        public AssemblyCheckingResults(List<CompileStudyError> _errors) : this(_errors, false) { }
        public AssemblyCheckingResults(List<CompileStudyError> _errors, bool _common)
        {
            // The caller's list is kept, not copied, so later changes to it, including those from
            // Accumulate, are visible to the caller.
            m_errors = _errors;
            CommonError = _common;
        }

        /// <summary>
        /// One shared instance is returned by Good each time it is read.
        /// </summary>
        private static readonly AssemblyCheckingResults s_good = new AssemblyCheckingResults();

        private readonly List<CompileStudyError> m_errors;
        public IEnumerable<CompileStudyError> Errors { get { return m_errors; } }
        /// <summary>
        /// Both conditions must hold: an empty error list with CommonError set still reports
        /// failure.
        /// </summary>
        public bool Success { get { return m_errors.Count == 0 && !CommonError; } }
        public bool CommonError { get; private set; }

        /// <summary>
        /// Appends the other result's errors to this list, and can only turn CommonError on, never
        /// off.
        /// </summary>
        public void Accumulate(AssemblyCheckingResults _right)
        {
            m_errors.AddRange(_right.Errors);
            if (_right.CommonError)
                CommonError = true;
        }

        #region Переопределенные методы object

        public static AssemblyCheckingResults Good { get { return s_good; } }

        /// <summary>
        /// Produces one formatted entry per error; with no errors the result is an empty string.
        /// </summary>
        public override string ToString()
        {
            var description = new System.Text.StringBuilder();
            foreach (var p in m_errors)
            {
                description.AppendFormat(ResourceStrings.ErrorMessageFormat, p.Study, p.Error);
            }
            return description.ToString();
        }

        #endregion
    }

    [Serializable]
    public sealed class AssemblyCompileResults : AssemblyCheckingResults
    {
        public AssemblyCompileResults() {}
        public AssemblyCompileResults(List<CompileStudyError> _errors) : base(_errors) { }
        public AssemblyCompileResults(List<CompileStudyError> _errors, bool _common) : base(_errors, _common) { }

        public string AssemblyPath { get; set; }
    }
}
