/*
 * Gathers seven values about a trader: three strings (account, profileName, tradingPluginName),
 * two ATCSSymbol values and two boxed values. The constructor assigns all seven in order, and each
 * property reads or replaces one field without checks.
 */
using System;

namespace eltavio
{
    public class TraderInfo
    {
        private String _account;
        /// <summary>
        /// Two separate symbol fields are kept; nothing here derives one from the other or keeps
        /// them equal.
        /// </summary>
        private ATCSSymbol _mc_symbol;
        private ATCSSymbol _broker_symbol;
        private String _profileName;
        private String _tradingPluginName;
        private ValueType _m_controller_id;
        /// <summary>
        /// Stored as ValueType: if a bool was stored, (bool)t.isManualTrading returns it, while
        /// (int) on the same box throws InvalidCastException, and unboxing a null throws
        /// NullReferenceException.
        /// </summary>
        private ValueType _isManualTrading;

        public static String[] properties = {"account",
"mc_symbol",
"broker_symbol",
"profileName",
"tradingPluginName",
"m_controller_id",
"isManualTrading"};

        public TraderInfo(String __account,
ATCSSymbol __mc_symbol,
ATCSSymbol __broker_symbol,
String __profileName,
String __tradingPluginName,
ValueType __m_controller_id,
ValueType __isManualTrading
)
        {
_account = __account;
_mc_symbol = __mc_symbol;
_broker_symbol = __broker_symbol;
_profileName = __profileName;
_tradingPluginName = __tradingPluginName;
_m_controller_id = __m_controller_id;
_isManualTrading = __isManualTrading;
        }

        public String account {
            get {
return _account; }
            set { _account = value; }
        }

        public ATCSSymbol mc_symbol {
            get {
return _mc_symbol; }
            set { _mc_symbol = value; }
        }

        public ATCSSymbol broker_symbol {
            get {
return _broker_symbol; }
            set { _broker_symbol = value; }
        }

        public String profileName {
            get {
return _profileName; }
            set { _profileName = value; }
        }

        public String tradingPluginName {
            get {
return _tradingPluginName; }
            set { _tradingPluginName = value; }
        }

        public ValueType m_controller_id {
            get {
return _m_controller_id; }
            set { _m_controller_id = value; }
        }

        public ValueType isManualTrading {
            get {
return _isManualTrading; }
            set { _isManualTrading = value; }
        }
    }
}
