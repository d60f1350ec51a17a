using System;
using System.Collections.Generic;
using System.Linq;
using eltavio;

namespace talog_record_type
{
    /// <summary>
    /// The table of the trading-activity log codes: which message class a two-character code at the
    /// start of a log line stands for, and in which group of the order history it is shown.
    /// Written from the readers of the logs in this part: each code is the one that the reader asks
    /// for where it then reads the record as that class. A code not in the table has no class.
    /// </summary>
    public static class TalogCodes
    {
        private sealed class Entry
        {
            public readonly Type Type;
            public readonly string Group;
            public Entry(Type type, string group = null) { Type = type; Group = group; }
        }

        private static readonly Dictionary<string, Entry> _table = new Dictionary<string, Entry>(StringComparer.Ordinal)
        {
            // Containers, trading server, portfolios
            { "M0", new Entry(typeof(CMCCreateCmd)) },
            { "M1", new Entry(typeof(CMCDestroyCmd)) },
            { "S0", new Entry(typeof(CTSCreateCmd)) },
            { "S1", new Entry(typeof(CTSDestroyCmd)) },
            { "P1", new Entry(typeof(CreatePortfolio)) },
            { "P2", new Entry(typeof(DestroyPortfolio)) },
            { "P5", new Entry(typeof(OpenPortfolioPWS)) },
            { "P9", new Entry(typeof(SavePortfolioPWS)) },
            // Workspaces
            { "W1", new Entry(typeof(CWSPCreateCmd)) },
            { "W2", new Entry(typeof(OnWSCreatedEvent)) },
            { "W3", new Entry(typeof(CWSPDestroyCmd)) },
            { "W4", new Entry(typeof(OnWSDestroyedEvent)) },
            { "W5", new Entry(typeof(OnWSRenamedEvent)) },
            // Charts
            { "C1", new Entry(typeof(OnChartCreatedEvent)) },
            { "C2", new Entry(typeof(CChartDestroyCmd)) },
            { "CA", new Entry(typeof(CChartATSwitchCmd), "UserInterface") },
            { "CD", new Entry(typeof(CChartStartStopATMultiWindowCmd), "UserInterface") },
            // Profiles and symbol mapping
            { "TC", new Entry(typeof(ProfileConnectedWithParamsEvent), "TradingServer") },
            { "TD", new Entry(typeof(ProfileDisconnectedEvent), "TradingServer") },
            { "TE", new Entry(typeof(ProfileConnectionLostEvent)) },
            { "TF", new Entry(typeof(InitializeProfileEvent)) },
            { "TI", new Entry(typeof(ChangeMapingEvent)) },
            { "TG", new Entry(typeof(SymbolMappingRecord)) },
            { "TH", new Entry(typeof(SymbolMappingAutofitBrokerSymbolEvent)) },
            // Auto trading and orders
            { "A0", new Entry(typeof(StartAutoTradingEvent)) },
            { "A7", new Entry(typeof(CAutoTradingStoppedEvent)) },
            { "aB", new Entry(typeof(StartAutoTradingCmd)) },
            { "T0", new Entry(typeof(OrderStatusEvent)) },
            { "T1", new Entry(typeof(ATPOrderStatus)) },
            { "t3", new Entry(typeof(ATCServerAcceptOrderEvent)) },
            { "TO", new Entry(typeof(OnATMOrderStatusEvent)) },
            { "B4", new Entry(typeof(CBrokerPlaceOrderCmd)) },
            { "B6", new Entry(typeof(CBrokerCancelOrderCmd)) },
            // Command links (046's BSClientNET.WriteTALogCommandGenerateCommand)
            { "CG", new Entry(typeof(CommandGenerateCommand)) },
        };

        /// <summary>
        /// Names of the modules (the part of a log file's name before "_&lt;id&gt;_&lt;n&gt;_Trace", the
        /// name of the process that wrote it) whose logs carry codes. Read in the Codes mode of the
        /// environment, which loads only these: the platform's main process (containers, workspaces,
        /// charts, auto trading, orders), its trading server (S0/S1, profiles, broker commands) and the
        /// portfolio process (P codes).
        /// </summary>
        public static readonly List<string> Modules = new List<string> { "BraraVex", "tsServer", "MCPortfolio" };

        /// <summary>All codes of the table.</summary>
        public static IEnumerable<string> Codes
        {
            get { return _table.Keys; }
        }

        /// <summary>The class of a code; null for a code that the table does not know.</summary>
        public static Type TypeByCode(string code)
        {
            Entry entry;
            return code != null && _table.TryGetValue(code, out entry) ? entry.Type : null;
        }

        /// <summary>The code of a class; null for a class that no code stands for.</summary>
        public static string CodeByType(Type type)
        {
            return _table.Where(p => p.Value.Type == type).Select(p => p.Key).FirstOrDefault();
        }

        /// <summary>The order-history group (a name of EGroupContentFromHistoryOrder) of a code, else null.</summary>
        public static string GroupHistoryOrderByCode(string code)
        {
            Entry entry;
            return code != null && _table.TryGetValue(code, out entry) ? entry.Group : null;
        }

        /// <summary>The codes of an order-history group; null for a group that has none.</summary>
        public static string[] CodesByGroupHistoryOrder(string group)
        {
            var codes = _table.Where(p => p.Value.Group == group).Select(p => p.Key).ToArray();
            return codes.Length > 0 ? codes : null;
        }
    }
}
