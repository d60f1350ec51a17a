// Stand-in for the native half of this mixed-mode assembly: the C++ allocator (`new`/`delete`) and the
// trading-activity hash object that the native log writer kept beside each TA log. Only the native host
// used the hash; here it is a plain zeroed block that is allocated, constructed, destructed and freed.
using System;
using System.Runtime.InteropServices;

namespace trading_activity_log
{
  [StructLayout(LayoutKind.Sequential)]
  public struct TradingActivityHash
  {
    public ulong State;
  }
}

namespace BugSlayerClientNET
{
  internal static unsafe class NativeModule
  {
    public static void* @new(ulong size)
    {
      return (void*)Marshal.AllocHGlobal(new IntPtr((long)size));
    }

    public static void delete(void* ptr)
    {
      if (ptr != (void*)0)
        Marshal.FreeHGlobal((IntPtr)ptr);
    }

    public static trading_activity_log.TradingActivityHash* ConstructTradingActivityHash(trading_activity_log.TradingActivityHash* hash)
    {
      hash->State = 0;
      return hash;
    }

    public static void DestructTradingActivityHash(trading_activity_log.TradingActivityHash* hash)
    {
    }
  }
}
