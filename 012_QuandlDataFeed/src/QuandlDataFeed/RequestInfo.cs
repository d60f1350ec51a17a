/*
 * Shared sentinel values that mark a request id, field or resolution as invalid.
 */
namespace QuandlDataFeed {
	public static class RequestInfo {
		public const int INVALID_REQUEST_ID = -1;
		public const int INVALID_FIELD = 0;
		public const int INVALID_RESOLUTION = 0;
	}
}
