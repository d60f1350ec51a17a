using Newtonsoft.Json;
using QuandlServer.Interfaces;
using QuandlServerProxy;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace QuandlServer.Model
{
    /// <summary>
    /// The server's settings (API key, premium flag, exchanges, cache days), kept in Settings.json
    /// of the feed's folder, and the turn-taking of the calls to the web API: a free key makes one
    /// call at a time, a premium key any number.
    /// </summary>
    public sealed class GlobalSettings
    {
        private static readonly Lazy<GlobalSettings> s_instance = new Lazy<GlobalSettings>(() => new GlobalSettings());

        public static GlobalSettings Instance { get { return s_instance.Value; } }

        private static readonly string s_folder = Path.Combine(ProductPathInfo.ProductPathInfo.ProductLocalApplicationDataPath, "QuandlDataFeed");

        private class Stored
        {
            public string ApiKey = string.Empty;
            public bool IsPremiumCalls;
            public List<ExchangeSettings> Exchanges = new List<ExchangeSettings>();
            public int ExchangeCacheDays = 7;
            public int SymbolsCacheDays = 7;
        }

        private readonly Stored m_stored;
        private readonly object m_sync = new object();
        private readonly HashSet<int> m_granted = new HashSet<int>();

        private GlobalSettings()
        {
            PathCacheData = Path.Combine(s_folder, "Cache");
            m_stored = Load() ?? new Stored();
        }

        private static string SettingsFile { get { return Path.Combine(s_folder, "Settings.json"); } }

        private static Stored Load()
        {
            try
            {
                if (File.Exists(SettingsFile))
                    return JsonConvert.DeserializeObject<Stored>(File.ReadAllText(SettingsFile));
            }
            catch (Exception ex)
            {
                Trace.TraceError("Quandl settings: {0}", ex.Message);
            }
            return null;
        }

        private void Save()
        {
            try
            {
                Directory.CreateDirectory(s_folder);
                File.WriteAllText(SettingsFile, JsonConvert.SerializeObject(m_stored));
            }
            catch (Exception ex)
            {
                Trace.TraceError("Quandl settings: {0}", ex.Message);
            }
        }

        private string m_pathCacheData;

        /// <summary>The folder of the cached exchange and symbol lists; created when set.</summary>
        public string PathCacheData
        {
            get { return m_pathCacheData; }
            set
            {
                m_pathCacheData = value;
                try { Directory.CreateDirectory(value); }
                catch (Exception ex) { Trace.TraceError("Quandl cache folder {0}: {1}", value, ex.Message); }
            }
        }

        public string ApiKey { get { return m_stored.ApiKey; } set { m_stored.ApiKey = value; Save(); } }
        public bool IsPremiumCalls { get { return m_stored.IsPremiumCalls; } set { m_stored.IsPremiumCalls = value; Save(); } }

        /// <summary>
        /// The exchanges' settings. A new list replaces the old one whole and is saved; a list once
        /// handed out is never changed, so the symbol workers read it while the settings change.
        /// </summary>
        public IReadOnlyList<ExchangeSettings> Exchanges
        {
            get { return m_stored.Exchanges; }
            set { m_stored.Exchanges = new List<ExchangeSettings>(value ?? new ExchangeSettings[0]); Save(); }
        }

        public int ExchangeCacheDays { get { return m_stored.ExchangeCacheDays; } set { m_stored.ExchangeCacheDays = value; Save(); } }
        public int SymbolsCacheDays { get { return m_stored.SymbolsCacheDays; } set { m_stored.SymbolsCacheDays = value; Save(); } }

        /// <summary>
        /// Gives the calling thread its turn when the key allows one more call now; false makes the
        /// caller wait and ask again.
        /// </summary>
        public bool IsCallRequest(IRequestsMonitoring rMon)
        {
            lock (m_sync)
            {
                if (rMon != null && rMon.GetIsRequestCancel())
                    return false;
                if (!IsPremiumCalls && m_granted.Count > 0)
                    return false;
                m_granted.Add(Thread.CurrentThread.ManagedThreadId);
                return true;
            }
        }

        /// <summary>Ends the calling thread's call, whether it got its turn or gave up waiting.</summary>
        public void CancelCall()
        {
            lock (m_sync)
            {
                m_granted.Remove(Thread.CurrentThread.ManagedThreadId);
            }
        }

        /// <summary>Adds the API key, when there is one, to a request of the web API.</summary>
        public void CheckUriAPI(ref string url)
        {
            if (!string.IsNullOrWhiteSpace(ApiKey))
                url = string.Format("{0}{1}api_key={2}", url, url.Contains("?") ? "&" : "?", Uri.EscapeDataString(ApiKey));
        }

        private bool m_reached;

        /// <summary>Traces when the web API is reached again or fails.</summary>
        public void SetStatusConnect(bool isConnected, string error)
        {
            if (m_reached != isConnected)
                Trace.TraceInformation("Quandl web API {0} {1}", isConnected ? "reached" : "failed:", error);
            m_reached = isConnected;
        }
    }
}
