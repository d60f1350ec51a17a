using System;
using IxteTo.DataFeeds;

namespace QuandlServerProxy
{
	/// <summary>
	/// Typed clone alongside the untyped System.ICloneable, which implementers must provide as
	/// well.
	/// </summary>
	public interface ICloneable<T> : System.ICloneable
	{
		T Clone();
	}

	/// <summary>
	/// Data feed connection state enum.
	/// </summary>
	public enum ConnectionState
	{
		/// <summary>
		/// Disconnected state.
		/// </summary>
		Disconnected = 1,
		/// <summary>
		/// Connecting state.
		/// </summary>
		Connecting = 2,
		/// <summary>
		/// Re-connecting state.
		/// </summary>
		ReConnecting = 4,
		/// <summary>
		/// Connected state.
		/// </summary>
		Connected = 8
	};

	/// <summary>
	/// Requested price field.
	/// </summary>
	public enum FieldType
	{
		/// <summary>
		/// Values are single bits and may be combined as flags.
		/// </summary>
		Bid = 1,
		Trade = 2,
		Ask = 4
	};

	/// <summary>
	/// Connection state changed notification
	/// </summary>
	public delegate void TConnectionStateChanged(
		ConnectionState _old_state, ConnectionState _new_state, string message);

	/// <summary>
	/// Connection/Activation to IServerAPI*(cpp) interface.
	/// </summary>
	public interface IConnector
	{
		/// <summary>
		/// Connect
		/// </summary>
		void Connect(LoginParams loginParam);
		/// <summary>
		/// Disconnect
		/// </summary>
		void Disconnect();
		/// <summary>
		/// Returns current connection state.
		/// </summary>
		ConnectionState State { get; }
		/// <summary>
		/// Connection state changed notification.
		/// </summary>
		event TConnectionStateChanged ConnectionStateChanged;
	}

	/// <summary>
	/// Result notification.
	/// </summary>
	public delegate void TOnResult(byte[] data, int Id, bool isComplete, bool hazError, string error);

	/// <summary>
	/// Symbol lookup and history access; list and history results arrive as byte arrays through
	/// TOnResult, tagged with the caller's id.
	/// </summary>
	public interface IMarketData
	{
		/// <summary>
		/// Get exchange list.
		/// </summary>
		string[] ExchangesList(out bool hazError, out string error);
		/// <summary>
		/// Call for finding symbol list notification.
		/// </summary>
		void AdviseSymbolList(int id, byte[] findInfo, TOnResult _sink, IntPtr owner);
		/// <summary>
		/// Break notification from new symbol list.
		/// </summary>
		void UnAdviseSymbolList(int id);
		/// <summary>
		/// Break all notifications from new symbol list.
		/// </summary>
		void UnAdviseSymbolList();
		/// <summary>
		/// Call for getting symbol info.
		/// </summary>
		SymbolInfoHelper GetSymbolInfo(string name, string exchange, out bool hazError, out string error);
		/// <summary>
		/// Call for data history notification.
		/// </summary>
		void AdviseHistory(HDataRequest _params, TOnResult _sink);
		/// <summary>
		/// Break notification from history data.
		/// </summary>
		void UnAdviseHistory(HDataRequest _params, TOnResult _sink);
        /// <summary>
        /// Categories this feed can answer for.
        /// </summary>
        SymbolCategory[] GetCategoriesSupported();
	}

	/// <summary>
	/// Root service handle; disposing it releases the caller's share of the server.
	/// </summary>
	public interface IQuandlServer
		: System.IDisposable
	{
		ISettings Settings { get; }
		IConnector Connection { get; }

		IMarketData MarketData { get; }
	}

	/// <summary>
	/// Entry point loaded from the server assembly; hands out one server per login or a default
	/// one.
	/// </summary>
	public interface IServerAccessor : System.IDisposable
	{
		IQuandlServer Server(LoginParams pluginParams);

		IQuandlServer DefaultServer { get; }
	}

	internal interface IActivator : System.IDisposable
	{
		IQuandlServer Server { get; }
	}

    public interface ISettings
    {
		/// <summary>
		/// Returns false and sets error when settings cannot be read.
		/// </summary>
		bool ShowProperties(out SettingsDataFeed settings, out string error);

	    void SetProperties(SettingsDataFeed settings);
    }
}
