/*
 * Builds the strategy properties window from a flags value. Pages are created in a fixed order on
 * one shared container. A page's HazErrors changes are relayed as the window's own. Save, revert
 * and dispose go to every page in that same order. The selected tab is checked against the page
 * count, so it can only be set after the pages exist.
 */
using System.Collections.Generic;
using System.Linq;
using BeldeRia.Helper;
using BeldeRia.Preferences.EnumsType;
using BrineLia;
using ComAutomationWrappers;

namespace BeldeRia.AutoTrading.ViewModel
{
    /// <summary>
    /// The strategy properties window's model, built as PreferencesVM is: one page per job that
    /// typeJob asks for (All asks for every page but dynamic trading), all on one container.
    /// </summary>
    public class StrategyPropertiesDlgVM : BaseViewModel
    {
        private readonly List<TabItemComAuto> _contextsVM = new List<TabItemComAuto>();
        private ContainerWrapper Container { get; set; }

        public static string RegMain => "StrategyProperties";

        public StrategyPropertiesDlgVM(EStrategyProperties typeJob, int tabIndex, ContainerWrapper container) : base(null)
        {
            Container = container;
            // All is narrowed to AllBesidesDynamic, so the dynamic trading page appears only when
            // a value that includes DynamicTrading but is not All is passed.
            if (typeJob == EStrategyProperties.All)
                typeJob = EStrategyProperties.AllBesidesDynamic;
            // Page order is fixed here, so tabIndex counts among the pages present: for
            // Backtesting | Alerts, index 1 is the alerts page.
            if (typeJob.HasFlag(EStrategyProperties.Properties))
                _contextsVM.Add(new StrategyPropertiesAdapterVM(Container));
            if (typeJob.HasFlag(EStrategyProperties.AutoTrading))
                _contextsVM.Add(new AutoTradingSettingsAdapterVM(Container));
            if (typeJob.HasFlag(EStrategyProperties.Backtesting))
                _contextsVM.Add(new StrategyPropertiesBacktestingVM(Container));
            if (typeJob.HasFlag(EStrategyProperties.Alerts))
                _contextsVM.Add(new StrategyPropertiesAlertsVM(Container));
            if (typeJob.HasFlag(EStrategyProperties.DynamicTrading))
                _contextsVM.Add(new DynamicTradingVM(Container));
            _contextsVM.ForEach(con => con.PropertyChanged += Context_PropertyChanged);
            // Set last because the setter checks against the page count: with two pages, index 3
            // is rejected and the selection stays 0.
            TabIndexSelected = tabIndex;
        }

        public IEnumerable<TabItemComAuto> ContextsVM { get { return _contextsVM; } }

        /// <summary>The page itself when there is only one, shown without tabs.</summary>
        public TabItemComAuto SingleContextVM { get { return _contextsVM.Count == 1 ? _contextsVM[0] : null; } }

        public bool HazErrors { get { return _contextsVM.Any(context => context.HazErrors); } }

        private int _tabIndexSelected;
        public int TabIndexSelected
        {
            get { return _tabIndexSelected; }
            set
            {
                // An out-of-range index keeps the previous selection, but the change is still
                // raised, so a bound view re-reads the kept value.
                if (value >= 0 && value < _contextsVM.Count)
                    _tabIndexSelected = value;
                OnPropertyChanged(() => TabIndexSelected);
            }
        }

        private void Context_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var item = sender as TabItemComAuto;
            // Only a page's HazErrors change is relayed, since the window's HazErrors is true when
            // any page's is; other property names are ignored.
            if (item != null && e.PropertyName == Notify.GetPropertyName(() => item.HazErrors))
                OnPropertyChanged(() => HazErrors);
        }

        public void SaveSettings()
        {
            _contextsVM.ForEach(item => item.SaveSettings());
        }

        public void RevertSettings()
        {
            _contextsVM.ForEach(item => item.RevertSettings());
        }

        public override void Dispose()
        {
            foreach (var item in _contextsVM)
            {
                // Each page is unhooked before it is disposed. The container is disposed only
                // after all the pages built on it, and nulling it keeps a repeated Dispose from
                // disposing it twice.
                item.PropertyChanged -= Context_PropertyChanged;
                item.Dispose();
            }
            _contextsVM.Clear();
            if (Container != null)
            {
                Container.Dispose();
                Container = null;
            }
        }
    }
}
