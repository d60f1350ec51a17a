/*
 * Mirrors a volume-profile settings COM object into bindable properties for a settings tab and
 * writes every edit back. The constructor copies each setting from IVolumeProfileSettings into the
 * properties while isInit is true, then subscribes to its own PropertyChanged. From then on any
 * property change runs SaveToContainer, which compares each property with the object, writes only
 * the values that differ, and calls Push on the object viewed as ISettingsRepository when anything
 * changed. Dispose unsubscribes and releases both COM references.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Media;
using torlelio.interop;
using BeldeRia.Properties;
using BeldeRia.TPO.Interfaces;
using BrineLia;
using VisualLibrary.Controls.TabControlExt;
using ViewItem = BeldeRia.TPO.Interfaces.ViewItem;

namespace BeldeRia.TPO.ViewModel.SettingsVM
{
    public class VolumeProfileVM : BaseViewModel, ITPOBaseItem, ITabControlLeft
    {

        private bool _isSelectedEnable = true;
        public bool IsSelectedEnable
        {
            get { return _isSelectedEnable; }
            private set
            {
                _isSelectedEnable = value;
                OnPropertyChanged(() => IsSelectedEnable);
            }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            // IsSelected also carries the profile's Active flag: the constructor loads it and
            // SaveToContainer writes it back. Its setter raises IsEnabled too, because IsEnabled
            // reads this same field.
            set
            {
                _isSelected = value;
                OnPropertyChanged(() => IsSelected);
                OnPropertyChanged(() => IsEnabled);
            }
        }

        private bool _isOpen;

        public bool IsOpen
        {
            get { return _isOpen; }
            set
            {
                _isOpen = value;
                OnPropertyChanged(() => IsOpen);
            }
        }

        public string Name { get { return TPOResource.TAB_VolumeProfile; } }

        public event ViewItem EventViewItem;
        public ICommand ViewItemCommand
        {
            // A new BaseCommand is built on each get. Executing it raises EventViewItem with this
            // view model as the argument, and it does nothing if no handler is attached.
            get
            {
                return new BaseCommand(() =>
                {
                    if (EventViewItem != null)
                    {
                        EventViewItem(this);
                    }
                });
            }
        }

        #region ITabControlLeft
        /// <summary>
        /// IsEnabled has no storage of its own and forwards both ways to IsSelected, so setting
        /// either one raises change notices for both.
        /// </summary>
        public bool IsEnabled
        {
            get { return IsSelected; }
            set
            {
                IsSelected = value;
            }
        }
        #endregion


        #region Settings

        /// <summary>
        /// Cолбец/гистограмма
        /// </summary>
        private Color _histogramColor = Colors.Red;
        /// <summary>
        /// The field initialisers are the values shown when the view model is built without a
        /// settings object; otherwise the constructor overwrites them. Colours are kept as WPF
        /// Color and converted with IntToMediaColor on load and MediaColorToInt on save.
        /// </summary>
        public Color HistogramColor
        {
            get { return _histogramColor; }
            set
            {
                _histogramColor = value;
                OnPropertyChanged(() => HistogramColor);
            }
        }

        /// <summary>
        /// Граница гистограммы
        /// </summary>
        private bool _isActiveBorderColor;
        /// <summary>
        /// Whether the border is drawn. BorderColor holds its colour, and PickFormHistogramCommand
        /// can copy HistogramColor into it.
        /// </summary>
        public bool IsActiveBorderColor
        {
            get { return _isActiveBorderColor; }
            set
            {
                _isActiveBorderColor = value;
                OnPropertyChanged(() => IsActiveBorderColor);
            }
        }
        private Color _borderColor = Colors.Pink;
        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;
                OnPropertyChanged(() => BorderColor);
            }
        }

        /// <summary>
        /// Ширина столбца гистограммы
        /// </summary>
        private int _columnThickness = 80;
        /// <summary>
        /// Column width, stored as Width on the settings object.
        /// </summary>
        public int ColumnThickness
        {
            get { return _columnThickness; }
            set
            {
                _columnThickness = value;
                OnPropertyChanged(() => ColumnThickness);
            }
        }

        /// <summary>
        /// Выравнивание
        /// </summary>
        private bool _isAlignRight;
        /// <summary>
        /// Alignment is held as a single bool. SelectedIndexAlign turns it into the index of a
        /// two-entry list, so this setter also raises SelectedIndexAlign.
        /// </summary>
        public bool IsAlignRight
        {
            get { return _isAlignRight; }
            set
            {
                _isAlignRight = value;
                OnPropertyChanged(() => IsAlignRight);
                OnPropertyChanged(() => SelectedIndexAlign);
            }
        }

        /// <summary>
        /// Maps the bool to AlignTypes indices for a selector bound to NameAlign: false gives 0
        /// (Left) and true gives 1 (Right). Setting 1 makes IsAlignRight true; any other value,
        /// including -1, makes it false.
        /// </summary>
        public int SelectedIndexAlign
        {
            get
            {
                if (!IsAlignRight)
                    return (int)AlignTypes.Left;
                return (int)AlignTypes.Right;
            }
            set
            {
                IsAlignRight = value == (int)AlignTypes.Right;
            }
        }

        /// <summary>
        /// The order must match AlignTypes, since SelectedIndexAlign uses those values as indices
        /// into this list.
        /// </summary>
        private string[] _nameAlign = { TPOResource.Left, TPOResource.Right };
        public IEnumerable<string> NameAlign {get { return _nameAlign; }}

        /// <summary>
        /// Разметка области справедливой цены
        /// </summary>
        private bool _isHighLightValueArea;
        /// <summary>
        /// Each highlight section pairs an on/off flag with a colour, and the value areas also pair
        /// it with a size. These match Active, color and Value on the corresponding sub-object of
        /// the settings.
        /// </summary>
        public bool IsHighLightValueArea
        {
            get { return _isHighLightValueArea; }
            set
            {
                _isHighLightValueArea = value;
                OnPropertyChanged(() => IsHighLightValueArea);
            }
        }
        private Color _valueAreaColor = Colors.Blue;
        public Color ValueAreaColor
        {
            get { return _valueAreaColor; }
            set
            {
                _valueAreaColor = value;
                OnPropertyChanged(() => ValueAreaColor);
            }
        }

        private bool _isHighlightPointofControl;

        /// <summary>
        /// Выделить точку справедливой цены
        /// </summary>
        public bool IsHighlightPointofControl
        {
            get { return _isHighlightPointofControl; }
            set
            {
                _isHighlightPointofControl = value;
                OnPropertyChanged(() => IsHighlightPointofControl);
            }
        }
        private Color _pointofControlColor = Colors.Blue;
        public Color PointofControlColor
        {
            get { return _pointofControlColor; }
            set
            {
                _pointofControlColor = value;
                OnPropertyChanged(() => PointofControlColor);
            }
        }

        /// <summary>
        /// Размер
        /// </summary>
        private int _vaSize = 20;
        /// <summary>
        /// Stored as ValueArea.Value. No range is enforced here, so any int reaches the settings
        /// object unchanged.
        /// </summary>
        public int VASize
        {
            get { return _vaSize; }
            set
            {
                _vaSize = value;
                OnPropertyChanged(() => VASize);
            }
        }

        /// <summary>
        /// Показать данные в текстовом формате
        /// </summary>
        private bool _isTextInfo;
        public bool IsTextInfo
        {
            get { return _isTextInfo; }
            set
            {
                _isTextInfo = value;
                OnPropertyChanged(() => IsTextInfo);
            }
        }

        private Color _textInfoColor = Colors.Blue;
        public Color TextInfoColor
        {
            get { return _textInfoColor; }
            set
            {
                _textInfoColor = value;
                OnPropertyChanged(() => TextInfoColor);
            }
        }

        /// <summary>
        /// Разметка области справедливой цены 2
        /// </summary>
        private bool _isHighLightValueArea2;
        /// <summary>
        /// A second, independent value area with the same three settings as the first, stored under
        /// ValueArea2.
        /// </summary>
        public bool IsHighLightValueArea2
        {
            get { return _isHighLightValueArea2; }
            set
            {
                _isHighLightValueArea2 = value;
                OnPropertyChanged(() => IsHighLightValueArea2);
            }
        }
        private Color _valueArea2Color = Colors.Blue;
        public Color ValueArea2Color
        {
            get { return _valueArea2Color; }
            set
            {
                _valueArea2Color = value;
                OnPropertyChanged(() => ValueArea2Color);
            }
        }

        /// <summary>
        /// Размер
        /// </summary>
        private int _va2Size = 20;
        public int VA2Size
        {
            get { return _va2Size; }
            set
            {
                _va2Size = value;
                OnPropertyChanged(() => VA2Size);
            }
        }


        /// <summary>
        /// The settings object is optional. While it is null, loading is skipped and
        /// SaveToContainer writes nothing.
        /// </summary>
        private IVolumeProfileSettings _vProfileSettings { get; set; }

        private ISettingsRepository _settingsRepository;

        /// <summary>
        /// Casts the settings object to ISettingsRepository on first use and caches the result. The
        /// getter returns null while there is no settings object or when the object does not
        /// implement that interface, and Push is then skipped.
        /// </summary>
        private ISettingsRepository SettingsRepository
        {
            get 
            {
                if (_vProfileSettings != null && _settingsRepository == null)
                {
                    _settingsRepository = _vProfileSettings as ISettingsRepository;
                }
                return _settingsRepository; 
            }
        }

        #endregion

        /// <summary>
        /// isInit is true only while the constructor runs. SaveToContainer does nothing while it is
        /// set, so values just loaded are not written back.
        /// </summary>
        bool isInit = false;
        public VolumeProfileVM(IVolumeProfileSettings vProfileSettings = null)
        : base(null)
        {
            isInit = true;
            _vProfileSettings = vProfileSettings;
            if (_vProfileSettings != null)
            {
                IsSelected = _vProfileSettings.Active;
                HistogramColor = _vProfileSettings.color.IntToMediaColor();
                IsActiveBorderColor = _vProfileSettings.Border.Active;
                BorderColor = _vProfileSettings.Border.color.IntToMediaColor();
                ColumnThickness = _vProfileSettings.Width;
                // Orientation is reduced to a bool, so any value other than Right loads as
                // left-aligned.
                IsAlignRight = _vProfileSettings.Orientation == EVolumeProfileOrientation.Right;

                IsHighLightValueArea = _vProfileSettings.ValueArea.Active;
                VASize = _vProfileSettings.ValueArea.Value;
                ValueAreaColor = _vProfileSettings.ValueArea.color.IntToMediaColor();

                IsHighlightPointofControl = _vProfileSettings.POC.Active;
                PointofControlColor = _vProfileSettings.POC.color.IntToMediaColor();

                IsTextInfo = _vProfileSettings.TextInfo.Active;
                TextInfoColor = _vProfileSettings.TextInfo.color.IntToMediaColor();

                IsHighLightValueArea2 = _vProfileSettings.ValueArea2.Active;
                VA2Size = _vProfileSettings.ValueArea2.Value;
                ValueArea2Color = _vProfileSettings.ValueArea2.color.IntToMediaColor();
            }
            // The handler is attached only after loading. The assignments above therefore raise
            // change notices for bindings but trigger no save.
            PropertyChanged += VolumeProfileVM_PropertyChanged;
            isInit = false;
        }

        /// <summary>
        /// Every property change, whatever its name, triggers a full compare-and-save pass.
        /// </summary>
        void VolumeProfileVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SaveToContainer();
        }

        #region PickupHistogramCommand
        /// <summary>
        /// Copies the histogram colour into the border colour. Going through BorderColor's setter
        /// raises a change notice, so the new colour is saved as well.
        /// </summary>
        public ICommand PickFormHistogramCommand
        {
            get
            {
                return new BaseCommand(() =>
                {
                    BorderColor = HistogramColor;
                });
            }
        }
        #endregion

        #region IDisposable Methods
        /// <summary>
        /// Detaches the own PropertyChanged handler when isPropertyChanged is set. It then calls
        /// ReleaseComRef on the settings object and on the repository view cached from it, and
        /// clears both fields.
        /// </summary>
        public override void Dispose()
        {
            if (isPropertyChanged)
            {
                PropertyChanged -= VolumeProfileVM_PropertyChanged;
            }

            _vProfileSettings.ReleaseComRef();
            _vProfileSettings = null;

            _settingsRepository.ReleaseComRef();
            _settingsRepository = null;
        }

        #endregion

        /// <summary>
        /// Compares each view-model property with the settings object field by field and assigns
        /// only those that differ, so a pass with nothing changed causes no writes and no Push. For
        /// example, changing ColumnThickness from 80 to 100 writes Width = 100, sets isChange and
        /// ends with one Push, while setting a value already stored does nothing.
        /// </summary>
        private void SaveToContainer()
        {
            bool isChange = false;
            if (_vProfileSettings != null && !isInit)
            {
                if (_vProfileSettings.Active != IsSelected)
                {
                    _vProfileSettings.Active = IsSelected;
                    isChange = true;
                }
                if (_vProfileSettings.color != HistogramColor.MediaColorToInt())
                {
                    _vProfileSettings.color = HistogramColor.MediaColorToInt();
                    isChange = true;
                }
                if (_vProfileSettings.Border.Active != IsActiveBorderColor)
                {
                    _vProfileSettings.Border.Active = IsActiveBorderColor;
                    isChange = true;
                }
                if (_vProfileSettings.Border.color != BorderColor.MediaColorToInt())
                {
                    _vProfileSettings.Border.color = BorderColor.MediaColorToInt();
                    isChange = true;
                }
                if (_vProfileSettings.Width != ColumnThickness)
                {
                    _vProfileSettings.Width = ColumnThickness;
                    isChange = true;
                }
                // Orientation is compared through its numeric value: the code writes 2 when
                // IsAlignRight is true and 1 otherwise, and the same numbers are cast into the
                // enum below.
                if ((int)_vProfileSettings.Orientation != (IsAlignRight ? 2 : 1))
                {
                    _vProfileSettings.Orientation = (EVolumeProfileOrientation)(IsAlignRight ? 2 : 1);
                    isChange = true;
                }

                if (_vProfileSettings.ValueArea.Active != IsHighLightValueArea)
                {
                    _vProfileSettings.ValueArea.Active = IsHighLightValueArea;
                    isChange = true;
                }
                if (_vProfileSettings.ValueArea.Value != VASize)
                {
                    _vProfileSettings.ValueArea.Value = VASize;
                    isChange = true;
                }
                if (_vProfileSettings.ValueArea.color != ValueAreaColor.MediaColorToInt())
                {
                    _vProfileSettings.ValueArea.color = ValueAreaColor.MediaColorToInt();
                    isChange = true;
                }
                if (_vProfileSettings.POC.Active != IsHighlightPointofControl)
                {
                    _vProfileSettings.POC.Active = IsHighlightPointofControl;
                    isChange = true;
                }
                if (_vProfileSettings.POC.color != PointofControlColor.MediaColorToInt())
                {
                    _vProfileSettings.POC.color = PointofControlColor.MediaColorToInt();
                    isChange = true;
                }
                if (_vProfileSettings.TextInfo.Active != IsTextInfo)
                {
                    _vProfileSettings.TextInfo.Active = IsTextInfo;
                    isChange = true;
                }
                if (_vProfileSettings.TextInfo.color != TextInfoColor.MediaColorToInt())
                {
                    _vProfileSettings.TextInfo.color = TextInfoColor.MediaColorToInt();
                    isChange = true;
                }
                if (_vProfileSettings.ValueArea2.Active != IsHighLightValueArea2)
                {
                    _vProfileSettings.ValueArea2.Active = IsHighLightValueArea2;
                    isChange = true;
                }
                if (_vProfileSettings.ValueArea2.Value != VA2Size)
                {
                    _vProfileSettings.ValueArea2.Value = VA2Size;
                    isChange = true;
                }
                if (_vProfileSettings.ValueArea2.color != ValueArea2Color.MediaColorToInt())
                {
                    _vProfileSettings.ValueArea2.color = ValueArea2Color.MediaColorToInt();
                    isChange = true;
                }
            }
            // Push runs at most once per pass. It runs only when at least one field was written
            // and the repository view exists.
            if (isChange && SettingsRepository != null)
            {
                SettingsRepository.Push();
            }
        }

        #region Dop Types
        /// <summary>
        /// Left = 0 and Right = 1 are the selector indices used by SelectedIndexAlign, and they
        /// must follow the order of _nameAlign.
        /// </summary>
        private enum AlignTypes
        {
            Left,
            Right
        }
        #endregion 

    }
}
