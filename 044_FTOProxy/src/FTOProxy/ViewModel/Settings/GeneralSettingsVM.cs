using System.Linq;
using System.Windows.Input;
using FTOProxy.EnumsType;
using FTOProxy.Interface;
using FTOProxy.Model;
using FTOProxy.Model.Settings;
using FTOProxy.Properties;
using BrineLia;

namespace FTOProxy.ViewModel.Settings
{
    /// <summary>
    /// General page. It edits a copy of the global Params table, so nothing reaches the global
    /// settings until SaveSettings runs.
    /// </summary>
    public class GeneralSettingsVM : BaseViewModel, ISettings
    {
        #region Fields - GeneralSettingsVM

        // Indica le colonne della tabella Params.
        // Indicates the columns of the Params table.
        private TableInfo _table;

        // Indica se l'impostazione è quella di default.
        // Indicates whether the setting is the default.
        private bool _isDefault;

        // Indica le informazioni sulla colonna degli input della tabella Params.
        // Indicates information about the column of the Params table.
        private ColumnInfo _inputColumn;

        // Indica se gli elementi che compongono la colonna ID verranno raggruppati nella colonna Strategy Name
        // Indicates whether the elements that make up the ID column will be grouped in the Strategy Name column.
        private bool _isStrategyNameInputsAggregate;

        // Indica l'intervallo di tempo per aggiornnare la tabella dei parametri
        // Indicates the time interval to update the parameters table
        private int _checkChangesTime;

        #endregion

        #region Properties General

        // Indica il titolo
        // Indicates the title
        public string Title
        {
            get { return Resources.TitleGeneralSettings; }
        }

        // Indica le informazioni globali dell'utente.
        // Indicates the global user information.
        public FTOGlobalSettings GlobalSettings
        {
            get { return FTOGlobalSettings.Instance; }
        }

        // Indica le colonne della tabella Params.
        // Indicates the columns of the Params table.
        public TableInfo Table
        {
            get { return _table; }
        }

        // Indica se l'impostazione è quella di default.
        // Indicates whether the setting is the default.
        public bool IsDefault
        {
            get
            {
                return _isDefault;
            }
            set
            {
                _isDefault = value;
                OnPropertyChanged(() => IsDefault);
            }
        }

        // Indica se gli elementi che compongono la colonna ID verranno raggruppati nella colonna Strategy Name
        // Indicates whether the elements that make up the ID column will be grouped in the Strategy Name column.
        public bool IsStrategyNameInputsAggregate
        {
            get
            {
                return _isStrategyNameInputsAggregate;
            }
            set
            {
                _isStrategyNameInputsAggregate = value;
                if (value)
                {
                    // Turning aggregation on takes the Inputs column out of the table and keeps it
                    // in _inputColumn. SingleOrDefault throws if the table holds more than one
                    // column with that name.
                    _inputColumn = Table.Columns.SingleOrDefault(c => c.Name.Equals(ETypeGeneralColumn.Inputs.ToString()));
                    if (_inputColumn != null)
                    {
                        // Remembers where the column stood so that turning aggregation off puts it
                        // back in the same place.
                        _inputColumn.RealIndex = Table.Columns.IndexOf(_inputColumn);
                        Table.Columns.Remove(_inputColumn);
                    }
                }
                else
                {
                    // The guard keeps the Inputs column from being added twice when the flag is
                    // switched off while the column is already there.
                    if (!Table.Columns.Any(c => c.Name.Equals(ETypeGeneralColumn.Inputs.ToString())))
                    {
                        if (_inputColumn != null)
                        {
                            Table.Columns.Insert(_inputColumn.RealIndex, _inputColumn);
                        }
                        else
                        {
                            // With no remembered column, a new checked Inputs column is added at
                            // the end. Its RealIndex equals the count before the add, which is its
                            // index after it.
                            Table.Columns.Add(new ColumnInfo { Name = ETypeGeneralColumn.Inputs.ToString(), IsChecked = true, RealIndex = Table.Columns.Count });
                        }
                    }
                }
                OnPropertyChanged(() => IsStrategyNameInputsAggregate);
            }
        }

        // Indica l'intervallo di tempo per aggiornnare la tabella dei parametri.
        // Indicates the time interval to update the parameters table.
        public int CheckChangesTime
        {
            get { return _checkChangesTime; }
            set
            {
                _checkChangesTime = value;
                OnPropertyChanged(() => CheckChangesTime);
                // The title is derived from the interval, so both must be notified to keep the
                // label in step.
                OnPropertyChanged(() => CheckChangesTimeTitle); 
            }
        }

        // Indica un titolo per l'intervallo di tempo per aggiornnare la tabella dei parametri.
        // Indicates a title for the time interval to update the parameters table.
        public string CheckChangesTimeTitle
        {
            get 
            { 
                // The interval is in milliseconds. For example, 1500 gives 1.5 and 1234 gives
                // 1.23.
                var totalSec = System.Math.Round((CheckChangesTime / 1000.0), 2);
                return  string.Format("{0} {1}", totalSec, Resources.Sec);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Costruisce una nuova istanza.
        /// Builds a new instance.
        /// </summary>
        public GeneralSettingsVM()
            : base()
        {
            _table = GlobalSettings.TableGeneral.Copy();
            _inputColumn = GlobalSettings.InputColumn != null ? GlobalSettings.InputColumn.Copy() : null;
            // When aggregation is stored as on, the saved column is first put back in the table.
            // The setter below then removes it again and records its current index.
            if (GlobalSettings.IsStrategyNameInputsAggregate && _inputColumn != null)
            {
                _table.Columns.Insert(_inputColumn.RealIndex, _inputColumn);
            }
            IsStrategyNameInputsAggregate = GlobalSettings.IsStrategyNameInputsAggregate;
            _checkChangesTime = GlobalSettings.CheckChangesTime; 
        }

        #endregion

        #region Public Methods - ISettings

        // Salva le impostazioni
        // Save the settings
        public void SaveSettings()
        {
            // The Inputs column is put back before the table is stored, so the saved table stays
            // complete and aggregation only hides the column. Saving twice without toggling
            // inserts the column again.
            if (IsStrategyNameInputsAggregate && _inputColumn != null)
            {
                Table.Columns.Insert(_inputColumn.RealIndex, _inputColumn);
            }
            GlobalSettings.TableGeneral = Table;
            GlobalSettings.IsStrategyNameInputsAggregate = IsStrategyNameInputsAggregate; 
            GlobalSettings.CheckChangesTime = CheckChangesTime;
            GlobalSettings.SaveGeneralSettings(IsDefault);
        }

        // Riporta le impostazioni al loro stato iniziale.
        // Revert the settings to their original state.
        public void RevertSettings()
        {
            
        }

        #endregion

        #region Commands - GeneralSettingsVM

        // Indica il comando per selezionare tutte le colonne.
        // Indicates the command to select all columns.
        public ICommand CheckColumnsCommand
        {
            // A new command is created on every read of the property.
            get { return new BaseCommand(x => SelectColumns(x)); }
        }

        // Seleziona le colonne.
        // Select columns.
        private void SelectColumns(object x)
        {
            foreach (var item in Table.Columns)
            {
                // Only a parameter whose text is "True", in any case, checks every column. Null
                // and any other value uncheck them all.
                item.IsChecked = x != null && x.ToString().Equals("True", System.StringComparison.InvariantCultureIgnoreCase);
            }
        }
        #endregion

        #region Public Methods - GeneralSettingsVM

        // Rilascia la memoria di tutte le risorse.
        // Releases the memory from all resources.
        public override void Dispose()
        {
            
        }

        #endregion
    }
}
