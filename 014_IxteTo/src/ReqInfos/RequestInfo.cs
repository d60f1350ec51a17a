/*
 * Defines sentinel constants for invalid request, field and resolution values, an advise kind
 * enum, and a struct pairing a DOM request with its listener.
 */
using BitfinexDataFeedProxy.interop;

namespace IxteTo.ReqInfos
{
    public enum AdviseType
    {
        RealTime,
        StatusLine,
        Dom
    }

	public static class RequestInfo
	{
		public const int INVALID_REQUEST_ID = -1;

		public const int INVALID_FIELD = 0;
		public const int INVALID_RESOLUTION = 0;
	}

	public struct SDOMRequestData
	{
		public SDOMRequest			m_Req;
		public ItsDOMListener		m_pSink;
	}
}
