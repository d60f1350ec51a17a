using FTOProxy.Interface;
using FTOProxy.Properties;


namespace FTOProxy.ViewModel.Settings
{    
    /// <summary>
    /// About page. It takes part in the settings screen only to meet the ISettings contract.
    /// </summary>
    public class AboutVM : ResourcesManaged.ViewModel.AboutVM, ISettings
    {
        #region Fields - AboutVM

        // Indica se applicare il fuso orario del pc locale
        // Level indicates whether to apply the time zone of the local pc
        private bool _isLocalTimeZone;
        #endregion

        #region Properties - AboutVM

        // Indica il titolo
        // Indicates the title
        public string Title
        {
            get { return Resources.TitleAbout; }
        }

        /// <summary>
        /// This page is never a default. The setter ignores the value and only raises the
        /// notification, so a bound check box springs back to false.
        /// </summary>
        public bool IsDefault 
        { 
            get 
            { 
                return false; 
            }
            set
            {
                OnPropertyChanged(() => IsDefault);
            }
        }

        // Indica se applicare il fuso orario del pc locale.
        // Indicates whether to apply the time zone of the local pc.
        public bool IsLocalTimeZone
        {
            get { return _isLocalTimeZone; }
            set
            {
                _isLocalTimeZone = value;
                OnPropertyChanged(() => IsLocalTimeZone);
            }
        }

        #endregion

        #region Public Methods - ISettings

        // Salva le impostazioni
        // Save the settings
        public void SaveSettings()
        {
        }

        // Riporta le impostazioni al loro stato iniziale.
        // Revert the settings to their original state.
        public void RevertSettings()
        {
        }

        #endregion

        #region Public Methods - AboutVM

        // Rilascia la memoria di tutte le risorse.
        // Releases the memory from all resources.
        public override void Dispose()
        {

        }

        #endregion
    }
}
