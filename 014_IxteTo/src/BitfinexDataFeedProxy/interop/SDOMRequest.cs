namespace BitfinexDataFeedProxy.interop
{
	/// <summary>
	/// A market-depth request of the data-feed proxy's type library, as SDOMRequestData pairs it with its listener.
	/// </summary>
	public struct SDOMRequest
	{
	}

	/// <summary>
	/// The listener that receives the updates of a market-depth request.
	/// </summary>
	public interface ItsDOMListener
	{
	}
}
