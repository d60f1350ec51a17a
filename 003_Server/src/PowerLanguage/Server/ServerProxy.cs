/*
 * Client-side wrapper around a study server object loaded from a separate executable, which keeps
 * a local cache of studies in step with the server's change notifications. A static constructor
 * first creates a COM host object, reads its port name and configures .NET Remoting from a
 * temporary config file, and every instance shares that setup. Each instance then creates the
 * server, subscribes a callback channel to the server's four events, and can request a full
 * snapshot; applying that snapshot clears m_flag_tech_request_pending. Callbacks either run
 * directly on the thread that raised them or are queued through an active object. They then update
 * m_studies and forward to subscribers of EChanged, ETechQueryForChange, ECompiled and EOutput. A
 * timer pings the server every five seconds until Dispose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using PowerLanguage.Common;

using IxteTo.ActiveObject;

namespace PowerLanguage.Server
{
public class ServerProxy : IDisposable
  {
    /// <summary>
    /// Runs once before the type is first used. The rethrow turns a failed COM creation into a
    /// TypeInitializationException, and the type then stays unusable for the rest of the process.
    /// </summary>
    static ServerProxy()
    {
      try
      {
        // The CLSID used here is the same GUID as the one on the ISSHost interface declaration.
        Guid _iid = new Guid("e8cd0389-59d2-4ea7-a56a-2e1b59ca987c");
        Type _type = Type.GetTypeFromCLSID(_iid);
        s_ss_host_proxy = (ISSHost)Activator.CreateInstance(_type);
      }
      catch (Exception exc)
      {
        Trace.TraceError("[ServerProxy] Failed to create host dispatcher object. {0}", exc);
        throw;
      }

      // Remoting is configured only after the host object exists, because the config file needs
      // its PortName.
      _initialize_remoting();
    }

    /// <summary>
    /// The shorter constructors set every omitted flag to true. So new ServerProxy() requests data,
    /// routes callbacks through the active object and compiles on start.
    /// </summary>
    public ServerProxy()
      : this(true)
    {
    }

    public ServerProxy(bool request_data)
      : this(request_data, true)
    {
    }

    public ServerProxy(bool request_data, bool _in_main_thread_event_calls)
      : this(request_data, _in_main_thread_event_calls, true)
    {
    }

    /// <summary>
    /// Order matters here. The server must exist before compiling or subscribing, the channel must
    /// exist before RemoteProxyCallbackInit subscribes its methods, and the ping timer starts last.
    /// </summary>
    public ServerProxy(bool request_data, bool _in_main_thread_event_calls, bool compile_on_start)
    {
      _create_server_object();

      if (compile_on_start)
      {
        // for possible error related only to CompileOnStart server option
        try
        { 
          // Compiles only when the server did not already compile at start. Any exception from the
          // check or the compile is swallowed, so construction goes on.
          if(!CurrentServer.CompiledOnStart)
          {
            CurrentServer.Compile(null);
          }
        }
        catch (Exception)
        { 
        }
      }

      ICbChannel _cb_channel;
      // false selects DirectCallbackChannel, which runs handlers on whatever thread raised the
      // server event. true queues them through ActiveCallbackChannel.
      if (!_in_main_thread_event_calls)
        _cb_channel = new DirectCallbackChannel(this);
      else
        _cb_channel = new ActiveCallbackChannel(this);

      cm_channel = _cb_channel;

      RemoteProxyCallbackInit(request_data);

      m_techniques_exchanger = new TechniquesExchanger(this);

      // The first ping comes after 5000 ms and then every 5000 ms on a thread-pool thread, until
      // Dispose disposes the timer.
      tm_RequestServerTechs = new System.Threading.Timer(_request_server_techs, null,
        5000, 5000);
    }

    public void Add(IStudy _tech)
      {
      Add(new IStudy[] { _tech });
      }
      /// <summary>
      /// The single-item overloads wrap the argument in a one-element array and call these array
      /// overloads, which pass straight to the server. The local cache changes only when the server
      /// reports back through the callback channel.
      /// </summary>
      public void Add(params IStudy[] _tech)
      {
        CurrentServer.Add(_tech);
      }


      public void Delete(StudyID _study)
      {
      Delete(new StudyID[] { _study });
      }
      public virtual void Delete(params StudyID[] _study)
      {
        CurrentServer.Delete(_study);
      }


      public void Change(IStudy _tech)
      {
      Change(_tech, false);
      }
      /// <summary>
      /// _properties_only goes to the server together with a one-element array. Change(IStudy)
      /// passes false.
      /// </summary>
      public virtual void Change(IStudy _tech, bool _properties_only)
      {
        CurrentServer.Change(_properties_only, new IStudy[] { _tech });
      }
      public virtual void Change(params IStudy[] _tech)
      {
        CurrentServer.Change(_tech);
      }

      public string CurrentAssemblyPath
      {
        get
        {
          return CurrentServer.CurrentAssemblyPath;
        }
      }

      /// <summary>
      /// Collects each distinct reference string across all cached studies in first-seen order. For
      /// example, studies with references [A, B] and [B, C] give [A, B, C]. It locks this first and
      /// then m_studies.
      /// </summary>
      public string[] TotalTechReferences
      {
        get
        {
          lock (this)
          {
            List<string> _refs = new List<string>();
            lock (m_studies)
            {
              foreach (IStudy _study in m_studies.Values)
              {
                foreach (string _ref in _study.References)
                {
                  // IndexOf returns -1 when the string is absent, so only new strings are
                  // appended. The linear search makes the cost grow with the square of the
                  // reference count.
                  if (0 > _refs.IndexOf(_ref))
                    _refs.Add(_ref);
                }
              }
            }
            return _refs.ToArray();
          }
        }
      }

      public AssemblyCompileResults Compile(StudiesCompileParams _params)
      {
        return CurrentServer.Compile(_params);    
      }

      public void LazyCompile()
      {
        CurrentServer.LazyCompile();
      }
      /// <summary>
      /// Subscribes straight to the server's ECompile, so these handlers bypass the callback
      /// channel and the active object, unlike ECompiled.
      /// </summary>
      public event TCompileEvent OnCompiled
      {
        add
        {
          CurrentServer.ECompile += value;
        }
        remove
        {
          CurrentServer.ECompile -= value;
        }
      }

      public virtual bool Exist(StudyID _id)
      {
        lock (m_studies)
        {
          return m_studies.ContainsKey(_id);
        }
      }
      public virtual bool TryGet(StudyID _id, out IStudy _tech)
      {
        lock (m_studies)
        {
          return m_studies.TryGetValue(_id, out _tech);
        }
      }
      public IStudy this[StudyID _id]
      {
        get
        {
          return Technique(_id);
        }
      }
      /// <summary>
      /// Throws KeyNotFoundException when the ID is not cached. Exist or TryGet can check first.
      /// </summary>
      public virtual IStudy Technique(StudyID _id)
      {
        lock (m_studies)
        {
          return m_studies[_id];
        }
      }
      /// <summary>
      /// Returns a fresh array copied under the lock, so callers can iterate it while callbacks
      /// keep changing m_studies.
      /// </summary>
      public virtual IStudy[] Studies
      {
        get
        {
          lock (m_studies)
          {
            var _studies = new IStudy[m_studies.Values.Count];
            m_studies.Values.CopyTo(_studies, 0);
            return _studies;
          }
        }
      }
      /// <summary>
      /// Builds a snapshot the same way, keeping only studies whose IsCreatable is true.
      /// </summary>
      public IStudy[] CreatableStudies
      {
        get
        { 
          lock (m_studies)
          {
            var _studies = new List<IStudy>(m_studies.Count);

            _studies.AddRange(m_studies.Values.Where(study => study.IsCreatable));

            return _studies.ToArray();
          }
        }
      }

      public ITechniquesExchanger Exchanger => m_techniques_exchanger;

      public List<String> Obfuscators => CurrentServer.Obfuscators;

      public List<IStudy> ProtectTechniques(String _obf_name, List<IStudy> techniques, List<string> _func_names) {
        return CurrentServer.ProtectTechniques(_obf_name, techniques, _func_names);
      }
  
      /// <summary>
      /// Fills the client config template with two new GUIDs and the host's port, passes the text
      /// to CreateClientCfgFile and returns the FileInfo it gives back.
      /// </summary>
      private static FileInfo _create_client_cfg(string port)
      {  
        return PowerLanguage.Common.Utils.CreateClientCfgFile(
          String.Format(StringResources.ClientConfigTemplate(), Guid.NewGuid(), Guid.NewGuid(), port));
      }

      private static void _initialize_remoting()
      {
        var file = _create_client_cfg(s_ss_host_proxy.PortName);
        try
        {
          // Configure reads the file at once, so the file can be deleted right after. A
          // configuration failure only raises a Trace assertion, and the static constructor goes
          // on.
          RemotingConfiguration.Configure(file.FullName, false);
        }
        catch (Exception e)
        {
          Trace.Assert(false, e.ToString());
        }

        try
        {
          // Deletion errors are ignored, because the file is no longer read once remoting is
          // configured.
          file.Delete();
        }
        catch
        {
        }
      }

      /// <summary>
      /// Loads PowerLanguage.Studies.Server.exe from RootPath into the current AppDomain, creates
      /// PowerLanguage.Server.Factory there and uses the unwrapped object as the IStudyServer.
      /// </summary>
      private void _create_server_object()
      {
        string factory_path = PowerLanguage.Common.Utils.RootPath +
          @"\PowerLanguage.Studies.Server.exe";

        const string factory_type = "PowerLanguage.Server.Factory";

        ObjectHandle _server_factory_handle = Activator.CreateInstanceFrom(factory_path,
          factory_type);

        m_server = (IStudyServer)_server_factory_handle.Unwrap();
      }

      /// <summary>
      /// Detaches the channel first, then disposes the exchanger and the server, then clears
      /// m_server. Once m_server is null, further calls return early. If any step throws, the error
      /// is logged and m_server keeps its value.
      /// </summary>
      private void _reset_server_object()
      {
        if (object.ReferenceEquals(null, m_server))
          return;

        try
        {
          _on_dispose_cb_channel();

          m_techniques_exchanger.Dispose();

          ((IDisposable)m_server).Dispose();

          m_server = null;
        }
        catch (Exception exc)
        {
          Trace.TraceError(exc.ToString());
        }
      }

      /// <summary>
      /// Disposes the ping timer first, then releases the server through _reset_server_object.
      /// </summary>
      public void Dispose()
      {
        tm_RequestServerTechs?.Dispose();
        _reset_server_object();
      }

      /// <summary>
      /// Returns null after Dispose, so the members that forward to the server then throw
      /// NullReferenceException.
      /// </summary>
      private IStudyServer CurrentServer
      {
        get { return m_server; }
      }


      /// <summary>
      /// Lock-free subscription. Read the current delegate, combine it with value, and publish the
      /// result with CompareExchange only if the field still holds what was read; otherwise retry.
      /// For example, if another thread adds B between the read and the exchange, CompareExchange
      /// returns the list holding B, the check fails, and the loop recombines onto that list. The
      /// other three events and every remove use the same loop.
      /// </summary>
      public event TStudyChanged EChanged
      {
        add
        {
          TStudyChanged _old_fn = m_CUEChanged;
          TStudyChanged _new_fn, _check;
          do 
          {
            _new_fn = (TStudyChanged)Delegate.Combine(_old_fn, value);
            _check = _old_fn;
            _old_fn = Interlocked.CompareExchange(ref m_CUEChanged, _new_fn, _old_fn);
          } while(!object.ReferenceEquals(_check, _old_fn));
        }
        remove
        {
          TStudyChanged _old_fn = m_CUEChanged;
          TStudyChanged _new_fn, _check;
          do
          {
            _new_fn = (TStudyChanged)Delegate.Remove(_old_fn, value);
            _check = _old_fn;
            _old_fn = Interlocked.CompareExchange(ref m_CUEChanged, _new_fn, _old_fn);
          } while (!object.ReferenceEquals(_check, _old_fn));
        }
      }

      public event TQueryStudiesForChange ETechQueryForChange
      {
        add
        {
          TQueryStudiesForChange _old_fn = m_CUEQueryForChange;
          TQueryStudiesForChange _new_fn, _check;
          do
          {
            _new_fn = (TQueryStudiesForChange)Delegate.Combine(_old_fn, value);
            _check = _old_fn;
            _old_fn = Interlocked.CompareExchange(ref m_CUEQueryForChange, _new_fn, _old_fn);
          } while (!object.ReferenceEquals(_check, _old_fn));
        }
        remove
        {
          TQueryStudiesForChange _old_fn = m_CUEQueryForChange;
          TQueryStudiesForChange _new_fn, _check;
          do
          {
            _new_fn = (TQueryStudiesForChange)Delegate.Remove(_old_fn, value);
            _check = _old_fn;
            _old_fn = Interlocked.CompareExchange(ref m_CUEQueryForChange, _new_fn, _old_fn);
          } while (!object.ReferenceEquals(_check, _old_fn));
        }
      }

      public event TCompileEvent ECompiled
      {
        add
        {
          TCompileEvent _old_fn = m_CUECompile;
          TCompileEvent _new_fn, _check;
          do
          {
            _new_fn = (TCompileEvent)Delegate.Combine(_old_fn, value);
            _check = _old_fn;
            _old_fn = Interlocked.CompareExchange(ref m_CUECompile, _new_fn, _old_fn);
          } while (!object.ReferenceEquals(_check, _old_fn));
        }
        remove
        {
          TCompileEvent _old_fn = m_CUECompile;
          TCompileEvent _new_fn, _check;
          do
          {
            _new_fn = (TCompileEvent)Delegate.Remove(_old_fn, value);
            _check = _old_fn;
            _old_fn = Interlocked.CompareExchange(ref m_CUECompile, _new_fn, _old_fn);
          } while (!object.ReferenceEquals(_check, _old_fn));
        }
      }

      public event TOnOutput EOutput
      {
        add
        {
          TOnOutput _old_fn = m_CUEOutput;
          TOnOutput _new_fn, _check;
          do
          {
            _new_fn = (TOnOutput)Delegate.Combine(_old_fn, value);
            _check = _old_fn;
            _old_fn = Interlocked.CompareExchange(ref m_CUEOutput, _new_fn, _old_fn);
          } while (!object.ReferenceEquals(_check, _old_fn));
        }
        remove
        {
          TOnOutput _old_fn = m_CUEOutput;
          TOnOutput _new_fn, _check;
          do
          {
            _new_fn = (TOnOutput)Delegate.Remove(_old_fn, value);
            _check = _old_fn;
            _old_fn = Interlocked.CompareExchange(ref m_CUEOutput, _new_fn, _old_fn);
          } while (!object.ReferenceEquals(_check, _old_fn));
        }
      }

    /// <summary>
    /// Sends the lines to the server. EOutput subscribers are fed separately, from the server's
    /// EOutput event through the channel.
    /// </summary>
    public void Output(string[] _data)
      {
        m_server.Output(_data);
    }

      /// <summary>
      /// Exceptions from subscribers are swallowed. A handler that throws also stops the handlers
      /// after it in the invocation list.
      /// </summary>
      private void FireOnOutput(String[] _data)
      {
        try
        {
          if (!object.ReferenceEquals(null, m_CUEOutput))
            m_CUEOutput(_data);
        }
        catch // ignore any error
        {
        }
      }

      /// <summary>
      /// The flag is set before GetAll so that _on_event_cb_impl drops change batches that arrive
      /// before the snapshot. The snapshot comes through DoOnInitialAction, whose processing clears
      /// the flag.
      /// </summary>
      public void RequestTechs()
      {
        m_flag_tech_request_pending = true;
        CurrentServer.GetAll(cm_channel.DoOnInitialAction);
      }

      /// <summary>
      /// Subscribes all four channel methods to the server's events before the optional snapshot
      /// request.
      /// </summary>
      private void RemoteProxyCallbackInit(bool request_data)
      {
        CurrentServer.EChange += cm_channel.DoOnAction;
        CurrentServer.EQueryForChange += cm_channel.DoOnQueryForChange;
        CurrentServer.ECompile += cm_channel.DoOnCompile;
        CurrentServer.EOutput += cm_channel.DoOnOutput;

        if (request_data)
          RequestTechs();
      }

      /// <summary>
      /// Unsubscribes in the reverse order of RemoteProxyCallbackInit. Failures are logged, not
      /// thrown.
      /// </summary>
      private void _on_dispose_cb_channel()
      {
        try
        {
          CurrentServer.EOutput -= cm_channel.DoOnOutput;
          CurrentServer.ECompile -= cm_channel.DoOnCompile;
          CurrentServer.EQueryForChange -= cm_channel.DoOnQueryForChange;
          CurrentServer.EChange -= cm_channel.DoOnAction;
        }
        catch (Exception exc)
        {
          Trace.TraceError(exc.ToString());
        }
      }

      /// <summary>
      /// Blocks until the initial snapshot has been applied, sleeping 1 ms and calling
      /// Application.DoEvents on each pass so the calling thread's message queue keeps being
      /// processed. There is no timeout, and it returns at once when no request is pending.
      /// </summary>
      public void WaitForTechRequest()
      {
        while (m_flag_tech_request_pending)
        {
          Thread.Sleep(1);
          Application.DoEvents();
        }
      }
      #region



      /// <summary>
      /// Receives the server's events. Each implementation forwards to the proxy's
      /// _on_event_cb_impl, _on_query_for_change, _on_compile or FireOnOutput.
      /// </summary>
      public interface ICbChannel
      {
        void DoOnInitialAction(IStudy[] _techs, EStudyChangeAttributes _type);
        void DoOnAction(IStudy[] _techs, EStudyChangeAttributes _type);
        void DoOnQueryForChange(StudyID[] _studies, EStudyChangeAttributes _type, IAnswer4StudyChangeRequest _answer);
        void DoOnCompile(AssemblyCompileResults _final, AssemblyCompileResults _first);
        void DoOnOutput(string[] _data);
      }


      /// <summary>
      /// Calls the proxy at once, on the same thread that invoked the channel method.
      /// </summary>
      sealed class DirectCallbackChannel : MarshalByRefObjectInfiniteLifeTime, ICbChannel
      {
        public DirectCallbackChannel(ServerProxy that)
        {
          @this = that;
        }
        readonly ServerProxy @this;
        public void DoOnInitialAction(IStudy[] _techs, EStudyChangeAttributes _type)
        {
          @this._on_event_cb_impl(_techs, _type, true);
        }
        public void DoOnAction(IStudy[] _techs, EStudyChangeAttributes _type)
        {
          @this._on_event_cb_impl(_techs, _type, false);
        }
        public void DoOnQueryForChange(StudyID[] _studies, EStudyChangeAttributes _type, IAnswer4StudyChangeRequest _answer)
        {
          @this._on_query_for_change(_studies, _type, _answer);
        }
        public void DoOnCompile(AssemblyCompileResults _final, AssemblyCompileResults _first)
        {
          @this._on_compile(_final, _first);
        }
        public void DoOnOutput(String[] _data) {
          @this.FireOnOutput(_data);
        }
      }

      /// <summary>
      /// Queues change, compile and output callbacks with DoAsync on m_active, so the proxy's
      /// handlers run through the active object instead of on the calling thread.
      /// </summary>
      sealed class ActiveCallbackChannel : MarshalByRefObjectInfiniteLifeTime, ICbChannel
      {
        public ActiveCallbackChannel(ServerProxy that)
        {
          @this = that;
          m_active = new ActiveObjectOnWindowMessages(true);
        }
        readonly ServerProxy @this;
        readonly ActiveObjectOnWindowMessages m_active;
        public void DoOnInitialAction(IStudy[] _techs, EStudyChangeAttributes _type)
      {
          m_active.DoAsync(delegate() { @this._on_event_cb_impl(_techs, _type, true); });
      }
        public void DoOnAction(IStudy[] _techs, EStudyChangeAttributes _type)
        {
          m_active.DoAsync(delegate() { @this._on_event_cb_impl(_techs, _type, false); });
        }
        /// <summary>
        /// Unlike the other members, this one is not queued. Subscribers handle the request and its
        /// answer object before this call returns.
        /// </summary>
        public void DoOnQueryForChange(StudyID[] _studies, EStudyChangeAttributes _type, IAnswer4StudyChangeRequest _answer)
      {
          @this._on_query_for_change(_studies, _type, _answer);
        }
        public void DoOnCompile(AssemblyCompileResults _final, AssemblyCompileResults _first)
      {
          m_active.DoAsync(delegate() { @this._on_compile(_final, _first); });
        }
        public void DoOnOutput(String[] _data)
        {
          m_active.DoAsync(() => @this.FireOnOutput(_data));
        }
      }
      #endregion

    #region
    /// <summary>
    /// Applies one batch of server changes to m_studies and then notifies EChanged. initial=true
    /// marks the GetAll snapshot: the cache is cleared first and the pending flag is cleared after
    /// the batch is applied. While a snapshot is pending, non-initial batches are dropped without
    /// any notification.
    /// </summary>
    public void _on_event_cb_impl(IStudy[] _techs, EStudyChangeAttributes _type, bool initial)
    {
      try
      {
        if(!initial && m_flag_tech_request_pending)
          return;

        lock (m_studies)
        {
          if(initial)
            m_studies.Clear();

          // Any other change type leaves the cache untouched but still notifies subscribers.
          switch (_type)
          {
            case EStudyChangeAttributes.StudyState:
                // StudyState adds new entries. Add throws on an ID that is already cached, and the
                // outer catch then skips the rest of the batch and the EChanged notification.
                foreach (var _tech in _techs)
                  m_studies.Add(_tech.ID, _tech);
                  break;
            case EStudyChangeAttributes.StudyProperties:
                // StudyProperties updates cached studies in place with Assign, so existing object
                // references stay valid. An uncached ID throws KeyNotFoundException.
                foreach (var _tech in _techs)
                  m_studies[_tech.ID].Assign(_tech);
                  break;
            case EStudyChangeAttributes.StudyDelete:
                // StudyDelete removes entries by ID, and Remove ignores unknown IDs.
                foreach (var _tech in _techs)
                  m_studies.Remove(_tech.ID);

                  break;
          }

          if (initial)
            m_flag_tech_request_pending = false;
        }

        // Subscribers are called outside the m_studies lock, and the catch below swallows their
        // exceptions.
        if (!object.ReferenceEquals(null, m_CUEChanged))
          m_CUEChanged(_techs, _type);
      }
      catch // ignore any error
      {
      }
    }

    /// <summary>
    /// Passes the request and its answer object to ETechQueryForChange subscribers, ignoring their
    /// exceptions.
    /// </summary>
    public void _on_query_for_change(StudyID[] _studies, EStudyChangeAttributes _type, IAnswer4StudyChangeRequest _answer)
    {
      try
      {
        if (!object.ReferenceEquals(null, m_CUEQueryForChange))
          m_CUEQueryForChange(_studies, _type, _answer);
      }
      catch // ignore any error
      {
      }
    }

    /// <summary>
    /// Passes both compile results to ECompiled subscribers, ignoring their exceptions.
    /// </summary>
    public void _on_compile(AssemblyCompileResults _final, AssemblyCompileResults _first)
    {
      try
      {
        if (!object.ReferenceEquals(null, m_CUECompile))
          m_CUECompile(_final, _first);
      }
      catch // ignore any error
      {
      }
    }

    /// <summary>
    /// Timer callback. It pings the server with this process's ID and 5000 as the second argument,
    /// and a failed ping is only logged.
    /// </summary>
    private void _request_server_techs(object _state)
    {
      try
      {
        ((IStudyServerControl)CurrentServer).StudyServerPing(Process.GetCurrentProcess().Id, 5000);  
      }
      catch (Exception)
      {        
        Trace.TraceError("[CS] Can't connect to study server. It will be restarted.");
      }
    }
    #endregion

    private TechniquesExchanger m_techniques_exchanger;
    
    private IStudyServer m_server;
    
    /// <summary>
    /// Set once by the static constructor, and only its PortName is read.
    /// </summary>
    private static readonly ISSHost s_ss_host_proxy;

    private ICbChannel cm_channel;

    /// <summary>
    /// Subscriber lists for the four public events. They are written only through CompareExchange
    /// in the add and remove accessors.
    /// </summary>
    private TStudyChanged m_CUEChanged;
    private TQueryStudiesForChange m_CUEQueryForChange;
    private TCompileEvent m_CUECompile;
    private TOnOutput m_CUEOutput;

    /// <summary>
    /// Cache of studies keyed by ID. Every access locks this dictionary, and only _on_event_cb_impl
    /// changes it.
    /// </summary>
    private readonly Dictionary<StudyID, IStudy> m_studies = new Dictionary<StudyID, IStudy>();

    /// <summary>
    /// volatile because RequestTechs sets it, the callback path clears it and WaitForTechRequest
    /// polls it, possibly on different threads.
    /// </summary>
    private volatile bool m_flag_tech_request_pending = false;


    System.Threading.Timer tm_RequestServerTechs;
    }
}
