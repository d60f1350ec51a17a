/*
 * Adapts one grid column's settings registry for WPF binding: colors stored in the registry as
 * integers are read and written as media Colors without alpha in ARGB order, and changes made on
 * the registry side are relayed as property-change notifications for the matching color.
 */
using BrineLia;
using System.Windows.Media;
using SimplesNET.GridUISettings;
using System.ComponentModel;
namespace DormeMex.ViewModel
{
    public class ColumnUISettings : Notify
    {
        public Color Foreground
        {
            get
            {
                return ColorHelper.IntToMediaColor(_columnReg.Foreground, AlphaType.NoAlpha, ARGBScheme.ARGB);
            }
            set
            {
                _columnReg.Foreground = ColorHelper.MediaColorToInt(value, AlphaType.NoAlpha, ARGBScheme.ARGB);
                OnPropertyChanged(() => Foreground);
            }
        }
        public Color Background
        {
            get
            {
                return ColorHelper.IntToMediaColor(_columnReg.Background, AlphaType.NoAlpha, ARGBScheme.ARGB);
            }
            set
            {
                _columnReg.Background = ColorHelper.MediaColorToInt(value, AlphaType.NoAlpha, ARGBScheme.ARGB);
                OnPropertyChanged(() => Background);
            }
        }
        public string Name { get; private set; }
        public ColumnUISettings(string name, GridColumnSettingsRegistry columnReg)
        {
            Name = name;
            _columnReg = columnReg;
            // Subscribing here lets edits made directly on the registry reach views bound to this
            // object.
            _columnReg.PropertyChanged += ColumnReg_PropertyChanged;
        }

        void ColumnReg_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsOnFireChange)
            {
                // A null or blank property name is taken as all properties changed, so both colors
                // are raised; otherwise only the color whose registry name matches. Nothing is
                // relayed while IsOnFireChange is false.
                if(string.IsNullOrWhiteSpace(e.PropertyName) || e.PropertyName == GetPropertyName(() => _columnReg.Background))
                    OnPropertyChanged(() => Background);

                if (string.IsNullOrWhiteSpace(e.PropertyName) || e.PropertyName == GetPropertyName(() => _columnReg.Foreground))
                    OnPropertyChanged(() => Foreground);                
            }                      
        }
        private GridColumnSettingsRegistry _columnReg;
    }
}
