using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;

namespace BugSlayerClientNET
{
  public partial class TextWriterTraceListenerExt
  {
    /// <summary>
    /// The line head the log reader expects: four hex digits of the thread id and the local time,
    /// "1A2B-13.12.2026/14:05:09.123 ".
    /// </summary>
    static string LineHead(DateTime _time)
    {
      return string.Format(CultureInfo.InvariantCulture, "{0:X4}-{1:dd.MM.yyyy/HH:mm:ss.fff} ",
        Thread.CurrentThread.ManagedThreadId & 0xFFFF, _time);
    }

    ////////////////////////////////////////////////////////////////
    private string makeLogLineNative(TraceEventCache eventCache, TraceEventType eventType, string message)
    {
      DateTime time = eventCache != null ? eventCache.DateTime.ToLocalTime() : DateTime.Now;
      return LineHead(time) + message;
    }

    ////////////////////////////////////////////////////////////////
    /// <summary>Writes each record as "CODE-" + line head + record, and flushes so that readers see it.</summary>
    private void TraceTradingActivity_(string _type, List<String> _records)
    {
      lock (this)
      {
        CheckSizeExceed();
        foreach (String record in _records)
          Writer.WriteLine(_type + "-" + LineHead(DateTime.Now) + record);
        Writer.Flush();
      }
    }
  }
}
