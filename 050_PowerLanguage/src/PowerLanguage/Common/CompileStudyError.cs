/*
 * Holds one compile error or warning: its text, compiler error number, position and the study it
 * belongs to. It is built from a plain message or from a CodeDom CompilerError. It can also tell a
 * missing-reference error and pull out the referenced file name. Properties can only be set by the
 * constructors.
 */
using System;
using System.CodeDom.Compiler;

namespace PowerLanguage.Common
{
    [Serializable]
    public struct CompileStudyError
    {
        /// <summary>
        /// A message-only error has no number, an empty position of (-1, -1) and is never a
        /// warning.
        /// </summary>
        public CompileStudyError(string _err_msg, StudyID _study)
            : this()
        {
            Error = _err_msg;
            Coordinate = ErrorPosition.Empty;
            Study = _study;
        }

        public CompileStudyError(CompilerError _err, StudyID _study)
            : this()
        {
            Error = _err.ErrorText;
            ErrorNumber = _err.ErrorNumber;
            Coordinate = new ErrorPosition() {
                Line   = _err.Line,
                Column = _err.Column
            };
            Study = _study;
            IsWarning = _err.IsWarning;
        }

        /// <summary>
        /// Neither a study nor a position is attached, and IsWarning stays false even when _err is
        /// a warning.
        /// </summary>
        public CompileStudyError(CompilerError _err)
            : this()
        {
            Error = _err.ErrorText;
            ErrorNumber = _err.ErrorNumber;
            Coordinate = ErrorPosition.Empty;
            Study = default(StudyID);
        }

        public string Error { get; private set; }

        public string ErrorNumber { get; private set; }
        /// <summary>
        /// CS0006 is the C# compiler's error for a metadata file that can't be found.
        /// </summary>
        public bool IsMissingRef { get { return "CS0006" == ErrorNumber; } }

        /// <summary>
        /// Returns the text between the first quote and the last single quote, e.g. "Metadata file
        /// 'a.dll' could not be found" gives "a.dll" (Mono's compiler opens the quote with '`'); it is
        /// empty when no quote exists or the error is a different one.
        /// </summary>
        public string MissingRefFile {
            get {
                if (IsMissingRef) {
                    int pos1 = Error.IndexOfAny(new[] { '\'', '`' });
                    if (0 <= pos1) {
                        int pos2 = Error.LastIndexOf('\'');
                        if (0 <= pos2)
                            return Error.Substring(pos1 + 1, pos2 - pos1 - 1);
                    }
                }
                return string.Empty;
            }
        }

        #region Coordinates
        [Serializable]
        public struct ErrorPosition : IEquatable<ErrorPosition>
        {
            /// <summary>
            /// Empty is (-1, -1), not the default (0, 0), so a default-constructed position is not
            /// IsEmpty.
            /// </summary>
            static readonly ErrorPosition s_empty = new ErrorPosition() {
                Line   = -1,
                Column = -1
            };

            public int Line { get; set; }

            public int Column { get; set; }

            public bool IsEmpty { get { return Equals(ErrorPosition.Empty); } }

            public static ErrorPosition Empty { get { return s_empty; } }

            public bool Equals(ErrorPosition obj)
            {
                return obj.Line == Line && obj.Column == Column;
            }

            public override bool Equals(object obj)
            {
                // Only a boxed ErrorPosition can compare equal; any other type gives false.
                if (obj == null || obj.GetType() != typeof(ErrorPosition))
                    return false;
                return Equals((ErrorPosition)obj);
            }

            public override int GetHashCode()
            {
                return (int)((long)Line * 397 ^ Column);
            }

            public static bool operator ==(ErrorPosition left, ErrorPosition right)
            {
                return left.Equals(right);
            }

            public static bool operator !=(ErrorPosition left, ErrorPosition right)
            {
                return !left.Equals(right);
            }
        }

        public ErrorPosition Coordinate { get; private set; }
	    #endregion

        public StudyID Study { get; private set; }

        public bool IsWarning { get; private set; }

        /// <summary>
        /// Only the message text is returned, without number or position.
        /// </summary>
        public override string ToString()
        {
            return Error;
        }
    }
}
