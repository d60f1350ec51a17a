/*
 * Turns the log records of one trading server run into a list of settings view models for display.
 * Init builds up to three kinds of entry, in this order: one trading-preferences adapter, one
 * auto-trading settings adapter per controller id that has both a start event and a start command,
 * and one profile settings model per profile id that has an initialize event. The preferences
 * found first are passed into each auto-trading adapter. The finished list replaces
 * SettingsInstance and raises a change notification.
 */
using HistoryBrowserProxy.Model.Logs;
using BrineLia;
using System;
using System.Collections.Generic;
using System.Linq;
using eltavio;

namespace HistoryBrowserProxy.Model.SettingsForTime
{
    public class TradingServerInstance : Notify
    {
        /// <summary>
        /// Replaced as a whole by Init rather than changed in place, so listeners see new content
        /// only through the notification Init raises.
        /// </summary>
        public IEnumerable<object> SettingsInstance { get; private set; }
        /// <summary>
        /// Возвращает время запуска торгового сервера (в хндексе записи о профиле индекс 0)
        /// </summary>
        public DateTime StartTime { get; private set; }

        public int ProcessID { get; private set; }

        public TradingServerInstance(DateTime startTime, int processID)
        {
            StartTime = startTime;
            ProcessID = processID;
            // Starts empty so SettingsInstance is not null before Init runs; both other
            // constructors chain here first.
            SettingsInstance = new List<object>();
        }
        public TradingServerInstance(DateTime startTime, int processID, IEnumerable<RecordData> records)
            : this(startTime, processID)
        {
            Init(records);
        }
        public TradingServerInstance(DateTime startTime, int processID, IEnumerable<object> settingsInstance)
            : this(startTime, processID)
        {
            // Takes the given sequence as it is, without the grouping Init does and without a
            // change notification.
            SettingsInstance = settingsInstance;
        }
        /*
         * 1) PreferencesTrading - одно на instanse
         * 2) предварительную корректировку настроек выполним, сгруппировав все данные по id профиля
         * далее:
         * 3) AutoTradingSettings - все данные, в которых присутствует  - одно на profileID 
         * 4) ProfileSettings - все данные из IPacketProfile - одно на profileID
         */
        public void Init(IEnumerable<RecordData> records)
        {
            // Filled here and assigned only at the end, so a null or empty records argument leaves
            // SettingsInstance as an empty list.
            var list = new List<object>();
            if (records != null && records.Any())
            {
                /*
                * 1) PreferencesTrading - одно на instance
                */
                var preferences = records.SingleOrDefault(r => r.Data is PreferencesTrading);
                // SingleOrDefault above throws InvalidOperationException when more than one record
                // carries PreferencesTrading. With none, adPreferences stays null and no
                // preferences entry is added, yet null is still passed to each auto-trading
                // adapter.
                var adPreferences = preferences != null ? preferences.Data as PreferencesTrading : null;
                if (adPreferences != null)
                    list.Add(new PreferencesTradingAdapterVM(adPreferences));

                /*
                 * 3) AutoTradingSettings -
                 * 3.1) ищем профили автоторговли в текущем инстансе (получаем список controller_id)
                 * 3.2) получаем данные всех команд и событий начала автоторговли (IAutoTradingObject)
                 * выборка по каждому controller_id
                **/
                var rawAutoTradingData = records.Where(r => r.Data is IAutoTradingObject).ToArray();
                /* 3.1) ищем все controller_id*/
                if (rawAutoTradingData.Any())
                {
                    // Groups by controller id: for example, records for controllers 7, 7 and 9
                    // give two passes, one for 7 and one for 9.
                    var controller = rawAutoTradingData.Select(r => (r.Data as IAutoTradingObject).m_controller_id).Distinct().ToArray();
                    /* 3.2) по каждому controller_id, выполняем поиск */
                    foreach (var c in controller)
                    {
                        var tempData = rawAutoTradingData.Where(r => (r.Data as IAutoTradingObject).m_controller_id == c);
                        // Each controller may have at most one start event and one start command;
                        // a second of either makes SingleOrDefault throw.
                        var rDataEvent = tempData.SingleOrDefault(r => r.Data is StartAutoTradingEvent);
                        var dataEvent = rDataEvent != null ? rDataEvent.Data as StartAutoTradingEvent : null;
                        // The time shown for the auto-trading entry comes from the start event
                        // record, not the command record.
                        var cmdTime = rDataEvent != null ? rDataEvent.RecTime : DateTime.MinValue;
                        var rDataCommand = tempData.SingleOrDefault(r => r.Data is StartAutoTradingCmd);
                        var dataCommand = rDataCommand != null ? rDataCommand.Data as StartAutoTradingCmd : null;
                        // A controller with only the event or only the command gets no entry.
                        if (dataEvent != null && dataCommand != null)
                        {
                            /* По замыслу автоторговля может быть запущена из двух мест и метод получения настроек должен быть разным */
                            var cmdMTSwitch = records.SingleOrDefault(r => r.Info == string.Format("{0};{1}", rDataCommand.Module.ProcessId, dataCommand.cmdID));
                            // The switch-on command is found through a record whose Info text is
                            // "<process id>;<command id>", built from the start command's module
                            // and cmdID. StrategyATSwitchOnCmd2 is tried before
                            // StrategyATSwitchOnCmd, and switchCommand stays null when neither
                            // matches.
                            IMCCommand switchCommand = cmdMTSwitch != null ? cmdMTSwitch.Data as StrategyATSwitchOnCmd2 : null;
                            if (switchCommand == null)
                                switchCommand = cmdMTSwitch != null ? cmdMTSwitch.Data as StrategyATSwitchOnCmd : null;

                            // Searched in all records, not only the auto-trading ones, matching
                            // the start event's profile id; null when absent.
                            var initEvent = records.SingleOrDefault(r => r.Data is InitializeProfileEvent &&
                                (r.Data as InitializeProfileEvent).profileID == dataEvent.profileID);

                            list.Add(new AutoTradingSettingsAdapterVM(cmdTime, dataEvent, dataCommand,
                                switchCommand,
                                initEvent != null ? initEvent.Data as InitializeProfileEvent : null,
                                adPreferences));
                        }
                    }
                }
                /*
                 * 4) ProfileSettings
                 */
                var rawProfileData = records.Where(r => r.Data is IProfileObject).ToArray();
                if (rawProfileData.Any())
                {
                    // Profiles are grouped the same way, by the distinct profileID of
                    // IProfileObject records.
                    var profileObject = rawProfileData.Select(r => (r.Data as IProfileObject).profileID).Distinct().ToArray();
                    foreach (var c in profileObject)
                    {
                        var tempData = rawProfileData.Where(r => (r.Data as IProfileObject).profileID == c);
                        var rInitProfile = tempData.SingleOrDefault(r => r.Data is InitializeProfileEvent);
                        var init = rInitProfile != null ? rInitProfile.Data as InitializeProfileEvent : null;


                        // A profile without an initialize event is skipped, even if it has mapping
                        // or connection records.
                        if (init != null)
                        {
                            ProfileConnectedWithParamsEvent conPrms = null;
                            DateTime? arg_time = null;
                            // Defaults used when the profile has no connection event: Offline
                            // status and a null time.
                            ConnectionStatus arg = ConnectionStatus.Offline;
                            var listMapped = new List<MappedSymbol>();
                            // Walks the profile's records in input order, so the last connection
                            // event decides the status and time, and the last mapping for a symbol
                            // pair wins.
                            foreach (var item in tempData)
                            {
                                ATCSSymbol b_Symbol = null;
                                ATCSSymbol mc_Symbol = null;
                                if (item.Data is SymbolMappingRecord)
                                {
                                    b_Symbol = (item.Data as SymbolMappingRecord).broker_symbol;
                                    mc_Symbol = (item.Data as SymbolMappingRecord).mc_symbol;
                                }
                                else if (item.Data is SymbolMappingAutofitBrokerSymbolEvent)
                                {
                                    b_Symbol = (item.Data as SymbolMappingAutofitBrokerSymbolEvent).broker_symbol;
                                    mc_Symbol = (item.Data as SymbolMappingAutofitBrokerSymbolEvent).mc_symbol;
                                }
                                if (item.Data is ProfileConnectedWithParamsEvent)
                                {
                                    arg_time = item.RecTime;
                                    arg = ConnectionStatus.Online;
                                    // conPrms keeps the parameters of the latest connect event
                                    // even when a later lost or disconnected event changes the
                                    // status.
                                    conPrms = item.Data as ProfileConnectedWithParamsEvent;
                                }
                                else if (item.Data is ProfileConnectionLostEvent)
                                {
                                    arg_time = item.RecTime;
                                    // A lost connection is shown as Connecting, while a disconnect
                                    // is shown as Offline.
                                    arg = ConnectionStatus.Connecting;
                                }
                                else if (item.Data is ProfileDisconnectedEvent)
                                {
                                    arg_time = item.RecTime;
                                    arg = ConnectionStatus.Offline;
                                }
                                // Only records that supplied both symbols count as mappings; all
                                // other records fall through.
                                if ((b_Symbol != null && mc_Symbol != null))
                                {
                                    // An existing entry for the same broker and MC symbol pair is
                                    // removed and the new one appended. For example, mappings A,
                                    // B, A leave B then A, with A carrying its latest data.
                                    var symbolMapping = listMapped.SingleOrDefault(r => r.BrokerSymbol != null && r.BrokerSymbol.IsSymbolEquals(b_Symbol, true)
                                        && r.MCSymbol != null && r.MCSymbol.IsSymbolEquals(mc_Symbol, false));
                                    if (symbolMapping != null) listMapped.Remove(symbolMapping);
                                    listMapped.Add(new MappedSymbol(mc_Symbol, b_Symbol));
                                }
                            }
                            // Added once per profile, after all of that profile's records have
                            // been read.
                            list.Add(new ProfileSettingsVM(init, conPrms, arg_time, arg, listMapped));
                        }
                    }
                }
            }
            SettingsInstance = list;
            // Notifies binders that the list has been replaced.
            OnPropertyChanged(() => SettingsInstance);
        }
    }
}
