/*
 * Base exception for the language's errors. Each constructor only forwards to
 * ApplicationException.
 */
using System;
using System.Runtime.Serialization;

namespace PowerLanguage.Common
{
    [Serializable]
	public class PowerLanguageException : ApplicationException
	{
        public PowerLanguageException()
        {
            
        }

        public PowerLanguageException(String message) 
            : base(message)
        {}
    
        public PowerLanguageException(String message, Exception innerException) 
            : base(message, innerException) 
        {}

        /// <summary>
        /// Lets derived exceptions such as ExtractReferencesException deserialize through their own
        /// protected constructors.
        /// </summary>
        protected PowerLanguageException(
            SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
