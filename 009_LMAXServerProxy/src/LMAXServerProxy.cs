// suppressed warnings for naming conventions of other languages
#pragma warning disable 3002
#pragma warning disable 3001
#pragma warning disable 3009
#pragma warning disable 1634
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

using System;
using System.Collections.Generic;
using System.Linq;

/*
 usage example:

using( LMAXServerProxy proxy  = new LMAXServerProxy() ) {
    do something with the proxy
        proxy.Service.LogIn( url, login, password );
        proxy.Service.Subscribe()....  ; 
}
  */

namespace LMAX.Server.Proxy
{

[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
[System.Runtime.InteropServices.Guid( "4783945E-F82E-429A-BBAC-B4949BF89E92" )]
[System.Runtime.InteropServices.ProgId( "LMAX.ServerProxy.1" )]
public sealed class LMAXCOMServerProxy : ILMAXServerProxy
{
    private readonly LMAXServerProxy m_proxy = new LMAXServerProxy( null, false );
    private volatile bool disposed = false;

    public void Login( String _url, String _user_name, String _password, int _product_type ) {
            SProxy.Service.Connection.Login( new LMAX.Common.LoginParams
                ( 
                    _url, _user_name, _password, (Com.Lmax.Api.ProductType) _product_type
                )
            );
    }

    public bool IsLoggedIn {
        get {
            return SProxy.Service.Connection.IsLoggedIn;
        }
    }

    public void Logout() {
        if( null != m_proxy ) m_proxy.Service.Connection.Logout();
    }

    public void Dispose() {
        if ( disposed )
            return;

        disposed = true;
        if ( null != m_proxy ) m_proxy.Dispose();
    }

    public void Destroy() {
        Dispose();
    }

    public void AccureLogin() {
        SProxy.Service.Connection.AccureLogin();
    }

    public string LoggedInUserName {
        get { return SProxy.Service.Connection.LoggedInUserName; }
    }

    /// <summary>
    /// Prevent null reference exceptions in client apps 
    /// when invoking Dispose method after client app crash
    /// </summary>
    private LMAXServerProxy SProxy { get { return m_proxy; } }
}

[System.Runtime.InteropServices.ComVisible( false )]
public sealed class LMAXServerProxy : IDisposable
{
    static LMAXServerProxy() {
        if ( LMAX.Common.ServerSide.Value )
            return;

        BugSlayerClientNET.BSClientNET.Activate();

        using ( Activator.Instance() ) {
            /* initialize server instance and reference counter in scope */
        }
    }

    public static void Activate() {
        /*
         * To ensure static initializer invoked - and server is loaded
         */
    }

    public LMAXServerProxy() : this( null ) { /**/ }

    public LMAXServerProxy( LMAX.Common.LoginParams _params ) : this( _params, true ) { /**/ }

    public LMAXServerProxy( LMAX.Common.LoginParams _params, bool _accure_login )
        : this( Activator.Instance( _params ), _accure_login )
    { /**/ }
        

    private readonly IActivator m_activator;
    private LMAXServerProxyImpl m_proxy;
    private readonly bool m_login_accured;
    private string m_logout_reason;

    private LMAXServerProxy( IActivator _activator, bool _accure_login )
    {
        System.Diagnostics.Trace.TraceInformation( "instance {0} creating...", GetHashCode() );

        m_activator = _activator;
        m_proxy = new LMAXServerProxyImpl( m_activator );

        if ( _accure_login ) {
            try {
                Service.Connection.AccureLogin();
                m_login_accured = true;
            }
            catch ( LMAX.Common.LMAXException e ) {
                m_logout_reason = e.Message;
            }
            catch ( Exception e ) {
                System.Diagnostics.Trace.TraceError( e.ToString() );
                Dispose();
                throw;
            }
        }

        System.Diagnostics.Trace.TraceInformation( "instance {0} created...", GetHashCode() );
    }

    public string LogoutReason { get { return m_logout_reason; } }

    public LMAX.Common.ILMAXServer Service { get { return m_proxy; } }

    private volatile bool disposed;

    public void Dispose() {
        if ( disposed )
            return;

        disposed = true;

        System.Diagnostics.Trace.TraceInformation( "instance {0} disposed.", GetHashCode() );

        if ( !ReferenceEquals( null, m_proxy ) ) {
            if ( m_login_accured )
                m_proxy.Connection.Logout();

            m_proxy.Dispose();
        }

        m_proxy = null;

        if ( !ReferenceEquals( null, m_activator ) )
            m_activator.Dispose();

        GC.SuppressFinalize( this );
    }

    sealed class LMAXServerProxyImpl : LMAX.Common.ILMAXServer, IDisposable
    {
        private readonly IActivator m_activator;
        private LMAX.Common.ILMAXServer m_ServerImpl;
        private volatile bool disposed = false;

        public LMAXServerProxyImpl( IActivator _activator ) {
            m_activator = _activator;
            m_ServerImpl = m_activator.Server;
        }

        private LMAX.Common.ILMAXServer Impl { get { return m_ServerImpl; } }

        public void Dispose() {
            if ( disposed )
                return;

            disposed = true;
            if ( null != m_sym_fndr_cache )
                m_sym_fndr_cache.Dispose();
        }

        #region ILMAXServer Members

        public LMAX.Common.IConnector Connection { get { return Impl.Connection; } }

        public LMAX.Common.ITrading Trading { get { return Impl.Trading; } }

        public LMAX.Common.ITradingData TradingData { get { return Impl.TradingData; } }

        public LMAX.Common.ISymbology Symbology { get { return Impl.Symbology; } }

        private SymbolFinderCache m_sym_fndr_cache;

        public LMAX.Common.ISymbolFinder SymbolFinder {
            get {
                return m_sym_fndr_cache ?? ( m_sym_fndr_cache = new SymbolFinderCache( Impl ) );
            }
        }

        sealed class SymbolFinderCache : LMAX.Common.Utils.MarshalByRefObjectInfiniteLifeTime, LMAX.Common.ISymbolFinder, IDisposable
        {
            private readonly LMAX.Common.ILMAXServer m_impl;
            private Dictionary< string, LMAX.Common.Instrument > m_cache;
            private volatile bool disposed = false;

            public SymbolFinderCache( LMAX.Common.ILMAXServer impl ) {
                m_impl = impl;
                m_impl.Connection.ConnectionStateChanged += Connection_ConnectionStateChanged;
            }

            public void Connection_ConnectionStateChanged( LMAX.Common.ConnectionState _old_state, LMAX.Common.ConnectionState _new_state ) {
                switch ( _new_state ) {
                    case LMAX.Common.ConnectionState.Terminating: {
                        lock ( this ) {
                            if ( null != m_cache )
                                m_cache.Clear();
                        }
                    }break;
                }
            }
        #region ISymbolFinder Members

            public LMAX.Common.Instrument GetByName( string _name ) {
                if( disposed )
                    throw new ObjectDisposedException( "SymbolFinderCache" );

                lock ( this ) {
                    if ( m_cache == null || m_cache.Count == 0 )
                        m_cache = m_impl.Symbology.Items
                            .ToDictionary( _1 => _1.Name );

                    LMAX.Common.Instrument instrument;

                    if ( m_cache.TryGetValue( _name, out instrument ) )
                        return instrument;

                    return LMAX.Common.Instrument.Empty;
                }
            }

        #endregion

            public void Dispose() {
                if ( disposed )
                    return;

                disposed = true;
                m_impl.Connection.ConnectionStateChanged -= Connection_ConnectionStateChanged;
            }
        }
        #endregion
    }
}

[System.Diagnostics.DebuggerNonUserCode]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal class Resource {
    private static System.Resources.ResourceManager resourceMan;
    private static System.Globalization.CultureInfo resourceCulture;

    internal Resource() {}

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static System.Resources.ResourceManager ResourceManager {
        get {
            if (object.ReferenceEquals(resourceMan, null)) {
                System.Resources.ResourceManager temp = new System.Resources.ResourceManager("LMAX.Server.Proxy.Resource", typeof(Resource).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture {
        get { return resourceCulture; }
        set { resourceCulture = value; }
    }

    internal static string LMAXServerProxy_dll {
        get {
            return ResourceManager.GetString("LMAXServerProxy_dll", resourceCulture);
        }
    }
}

interface IActivator : IDisposable
{
    LMAX.Common.ILMAXServer Server { get; }
}

internal class Activator : IActivator
{
    static Activator()
    {
        s_root_dir = new System.IO.FileInfo( System.Reflection.Assembly.GetExecutingAssembly().Location ).DirectoryName + "/";

        System.AppDomain.CurrentDomain.ProcessExit += ( _s, _ea ) => {
            System.Diagnostics.Trace.TraceInformation( "AppDomain.CurrentDomain.ProcessExit" );
            if ( !ReferenceEquals( null, m_activator ) )
                m_activator.Dispose();
            m_activator = null;
            Release();
            Terminate();
        };

        System.AppDomain.CurrentDomain.DomainUnload += ( _s, _ea ) => {
            System.Diagnostics.Trace.TraceInformation( "AppDomain.CurrentDomain.DomainUnload" );
        };

        AddRef();
    }

    private LMAX.Common.ILMAXServer m_server;
    private readonly LMAX.Common.LoginParams m_params;

    private Activator( LMAX.Common.LoginParams _params )
    {
        m_params = _params;
        AddRef();
        m_activator = this;
    }

    private volatile bool disposed = false;

    public void Dispose()
    {
        System.Diagnostics.Trace.TraceInformation( "Activator.Dispose disposed=" + disposed );

        if ( disposed )
            return;

        disposed = true;

        try {
            if ( !ReferenceEquals( null, m_server ) ) {
                System.Diagnostics.Trace.TraceInformation( "m_server.Dispose()" );
                m_server.Dispose();
            }
            m_server = null;
        }
        catch ( Exception e ) {
            System.Diagnostics.Trace.TraceError( e.Message );
        }

        bool release = Release();
        System.Diagnostics.Trace.TraceInformation( "Activator.Dispose END Release() return " + release );
    }

    #region Lifecycle methods

    static object s_com_server;
    static int s_cnt;

    public static Activator Instance()
    {
        return Instance( null );
    }

    public static Activator Instance( LMAX.Common.LoginParams _params )
    {
        return new Activator( _params );
    }

    private static LMAX.Common.ILMAXServerAccessor m_accessor;
    private static IActivator m_activator;

    static void AddRef() {
        lock ( typeof( Activator) ) {
            if ( s_cnt++ == 0 )
                CreateServer();
        }
    }

    static bool Release() {
        lock ( typeof( Activator) ) {
            if ( --s_cnt == 0 ) {
                Terminate();
                return true;
            }
        }

        return false;
    }

    #endregion

    public LMAX.Common.ILMAXServer Server {
        get {
            lock ( this ) {
                if ( ReferenceEquals( null, m_server ) )
                    m_server = null == m_params ? m_accessor.DefaultServer : m_accessor.Server( m_params );
                return m_server;
            }
        }
    }

    private static readonly string s_root_dir;
    private static string RootDir { get { return s_root_dir; } }

    private static void configure_net_remoting()
    {
        string port_name = ((ILMAXServerHost)s_com_server).PortName;

        System.IO.FileInfo cfg_file = LMAX.Common.Utils.CreateClientCfgFile( string.Format( Resource.LMAXServerProxy_dll, Guid.NewGuid(), Guid.NewGuid(), port_name ) );
        try {
            System.Runtime.Remoting.RemotingConfiguration.Configure( cfg_file.FullName, false );
        }
        catch ( Exception e ) {
            System.Diagnostics.Trace.Fail( e.ToString() );
            try {
                cfg_file.Delete();
            }
            catch {
            }
            throw;
        }
    }

    private static void CreateServer()
    {
        /* First create from COM-server */
        System.Diagnostics.Trace.TraceInformation( "Start creating server" );

        s_com_server = System.Activator.CreateInstance( Type.GetTypeFromCLSID( new Guid( "f9ffee4a-3ec9-47a8-a049-165461190d1d" ) ) );

        /* then configure .NET remoting channels *
         * client -> marshal-proxy -> CLR-Channel-Proxy -> .NET remoting -> con-sink -> COM-server
         */
        configure_net_remoting();

        /* Last create server */
        m_accessor = (LMAX.Common.ILMAXServerAccessor)System.Activator.CreateInstanceFrom( RootDir + "LMAXServer.dll", "LMAX.Server.CoreAccessor" ).Unwrap();
        System.Diagnostics.Trace.TraceInformation( "Finish creating server" );
    }

    private static void Terminate() {
        System.Diagnostics.Trace.TraceInformation( "Start terminating server" );

        try {
            if ( !ReferenceEquals( null, m_accessor ) )
                m_accessor.Dispose();
            m_accessor = null;

            if ( !ReferenceEquals( null, s_com_server ) )
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject( s_com_server );
            s_com_server = null;
        }
        catch ( Exception e ) {
            System.Diagnostics.Trace.TraceWarning( e.Message );
        }

        System.Diagnostics.Trace.TraceInformation( "Finish terminating server" );
    }
}
}

[System.Runtime.InteropServices.ComImport]
[System.Runtime.InteropServices.Guid( "a6bb8068-164e-4d09-bdc6-a3da5fc4108a" )]
interface ILMAXServerHost
{
    [System.Runtime.InteropServices.DispId( 1 )]
    string PortName {
        [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.InternalCall )]
        [return: System.Runtime.InteropServices.MarshalAs( System.Runtime.InteropServices.UnmanagedType.BStr )]
        get;
    }
}

namespace LMAX.Server.Proxy
{
/*
 * VBScript example:
 *
 * Dim proxy 
 * Set proxy = CreateObject( "LMAX.ServerProxy.1" )...
 * proxy.Login "http://localhost:8080", login, password, 1 
 * Function InitServer()
        if Not isLoggedIn(server) Then
            server.Login "http://localhost:8080", login, password, 1
        End if
        Set SecurityList = server.Symbology.Items
    End Function
 */

[System.Runtime.InteropServices.Guid( "1514BEE8-E1A7-4CFB-AECC-36DB01446DD6" )]
interface ILMAXServerProxy {
    [System.Runtime.InteropServices.DispId( 1 )]
    void Login( string _url, string _user_name, string _password, int _product_type );

    [System.Runtime.InteropServices.DispId( 3 )]
    bool IsLoggedIn { get; }

    [System.Runtime.InteropServices.DispId( 2 )]
    void Logout();

    [System.Runtime.InteropServices.DispId( 4 )]
    void Destroy();

    [System.Runtime.InteropServices.DispId( 5 )]
    void AccureLogin();

    [System.Runtime.InteropServices.DispId( 6 )]
    string LoggedInUserName { get; }
}
}

#pragma warning restore 3002
#pragma warning restore 3001
#pragma warning restore 3009
#pragma warning restore 1634
#pragma warning restore 1591
