/*
 * Tests the trading preferences page, the database folder reader and the unsubscribe question's
 * buttons against fakes. The host fake answers every preference group with one dictionary of
 * VARIANT-style values. A registry snapshot restores the keys the tested code may touch. The
 * constructor installs a plain SynchronizationContext before any view model exists. The trading
 * test fills the attributes, opens the page, saves it back into the same bag and opens a second
 * page to check what was saved. Each snapshot sits in a using block, so its keys are restored even
 * when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BeldeRia.Directories.Model;
using BeldeRia.Preferences.Trading.ViewModel;
using BeldeRia.WELVIVIK.LicenseManager.ViewModel;
using BraraVex;
using ComAutomationWrappers;
using Microsoft.Win32;
using WPFControls;
using Xunit;

namespace Dialogs.Tests
{
    /// <summary>The preference pages over the host's preferences, and the questions the dialogs ask.</summary>
    public class PreferencesTests
    {
        /// <summary>One bag of the host's preferences: VARIANT values by attribute, as the host hands them over.</summary>
        private class Params : IParams
        {
            /// <summary>
            /// Keys are attribute enum values boxed as object, so a lookup must use the same enum
            /// value. A missing key reads as null rather than throwing.
            /// </summary>
            public readonly Dictionary<object, object> Values = new Dictionary<object, object>();

            /// <summary>
            /// The indexer returns dynamic, so callers use each stored value with its runtime type,
            /// such as an int, a bool or a string.
            /// </summary>
            public dynamic this[object key]
            {
                get { object v; return Values.TryGetValue(key, out v) ? v : null; }
                set { Values[key] = value; }
            }
        }

        /// <summary>The host as far as the pages read it: every group of its preferences is the one bag.</summary>
        private class Host : IBraraVexServer, IMCPreferences
        {
            public readonly Params Bag = new Params();

            public string MainWindowTitle { get { return ""; } }
            public IWorkspaces Workspaces { get { return null; } }
            /// <summary>
            /// Any lookup by GUID throws, so a test fails loudly if a page asks the host for an
            /// object the fake does not provide.
            /// </summary>
            public object this[string guid] { get { throw new NotSupportedException(guid); } }
            public IMCPreferences Preferences { get { return this; } }
            public bool IsStarted { get { return true; } }
            /// <summary>
            /// Every group gets the same bag, so attributes from all groups share one dictionary
            /// and are told apart only by their enum value.
            /// </summary>
            IParams IMCPreferences.this[object group] { get { return Bag; } }
        }

        /// <summary>Puts the registry keys back as they were: values restored, keys the test made removed.</summary>
        private sealed class RegistrySnapshot : IDisposable
        {
            /// <summary>
            /// Hive the snapshot works under, the current user unless another is given.
            /// </summary>
            private readonly RegistryKey _root;
            /// <summary>
            /// Keys that did not exist when the snapshot was taken; Dispose deletes each of them
            /// with its whole subtree.
            /// </summary>
            private readonly List<string> _made = new List<string>();
            /// <summary>
            /// For each existing key, every value's data and registry kind, so Dispose can write
            /// the data back with its original type.
            /// </summary>
            private readonly Dictionary<string, Dictionary<string, Tuple<object, RegistryValueKind>>> _kept =
                new Dictionary<string, Dictionary<string, Tuple<object, RegistryValueKind>>>();

            public RegistrySnapshot(params string[] keys) : this(Registry.CurrentUser, keys) { }

            public RegistrySnapshot(RegistryKey root, params string[] keys)
            {
                _root = root;
                foreach (var key in keys)
                {
                    // The first missing key on the way down is removed afterwards, with all below it.
                    var parts = key.Split('\\');
                    // For "A\B\C" the candidates are "A", "A\B" and "A\B\C", tried in that order.
                    // If "A" exists but "A\B" does not, "A\B" is recorded and later removed with
                    // everything created beneath it. When the whole path exists, missing is null.
                    string missing = Enumerable.Range(1, parts.Length).Select(n => string.Join("\\", parts.Take(n)))
                        .FirstOrDefault(path => { using (var k = _root.OpenSubKey(path)) return k == null; });
                    if (missing != null)
                    {
                        _made.Add(missing);
                        // A key that was missing has no values to keep, so nothing is stored for
                        // it.
                        continue;
                    }
                    using (var k = _root.OpenSubKey(key))
                        _kept[key] = k.GetValueNames().ToDictionary(n => n, n => Tuple.Create(k.GetValue(n), k.GetValueKind(n)));
                }
            }

            public void Dispose()
            {
                // Passing false means no exception if the test never created the key after all.
                foreach (var key in _made)
                    _root.DeleteSubKeyTree(key, false);
                // Values added since the snapshot are deleted first, then every kept value is
                // written back with its original kind, overwriting any change.
                foreach (var kept in _kept)
                {
                    using (var k = _root.OpenSubKey(kept.Key, true))
                    {
                        foreach (var name in k.GetValueNames().Where(n => !kept.Value.ContainsKey(n)))
                            k.DeleteValue(name);
                        foreach (var value in kept.Value)
                            k.SetValue(value.Key, value.Value.Item1, value.Value.Item2);
                    }
                }
            }
        }

        /// <summary>
        /// xUnit constructs the class anew for each test, so this runs before every one.
        /// </summary>
        public PreferencesTests()
        {
            // The view models post to the context of the thread that makes them; a plain one needs no WPF.
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
        }

        [Fact]
        public void The_trading_page_reads_the_hosts_Int32_modes_and_writes_the_currency_signs_back_in_their_order()
        {
            var host = new Host();
            var bag = host.Bag.Values;
            // Each boolean attribute listed is set true and each numeric one set to 0 before the
            // page reads the bag.
            foreach (var flag in new[]
            {
                tagBraraVexPreferencesAttribute.MC_PREF_TRADE_AvgPriceFromBroker, tagBraraVexPreferencesAttribute.MC_PREF_TRADE_NeedConfirmHotKeyTrading,
                tagBraraVexPreferencesAttribute.MC_PREF_TRADE_RequireOrderConfirmation, tagBraraVexPreferencesAttribute.MC_PREF_TRADE_RequireFlatEverythingConfirm,
                tagBraraVexPreferencesAttribute.MC_PREF_TRADE_RequireClosePositionConfirm, tagBraraVexPreferencesAttribute.MC_PREF_TRADE_RequireReversePositionConfirm,
                tagBraraVexPreferencesAttribute.MC_PREF_TRADE_SoundAlert, tagBraraVexPreferencesAttribute.MC_PREF_TRADE_ShowErrorPopupAlert,
                tagBraraVexPreferencesAttribute.MC_PREF_TRADE_DelayDblClick,
            })
                bag[flag] = true;
            foreach (var number in new[]
            {
                tagBraraVexPreferencesAttribute.MC_PREF_TRADE_EmulateStop, tagBraraVexPreferencesAttribute.MC_PREF_TRADE_EmulateStopLimit,
                tagBraraVexPreferencesAttribute.MC_PREF_TRADE_EmulateLimit, tagBraraVexPreferencesAttribute.MC_PREF_TRADE_CurrentCurrency,
                tagBraraVexPreferencesAttribute.MC_PREF_TRADE_AskUserFinishAT_on_SystemResourceLack,
            })
                bag[number] = 0;
            // The modes come as the Int32 that a VARIANT carries, not as the enums.
            bag[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_CancelATOrdersMode] = (int)tagCancelOrdersATMode.TS_AT_CancelMode_NotCancel;
            bag[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_CloseATPositionMode] = (int)tagClosePositionATMode.TS_AT_ClosePositionMode_ShowDlg;
            bag[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_ExitStrategiesMode] = (int)tagBraraVexTradeExitStrategiesMode.MC_PREF_TRADE_ExitStrategiesMode_AllOrders;
            // The recent signs are one newline-separated string. The page shows them reversed, C$
            // first, as checked below, and C$ is also the current choice.
            bag[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_CurrSignForNoneRecent] = "A$\nB$\nC$";
            bag[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_CurrSignForNone] = "C$";

            // The snapshot covers the three registry keys the page's adapter names, so whatever
            // the page writes there is undone after the test.
            string product = ProductPathInfo.ProductPathInfo.ProductRegistry;
            using (new RegistrySnapshot(product + @"\" + TradingSettingsAdapterVM.RegMain, product + @"\" + TradingSettingsAdapterVM.RegTraderServer,
                product + @"\" + TradingSettingsAdapterVM.RegMCDiagnostics))
            {
                var page = new TradingSettingsAdapterVM(new ContainerWrapper(host), false);
                // Each true property comes from an Int32 mode read from the bag, which shows the
                // page maps the raw numbers to its choices.
                Assert.True(page.ViewModel.IsNotCancelActiveOrders);
                Assert.True(page.ViewModel.IsCloseOpenPositionConfirmation);
                Assert.True(page.ViewModel.IsExitStrategiesModeAllOrders);
                var shown = page.ViewModel.CurrenciesNone.ToArray();
                Assert.Equal(new[] { "C$", "B$", "A$" }, shown.Take(3));

                // SaveSettings writes the page back into the same bag. The cancel mode must still
                // be stored as the Int32 it arrived as.
                page.SaveSettings(IntPtr.Zero);
                Assert.Equal((int)tagCancelOrdersATMode.TS_AT_CancelMode_NotCancel, bag[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_CancelATOrdersMode]);
                // A second page over the saved bag must show the same currency list in the same
                // order with C$ selected. This proves the signs were written back in the order
                // they were shown.
                var reopened = new TradingSettingsAdapterVM(new ContainerWrapper(host), false);
                Assert.Equal(shown, reopened.ViewModel.CurrenciesNone);
                Assert.Equal("C$", reopened.ViewModel.CurrenciesNoneSelected);
            }
        }

        [Fact]
        public void Opening_the_database_folder_leaves_a_dictionary_kept_in_another_folder()
        {
            string portfolio = ProductPathInfo.ProductPathInfo.ProductRegistry + @"\Databases\Portfolio";
            string storage = ProductPathInfo.ProductPathInfo.ProductRegistry + @"\Databases\Storage";
            // The snapshot is taken before CreateSubKey. If Portfolio or Storage did not exist,
            // the key is deleted afterwards along with the values set here.
            using (new RegistrySnapshot(Registry.LocalMachine, portfolio, storage))
            {
                using (var k = Registry.LocalMachine.CreateSubKey(portfolio))
                {
                    // The database and the dictionary live in different folders, so the folder of
                    // one must not be applied to the other.
                    k.SetValue("Path", "/data/db/FBPORTFOLIO.GDB");
                    k.SetValue("DictionaryPath", "/data/dictionary/Dictionary.csv");
                }

                // The directories page and the start's folder check read the folder: no edit, no write.
                Assert.Equal("/data/db/", new DBLocation().DirPath);
                // DirPath is the database file's folder with its trailing slash. The dictionary
                // path under the same key is then read back unchanged.
                using (var k = Registry.LocalMachine.OpenSubKey(portfolio))
                    Assert.Equal("/data/dictionary/Dictionary.csv", k.GetValue("DictionaryPath"));
            }
        }

        [Fact]
        public void The_unsubscribe_question_offers_OK_and_Cancel()
        {
            // The licence manager's model holds WPF types, which Mono lacks: the buttons its question
            // passes are laid out as the message box lays them out.
            CustomMessageBoxResult[] buttons;
            CustomMessageBoxContent[] boxes;
            // Layout turns the question's button set into results and content boxes. Only the
            // results are checked: OK first, then Cancel.
            CustomMessageBoxLayout.Layout(LicenseManagerVM.UnsubscribeQuestionButtons, out buttons, out boxes);
            Assert.Equal(new[] { CustomMessageBoxResult.OK, CustomMessageBoxResult.Cancel }, buttons);
        }
    }
}
