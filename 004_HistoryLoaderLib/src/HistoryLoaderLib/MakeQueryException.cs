/*
 * Exception that carries only a caller-supplied message and adds no fields of its own.
 */
using System;

namespace HistoryLoaderLib
{
    public class MakeQueryException : Exception
    {
        public MakeQueryException(string message):base(message)
        {
        }
    }
}
