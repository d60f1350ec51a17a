/*
 * Adapts a StrategyPropertiesVM to the tab interface. The constructor creates the inner view model
 * and the title comes from resources. Save, revert, dispose and the rules command do no work
 * beyond reading IsContainerInit.
 */
using BeldeRia.Properties;
using ResourcesManaged.ViewModel;
using BrineLia;
using System.Globalization;
using System.Linq.Expressions;
using System.Windows.Input;

namespace BeldeRia.AutoTrading.ViewModel
{
    public class StrategyPropertiesAdapterVM : Helper.TabItemComAuto
    {
        StrategyPropertiesVM _viewModel;

        public StrategyPropertiesVM ViewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; OnPropertyChanged(() => ViewModel); }
        }

        public override bool HazErrors
        {
            get
            {
                return false;

            }
        }

        CultureInfo _cultureInfo = null;

        public override string Title
        {
            get { return GeneralResource.TitleProperties; }
        }



        public CultureInfo CultureInfo
        {
            get
            {
                if (_cultureInfo == null)
                {
                    // Created once, on first read; the clone is writable, so blanking the currency
                    // symbol does not touch the thread's current culture.
                    _cultureInfo = (CultureInfo)CultureInfo.CurrentCulture.Clone();
                    _cultureInfo.NumberFormat.CurrencySymbol = "";
                }
                return _cultureInfo;
            }
        }

        /// <summary>
        /// Builds its own container and passes true for the release flag.
        /// </summary>
        public StrategyPropertiesAdapterVM() : this(new ComAutomationWrappers.ContainerWrapper(), true) { }

        public StrategyPropertiesAdapterVM(ComAutomationWrappers.ContainerWrapper container, bool isContainerRelease = false) : base(container, isContainerRelease)
        {
            Init();
        }


        private void Init()
        {
            ViewModel = new StrategyPropertiesVM();
            // Read only for its getter's effect; the value is discarded.
            _ = IsContainerInit;
        }

        public override void SaveSettings(System.IntPtr hwnd)
        {
            _ = IsContainerInit;
        }

        public override void RevertSettings()
        {

        }

        public ICommand ManageRulesCommand
        {
            get
            {
                return new BaseCommand(o =>
                {
                }, null);
            }
        }

        public override void Dispose()
        {

        }
    }
}
