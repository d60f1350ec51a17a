using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using BeldeRia.TPO.Interfaces;
using BeldeRia.TPO.ViewModel.SettingsVM;
using BrineLia;
using torlelio.interop;

namespace BeldeRia.TPO.ViewModel
{
    /// <summary>
    /// The model of the TPO settings window: one item per settings group of the chart's
    /// ITPOAdvancedSettings. The items write their changes to the settings as they are made; OK
    /// pushes the settings to the chart and asks the owner to refresh.
    /// </summary>
    public class TPOAdvancedVM : BaseViewModel
    {
        private ITPOAdvancedSettings _settings;
        private ICOMUpdate _comObj;

        public ObservableCollection<ITPOBaseItem> Items { get; } = new ObservableCollection<ITPOBaseItem>();

        /// <summary>The items with no settings behind them, for the designer and tests.</summary>
        public void InitializeFake()
        {
            Items.Add(new BaseStyleVM());
            Items.Add(new VolumeProfileVM());
        }

        public void Initialize(ref ITPOAdvancedSettings advancedSettings, ICOMUpdate comObj)
        {
            _settings = advancedSettings;
            _comObj = comObj;
            Items.Add(new BaseStyleVM(_settings.MarketProfile));
            Items.Add(new VolumeProfileVM(_settings.VolumeProfile));
        }

        public bool GetHasErrors()
        {
            return Items.OfType<IDataErrorInfo>().Any(i => !string.IsNullOrEmpty(i.Error));
        }

        public void ApplyToContainer()
        {
            (_settings as ISettingsRepository)?.Push();
            _comObj?.UpdateDataAction?.Invoke();
        }

        public override void Dispose()
        {
            foreach (var item in Items)
                item.Dispose();
            Items.Clear();
            _settings.ReleaseComRef();
            _settings = null;
            _comObj = null;
        }
    }
}
