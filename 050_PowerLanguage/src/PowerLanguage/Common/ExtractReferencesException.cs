/*
 * Exception that gathers several failures through OnException and reports them together as one
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;

namespace PowerLanguage.Common
{
    [Serializable]
    public class ExtractReferencesException : PowerLanguageException
    {
        public ExtractReferencesException()
        {
        }

        protected ExtractReferencesException(
            SerializationInfo info, 
            StreamingContext context) : base(info, context)
        {
        }

        public void OnException(Exception ex)
        {
            _exceptions.Add(ex);
        }

        /// <summary>
        /// Joins each collected message, one per line, in the order added. With nothing collected
        /// it is an empty string.
        /// </summary>
        public override string Message
        {
            get
            {
                var sb = new StringBuilder();

                foreach (Exception ex in _exceptions)
                    sb.AppendLine(ex.Message);

                return sb.ToString();
            }
        }

        private readonly List<Exception> _exceptions = new List<Exception>();
    }
}
