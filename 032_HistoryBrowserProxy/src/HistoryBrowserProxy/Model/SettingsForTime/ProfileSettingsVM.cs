using System;
using System.Collections.Generic;
using System.Linq;
using BrineLia;
using eltavio;
using HistoryBrowserProxy.Model.Logs;

namespace HistoryBrowserProxy.Model.SettingsForTime
{
    /// <summary>One symbol of a profile's mapping: the platform symbol and the broker's symbol.</summary>
    public class MappedSymbol
    {
        public ATCSSymbol MCSymbol { get; private set; }
        public ATCSSymbol BrokerSymbol { get; private set; }

        public MappedSymbol(ATCSSymbol mcSymbol, ATCSSymbol brokerSymbol)
        {
            MCSymbol = mcSymbol;
            BrokerSymbol = brokerSymbol;
        }
    }

    /// <summary>
    /// A broker profile as it stood at the chosen time: its initialisation, the parameters of its
    /// last connection, its connection state since when, and its symbol mapping.
    /// </summary>
    public class ProfileSettingsVM : Notify
    {
        public InitializeProfileEvent Profile { get; private set; }
        public ProfileConnectedWithParamsEvent ConnectionParams { get; private set; }
        public DateTime? StatusTime { get; private set; }
        public ConnectionStatus Status { get; private set; }
        public IEnumerable<MappedSymbol> MappedSymbols { get; private set; }

        public string ProfileName { get { return Profile != null ? Profile.profileName : string.Empty; } }
        public string PluginName { get { return Profile != null ? Profile.tradingPluginName : string.Empty; } }

        public ProfileSettingsVM(InitializeProfileEvent profile, ProfileConnectedWithParamsEvent connectionParams,
            DateTime? statusTime, ConnectionStatus status, IEnumerable<MappedSymbol> mappedSymbols)
        {
            Profile = profile;
            ConnectionParams = connectionParams;
            StatusTime = statusTime;
            Status = status;
            MappedSymbols = (mappedSymbols ?? new MappedSymbol[0]).ToArray();
        }
    }
}
