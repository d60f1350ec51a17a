using System;

namespace DormeMex
{
    /// <summary>Raised by a window's Verifying check when its data can't be saved or run.</summary>
    public class VerifyingException : Exception
    {
        public VerifyingException(string _message) : base(_message) { }
    }

    /// <summary>WSPLoadEvent data: whether a workspace has just been loaded.</summary>
    public class WSPEventInfo
    {
        public WSPEventInfo(bool _isWSPLoaded) { IsWSPLoaded = _isWSPLoaded; }
        public bool IsWSPLoaded { get; private set; }
    }
}
