// The contract between the LMAX server (054, LMAXServer.dll), its proxy (009) and the trading
// plug-in (045). No part holds it; it is written from their calls. The server runs in another
// process and is reached through .NET Remoting, so the data types are [Serializable].
using System;

namespace LMAX.Common
{
    public enum ConnectionState { LoggedOut, LoggingIn, LoggedIn, Reconnecting, Terminating }

    public delegate void ConnectionStateChangedHandler(ConnectionState _old_state, ConnectionState _new_state);
    public delegate void ItemsHandler<T>(params T[] _items);
    public delegate void RTHandler(params RTTick[] data);

    public interface ILMAXServerAccessor : IDisposable
    {
        ILMAXServer Server(LoginParams _params);
        ILMAXServer DefaultServer { get; }
    }

    public interface ILMAXServer : IDisposable
    {
        IConnector Connection { get; }
        ITrading Trading { get; }
        ITradingData TradingData { get; }
        ISymbology Symbology { get; }
        ISymbolFinder SymbolFinder { get; }
    }

    public interface IConnector
    {
        /// <summary>Logs in with these parameters; failures throw LMAXException.</summary>
        void Login(LoginParams _params);
        /// <summary>Logs in with the server's own parameters unless already logged in.</summary>
        void AccureLogin();
        void Logout();
        bool IsLoggedIn { get; }
        string LoggedInUserName { get; }
        ConnectionState State { get; }
        event ConnectionStateChangedHandler ConnectionStateChanged;
    }

    public interface ITrading
    {
        /// <summary>Returns the broker id of the order (see Utils.OrderID2String).</summary>
        string PlaceOrder(OrderPlaceParams _params);
        void CancelOrder(string _id);
    }

    public interface ITradingItems<T>
    {
        T[] Items { get; }
        event ItemsHandler<T> Added;
        event ItemsHandler<T> Changed;
        event ItemsHandler<T> Deleted;
    }

    public interface IAccounts : ITradingItems<Account> { }
    public interface IAccountBalance : ITradingItems<AccountBalance> { }
    public interface IPositions : ITradingItems<Position> { }
    public interface IOrders : ITradingItems<Order> { }

    public interface ITradingData
    {
        IAccounts Accounts { get; }
        IAccountBalance AccountBalance { get; }
        IPositions Positions { get; }
        IOrders Orders { get; }
    }

    public interface ISymbolFinder
    {
        /// <summary>Instrument.Empty when the name is unknown.</summary>
        Instrument GetByName(string _name);
    }

    public interface IRealTime
    {
        void SubscribeToRT(RTDataRequest _request, RTHandler _handler);
        void UnSubscribeFromRT(RTDataRequest _request, RTHandler _handler);
    }

    public interface ISymbology : ISymbolFinder
    {
        Instrument[] Items { get; }
        bool TryGetByID(string _id, out Instrument _instrument);
        IRealTime RT { get; }
    }

    /// <summary>True inside the server process, where the proxy must not start another server.</summary>
    public static class ServerSide
    {
        public static bool Value;
    }

    [Serializable]
    public class LMAXException : Exception
    {
        public LMAXException(string message) : base(message) { }
        protected LMAXException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
