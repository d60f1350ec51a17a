/*
 * Trace listener that appends events to a UTF-8 file, either as one native-format line from
 * makeLogLineNative or in the header, message and footer layout. It rolls over to a numbered file
 * once the current file passes the size limit. CheckSizeExceed runs before every event.
 * Trading-activity entries pass to TraceTradingActivity_ only after EnableTALog. The constructor
 * allocates a native TradingActivityHash, which ReleaseResources destroys and frees. The switches
 * marked static are shared by every instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;

namespace BugSlayerClientNET
{
  public partial class TextWriterTraceListenerExt : System.Diagnostics.TextWriterTraceListener
  {
    /// <summary>
    /// Static, so EnableTALog on any instance turns trading-activity logging on for all of them.
    /// </summary>
    static bool m_UseTALog               = false;
    /// <summary>
    /// 100 * 1024 * 1024 = 104,857,600 bytes.
    /// </summary>
    static int  MaxLogFileSize           = 100 * 1024 * 1024;       //unit: byte  100M size
    /// <summary>
    /// Static, so rollover numbering is shared: a second listener that rolls over continues from
    /// the first one's number.
    /// </summary>
    static int  m_BackupIndex            = 0;

    /// <summary>
    /// Static, so the flag passed to the most recently constructed instance governs all instances.
    /// </summary>
    static bool m_isTraceNativeFormat    = true;

    private string m_fileName;
    /// <summary>
    /// Length of the path given to the constructor. CheckSizeExceed cuts the current name back to
    /// this length minus four.
    /// </summary>
    private int m_nameSize;
    private unsafe trading_activity_log.TradingActivityHash* m_hash_updater;

    public unsafe TextWriterTraceListenerExt(string _path, [MarshalAs( UnmanagedType.U1 )] bool isTraceNativeFormat)
      : base()
    {
      bool OkSt=false;
      try
      {
        // Callstack is switched on here, so every native-format event gets a Callstack line.
        TraceOutputOptions = TraceOptions.DateTime | TraceOptions.ProcessId | TraceOptions.ThreadId | TraceOptions.Callstack;
        m_fileName = _path;
        m_nameSize = _path.Length;

        m_isTraceNativeFormat = isTraceNativeFormat;
        // Opened in append mode, so an existing log keeps its content.
        // The log format ends lines with CRLF, whatever the platform's NewLine is.
        Writer = new System.IO.StreamWriter( m_fileName, true, System.Text.Encoding.UTF8 ) { NewLine = "\r\n" };

        // Raw memory sized for the hash; a null result leaves m_hash_updater null, and nothing is
        // constructed in it.
        var ptr = NativeModule.@new((ulong)sizeof(trading_activity_log.TradingActivityHash));

       {
        bool OkStNew = false;
         try
          {
          m_hash_updater = ptr == (void*)0
            ? (trading_activity_log.TradingActivityHash*) 0 
            : NativeModule.ConstructTradingActivityHash(
              (trading_activity_log.TradingActivityHash*) ptr
              );
          OkStNew = true;
          }
          finally
          {
           // If constructing the hash throws, the raw block is freed before the exception
           // continues.
           if (false == OkStNew)
              NativeModule.delete( ptr );
          }
        }
        OkSt = true;
      }
      finally
      {
       // Any failure above disposes the base listener before the exception leaves the constructor.
       if (OkSt == false)
        base.Dispose(true);
      }
    }


    /// <summary>
    /// The writer is flushed and closed first; the native hash is then destroyed and its memory
    /// freed.
    /// </summary>
    private unsafe void ReleaseResources()
    {
      Writer.Flush();
      Writer.Close();


      {
        var ptr = m_hash_updater;
        if (ptr != (void*) 0)
        {

          NativeModule.DestructTradingActivityHash( ptr );
          NativeModule.delete( ptr );
        }

        // Nulling the pointer makes a later call skip the native release.
        m_hash_updater = (trading_activity_log.TradingActivityHash*) 0;
      }
    }

    bool IsEnabled(TraceOptions opts)
    {
      // True when any of the requested bits is set.
      return ( TraceOutputOptions & opts ) != 0;
    }


    ////////////////////////////////////////////////////////////////
    public void TraceTradingActivity(string _type, ITALogObject _p1)
    {
      // Dropped silently while logging is off or the type is null or empty; _p1 is not touched in
      // that case.
      if ( false == m_UseTALog || String.IsNullOrEmpty( _type ) )
        return;

      List<String> err = new List<String>();
      err.Add( _p1.ToTALog() );

      TraceTradingActivity_( _type, err );

    }

    ////////////////////////////////////////////////////////////////
    public void TraceTradingActivityStr(string _type, string _msg)
    {
      if ( false == m_UseTALog || String.IsNullOrEmpty( _type ) )
        return;

      List<String> err = new List<String>();
      err.Add( _msg );

      TraceTradingActivity_( _type, err );
    }

    ////////////////////////////////////////////////////////////////
    public void EnableTALog()
    {
      m_UseTALog = true;
    }


    ////////////////////////////////////////////////////////////////
    public override void TraceEvent(TraceEventCache eventCache, String source, TraceEventType eventType, int id)
    {
      // The size check runs before the filter, so even a filtered-out event can trigger a
      // rollover.
      CheckSizeExceed();

      // With no filter, every event is written.
      if ( Filter == null || Filter.ShouldTrace( eventCache, source, eventType, id, null, null, null, null ) )
      {

        if ( m_isTraceNativeFormat )
        {
          // Native format returns early and writes no header or footer.
          WriteAsNativeFormat( eventCache, eventType, "" );
          return;
        }

        WriteHeader( source, eventType, id );
        WriteFooter( eventCache, eventType );
      }
    }

    ////////////////////////////////////////////////////////////////
    public override void TraceEvent(TraceEventCache eventCache, String source, TraceEventType eventType, int id, String message)
    {
      CheckSizeExceed();

      if ( Filter == null || Filter.ShouldTrace( eventCache, source, eventType, id, message, null, null, null ) )
      {
        if ( m_isTraceNativeFormat )
        {
          WriteAsNativeFormat( eventCache, eventType, message );
          return;
        }

        WriteHeader( source, eventType, id );
        // The message follows the header on the same line, for example "app Information: 3 :
        // text".
        WriteLine( message );

        WriteFooter( eventCache, eventType );
      }
    }

    ////////////////////////////////////////////////////////////////
    public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string _format, params object[] _objs)
    {
      // Formatting runs before the filter is consulted. With no argument array the format is the
      // message itself and is written as it is; a null format with arguments throws here.
      TraceEvent( eventCache, source, eventType, id, _objs == null ? _format : string.Format( _format, _objs ) );
    }


    ////////////////////////////////////////////////////////////////
    private void WriteAsNativeFormat(TraceEventCache eventCache, TraceEventType eventType, string message)
    {
      string str = makeLogLineNative(eventCache, eventType, message);

      WriteLine( str );

      if ( null != eventCache )
      {
        // Indents the call stack one level under the log line.
        IndentLevel++;

        // Error events always get a call stack, whatever the options.
        if ( IsEnabled( TraceOptions.Callstack ) || ( eventType == TraceEventType.Error ) )
          WriteLine( "Callstack=" + eventCache.Callstack );

        IndentLevel--;
      }
    }


    ////////////////////////////////////////////////////////////////
    private void WriteFooter(TraceEventCache eventCache, TraceEventType eventType)
    {
      if ( null != eventCache )
      {
        IndentLevel++;

        if ( IsEnabled( TraceOptions.ProcessId ) )
          WriteLine( "ProcessId=" + eventCache.ProcessId );

        if ( IsEnabled( TraceOptions.LogicalOperationStack ) )
        {
          Write( "LogicalOperationStack=" );
          // Copying a Stack reverses it, so the loop prints the outermost operation first:
          // starting A and then B prints "A, B".
          Stack operationStack = new Stack( eventCache.LogicalOperationStack );
          bool first = true;
          foreach ( object obj in operationStack )
          {
            if ( !first )
            {
              Write( ", " );
            }
            else
            {
              first = false;
            }
            Write( obj.ToString() );
          }
          WriteLine( String.Empty );
        }
        if ( IsEnabled( TraceOptions.ThreadId ) )
          WriteLine( "ThreadId=" + eventCache.ThreadId );

        if ( IsEnabled( TraceOptions.DateTime ) )
          WriteLine( "DateTime=" + eventCache.DateTime.ToLocalTime().ToString( "o", CultureInfo.InvariantCulture ) );

        if ( IsEnabled( TraceOptions.Timestamp ) )
          WriteLine( "Timestamp=" + eventCache.Timestamp );

        if ( IsEnabled( TraceOptions.Callstack ) || ( eventType == TraceEventType.Error ) )
          WriteLine( "Callstack=" + eventCache.Callstack );

        IndentLevel--;
      }
    }

    ////////////////////////////////////////////////////////////////
    private void WriteHeader(string source, TraceEventType eventType, int id)
    {
      Write(String.Format(CultureInfo.InvariantCulture, "{0} {1}: {2} : ", new object[] { source, eventType.ToString(), id.ToString(CultureInfo.InvariantCulture) }));
    }

    ////////////////////////////////////////////////////////////////
    private void CheckSizeExceed()
    {
      Exception exc=null;
      try
      {
        System.IO.FileInfo fi = new System.IO.FileInfo(m_fileName);

        // Example: for "C:\logs\app.txt" (15 characters), the first rollover removes from index 11
        // and opens "C:\logs\app1.txt". The next one opens "app2.txt", because m_nameSize still
        // holds the original length.
        if (fi.Exists && fi.Length > TextWriterTraceListenerExt.MaxLogFileSize)
        {
          m_fileName = m_fileName.Remove(m_nameSize - 4);
            
          TextWriterTraceListenerExt.m_BackupIndex = TextWriterTraceListenerExt.m_BackupIndex + 1;

          m_fileName = m_fileName + TextWriterTraceListenerExt.m_BackupIndex.ToString() + ".txt";
          // Opened in append mode; if that numbered file is already over the limit, the next event
          // rolls on to the next number.
          Writer = new System.IO.StreamWriter( m_fileName, true, System.Text.Encoding.UTF8 ) { NewLine = "\r\n" };
        }
      }
      catch ( Exception __exc )
      {
        exc = __exc;
      }
      // The failure is reported through Trace.TraceError, and the event is still written to the
      // current writer.
      if (null != exc)
      System.Diagnostics.Trace.TraceError( "TextWriterTraceListenerExt::CheckSizeExceed exc: " + exc.Message );
    }

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions] 
    protected override void Dispose([MarshalAs( UnmanagedType.U1 )] bool disposing)
    {
      // On explicit disposal the file and native hash are released, and base.Dispose still runs if
      // that release throws. Otherwise only the base class is disposed.
      if ( disposing)
      {
        try
        {
          ReleaseResources();
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
        base.Dispose(false);
    }
  }
}
