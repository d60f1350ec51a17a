using System;
using System.IO;
using QuandlServerProxy;
using IxteTo.DataFeeds;

namespace IxteTo
{
    /// <summary>Runs a command on the thread the owner wants it on.</summary>
    public delegate void SyncCheckInvocation(Action command);

    /// <summary>
    /// Helpers shared by the feed's proxy, its server and its settings dialog: the symbol key of the
    /// caches, the bar conversions for the host's structures, and the remoting helpers.
    /// </summary>
    public static class Utils
    {
        /// <summary>A remoted object that lives as long as its process (no lease).</summary>
        public class MarshalByRefObjectInfiniteLifeTime : MarshalByRefObject
        {
            public override object InitializeLifetimeService()
            {
                return null;
            }
        }

        /// <summary>The key of a symbol of an exchange in the caches, e.g. "AAPL@WIKI".</summary>
        public static string GetSymbolKey(string name, string exchange)
        {
            return string.Format("{0}@{1}", name, exchange);
        }

        /// <summary>Writes a remoting configuration to a temporary file and returns it.</summary>
        public static FileInfo CreateClientCfgFile(string content)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, content);
            return new FileInfo(path);
        }

        private const int HistoryBarStatus = (int)(BarStatus.eBS_HISTORICAL_DATA | BarStatus.eBS_BAR_CLOSE);

        public static SBar2 HBar2SBar(HBar bar)
        {
            return new SBar2
            {
                Ticks = bar.TimeStamp.Ticks,
                Open = bar.Open,
                High = bar.High,
                Low = bar.Low,
                Close = bar.Close,
                Volume = (uint)bar.TotalVolumeUI,
                Status = HistoryBarStatus
            };
        }

        public static SBarEx2 HBar2SBarEx(HBar bar)
        {
            return new SBarEx2
            {
                Ticks = bar.TimeStamp.Ticks,
                Open = bar.Open,
                High = bar.High,
                Low = bar.Low,
                Close = bar.Close,
                UpVolume = (uint)bar.UpVolume,
                DownVolume = (uint)bar.DownVolume,
                UnchangedVolume = (uint)bar.UnchangedVolume,
                TotalVolume = (uint)bar.TotalVolumeUI,
                UpTicks = (uint)bar.UpTicks,
                DownTicks = (uint)bar.DownTicks,
                UnchangedTicks = (uint)bar.UnchangedTicks,
                TotalTicks = bar.TotalTicksUI,
                Status = HistoryBarStatus,
                OpenInterest = (float)bar.OpenInterest
            };
        }

        /// <summary>SBarEx4 has no unchanged fields: they count with the up side.</summary>
        public static SBarEx4 HBar4SBarEx(HBar bar)
        {
            return new SBarEx4
            {
                Ticks = bar.TimeStamp.Ticks,
                Open = bar.Open,
                High = bar.High,
                Low = bar.Low,
                Close = bar.Close,
                UpVolume = (ulong)bar.UpVolume + (ulong)bar.UnchangedVolume,
                DownVolume = (ulong)bar.DownVolume,
                TotalVolume = bar.TotalVolumeUI,
                UpTicks = (uint)bar.UpTicks + (uint)bar.UnchangedTicks,
                DownTicks = (uint)bar.DownTicks,
                TotalTicks = bar.TotalTicksUI,
                Status = HistoryBarStatus,
                OpenInterest = (ulong)bar.OpenInterest
            };
        }
    }
}

namespace IxteTo.DataFeeds
{
    /// <summary>A plain bar of the host: time, prices, one volume and the bar status.</summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct SBar2
    {
        public long Ticks;
        public double Open;
        public double High;
        public double Low;
        public double Close;
        public uint Volume;
        public int Status;
    }
}
