/*
 * Exception for a study of the wrong kind, with no data beyond its base.
 */
using System;
using System.Runtime.Serialization;

namespace PowerLanguage.Common
{
    [Serializable]
    public class InvalidStudyTypeException : PowerLanguageException
    {
        public InvalidStudyTypeException()
        {
        }

        protected InvalidStudyTypeException(SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }
    }
}
