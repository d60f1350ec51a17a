/*
 * Exposes two market-profile settings as bindable properties and writes edits straight back:
 * whether the last-price marker is shown, and its color. The constructor copies both values out of
 * the settings object, then subscribes to its own PropertyChanged, so every later change runs
 * SaveToContainer. SaveToContainer updates only the fields that differ and then pushes the
 * repository. Dispose removes the subscription and releases the COM references.
 */
using System.Windows.Input;
using System.Windows.Media;
using BeldeRia.TPO.Interfaces;
using BrineLia;
using System.Windows;

namespace BeldeRia.TPO.ViewModel.SettingsVM
{
    public class BaseStyleVM : BaseViewModel, ITPOBaseItem, VisualLibrary.Controls.TabControlExt.ITabControlLeft
    {
        private bool _isSelected;
        public bool IsSelectedEnable
        {
            get
            {
                return _isSelectedEnable;
            }
            private set
            {
                _isSelectedEnable = value;
                this.OnPropertyChanged(() => IsSelectedEnable);
            }
        }
        /// <summary>
        /// Also raises IsEnabled, because IsEnabled only reads and writes this value.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                this.OnPropertyChanged(() => IsSelected);
                this.OnPropertyChanged(() => IsEnabled);
            }
        }

        private bool _isOpen;
        public bool IsOpen
        {
            get
            {
                return _isOpen;
            }
            set
            {
                _isOpen = value;
                this.OnPropertyChanged(() => IsOpen);
            }
        }
        public string Name
        {
            get
            {
                return Properties.TPOResource.TAB_LastPriceMarker;
            }
        }
        public event ViewItem EventViewItem;

        public ICommand ViewItemCommand
        {
            get
            {
                // A new command object is built on every read; executing it passes this view model
                // to any EventViewItem subscribers.
                return new BaseCommand(() =>
                {
                    if (EventViewItem != null)
                    {
                        EventViewItem(this);
                    }
                });
            }
        }

        public object DContext { get; set; }

        public bool IsEnabled { get { return IsSelected; } set { IsSelected = value; } }

        private torlelio.interop.IMarketProfileSettings _mpSettings { get; set; }
        private bool _isSelectedEnable = true;
        private Color _lastPriceMarkerColor = Colors.LightGreen;
        public Color LastPriceMarkerColor
        {
            get
            {
                return _lastPriceMarkerColor;
            }
            set
            {
                _lastPriceMarkerColor = value;
                this.OnPropertyChanged(() => LastPriceMarkerColor);
            }
        }
        private torlelio.interop.ISettingsRepository _settingsRepository;
        /// <summary>
        /// Casts the settings object to the repository interface on first use and caches the
        /// result. It stays null while no settings object was given or the object does not
        /// implement the interface.
        /// </summary>
        private torlelio.interop.ISettingsRepository SettingsRepository
        {
            get
            {
                if (_mpSettings != null && _settingsRepository == null)
                {
                    _settingsRepository = _mpSettings as torlelio.interop.ISettingsRepository;
                }
                return _settingsRepository;
            }
        }
        /// <summary>
        /// A null settings object keeps the defaults (IsSelected false, light green) and makes
        /// every later save a no-op.
        /// </summary>
        public BaseStyleVM(torlelio.interop.IMarketProfileSettings mpSettings = null)
            :
            base(null)
        {
            // isInit blocks SaveToContainer while the loaded values are applied, so loading never
            // writes back or pushes.
            isInit = true;
            _mpSettings = mpSettings;
            if (_mpSettings != null)
            {
                IsSelected = _mpSettings.ShowLastMarker;
                LastPriceMarkerColor = ColorHelper.IntToMediaColor(_mpSettings.LastPriceMarkerColor, AlphaType.Opaque, ARGBScheme.ABGR);
            }
            this.PropertyChanged += BaseStyleVM_PropertyChanged;
            isInit = false;
        }

        private void BaseStyleVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.SaveToContainer();
        }

        private bool isInit = false;

        /// <summary>
        /// Runs on any property change, including IsOpen, but pushes the repository only when the
        /// color or the show flag differs from the stored value.
        /// </summary>
        private void SaveToContainer()
        {
            bool isSave = false;
            if (_mpSettings != null && !isInit)
            {
                // The color is converted to the same ABGR integer form used for storage, so the
                // comparison and the write use one representation.
                if (_mpSettings.LastPriceMarkerColor != ColorHelper.MediaColorToInt(LastPriceMarkerColor, AlphaType.Ignore, ARGBScheme.ABGR)) { _mpSettings.LastPriceMarkerColor = ColorHelper.MediaColorToInt(LastPriceMarkerColor, AlphaType.Ignore, ARGBScheme.ABGR); isSave = true; }
                if (_mpSettings.ShowLastMarker != IsSelected) { _mpSettings.ShowLastMarker = IsSelected; isSave = true; }
            }
            if (isSave && SettingsRepository != null)
            {
                SettingsRepository.Push();
            }
        }

        public override void Dispose()
        {
            if (this.isPropertyChanged)
            {
                this.PropertyChanged -= this.BaseStyleVM_PropertyChanged;
            }
            // Both references are nulled after release; the SettingsRepository getter re-casts
            // only while _mpSettings is non-null, so it returns null from then on.
            COMUtils.ReleaseComRef(_mpSettings);
            _mpSettings = null;
            COMUtils.ReleaseComRef(_settingsRepository);
            _settingsRepository = null;
        }
    }
}
