using System.Collections.Generic;
using System.Linq;
using FTOProxy.Interface;
using FTOProxy.Model;
using FTOProxy.Model.Settings;
using FTOProxy.Properties;
using FTOProxy.ViewModel.Settings;
using BrineLia;

namespace FTOProxy.ViewModel
{    
    /// <summary>
    /// Settings screen made of four pages. Title and IsDefault concern only the selected page,
    /// while save and revert fan out to every page.
    /// </summary>
    public class SettingsVM : BaseViewModel, ISettings
    {
        #region Fields - ISettings

        // Indica la lista delle impostazioni.
        // Indicates the list of settings.
        private ISettings[] _settings;

        // Indica la lista delle impostazioni selezionate
        // Indicate the selected settings
        private ISettings _selectedSettings;

        #endregion

        #region Properties - ISettings

        // Indica il titolo
        // Indicates the title
        public string Title
        {
            get { return Resources.TitleSettings; }
        }
        

        // Indica se è l'impostazione di default.
        // Indicates if it is the default setting.
        public bool IsDefault
        {
            get
            {
                // Reads the selected page's flag, so switching pages changes what the default
                // check box shows.
                return SelectedSettings.IsDefault;
            }
            set
            {
                SelectedSettings.IsDefault = value;
                OnPropertyChanged(() => IsDefault);
            }
        }

        #endregion

        #region Properties - SettingsVM

        // Indica la lista delle impostazioni.
        // Indicates the list of settings.
        public IEnumerable<ISettings> Settings
        {
            get { return _settings; }
        }

        // Indica le impostazioni selezionate.
        // Indicates the selected settings.
        public ISettings SelectedSettings
        {
            get
            {
                if (_selectedSettings == null)
                {
                    // With nothing selected the first page is used, so the screen opens on the
                    // general page. The array is filled in the constructor and always holds four
                    // pages.
                    _selectedSettings = _settings[0];
                }

                return _selectedSettings;
            }
            set
            {
                _selectedSettings = value;
                OnPropertyChanged(() => SelectedSettings);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Costruisce una nuova istanza.
        /// Builds a new instance.
        /// </summary>
        /// <param name="exportTables">Export tables</param>
        public SettingsVM(ref ExportTables exportTables)
            : base()
        {
            // The order here sets the page order, and the first entry is the fallback selection.
            // The export tables are handed on by reference to the data-export page.
            _settings = new ISettings[] 
            {
                new GeneralSettingsVM(),
                new DetailsSettingsVM(),
                new DataExportSettingsVM(ref exportTables),
                new AboutVM()
            };
        }
        #endregion

        #region Public Methods

        // Salva le impostazioni
        // Save the settings
        public void SaveSettings()
        {
            // Every page saves, not only the selected one. Each page applies its own IsDefault
            // flag, so the default choice is made per page.
            foreach (var item in Settings)
            {
                item.SaveSettings();
            }
        }

        // Riporta le impostazioni al loro stato iniziale.
        // Revert the settings to their original state.
        public void RevertSettings()
        {
            foreach (var item in Settings)
            {
                item.RevertSettings();
            }
        }

        // Rilascia la memoria di tutte le risorse.
        // Releases the memory from all resources.
        public override void Dispose()
        {

        }

        #endregion
    }    
}
