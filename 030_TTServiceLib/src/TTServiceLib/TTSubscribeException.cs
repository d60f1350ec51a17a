using System;

namespace TTServiceLib
{
    /// <summary>A real-time subscription the broker refused; TTService.DataSubscribe throws it to the client.</summary>
    [Serializable]
    public class TTSubscribeException : Exception
    {
        public TTSubscribeException(string message) : base(message) { }
        protected TTSubscribeException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
