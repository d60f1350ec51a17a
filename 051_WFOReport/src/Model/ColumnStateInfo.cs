/*
 * Holds the visibility of one named report column, stored in the registry as the value "Visible"
 * under a subkey named after the column beneath Settings.Default.RegMain. IsVisible is the live,
 * change-notifying value and _isVisibleOld the last committed one: Apply commits, Revert discards
 * edits made since the last commit, and Save writes to the registry and then commits.
 */
using System;
using BrineLia;
using WFOReport.Enums;
using WFOReport.Properties;

namespace WFOReport.Model
{
    public class ColumnStateInfo : Notify, IDisposable
    {
        #region Properties
        public string Name { get; private set; }
        public TypeWFOData TypeColumn { get; private set; }

        private bool _isVisible = true;
        public bool IsVisible
        {
            get { return _isVisible; }
            set { _isVisible = value; OnPropertyChanged(() => IsVisible); }
        }
        #endregion //Properties

        #region Fields

        private bool _isVisibleOld;

        #endregion //Fields

        #region Constructors

        public ColumnStateInfo(string name, TypeWFOData typeColumn)
        {
            Name = name;
            TypeColumn = typeColumn;

            bool isVisible = true;
            var state = isVisible.ToString();
            // The ref string starts as "True", so if the read leaves it unchanged the column
            // starts visible; any stored string that bool.TryParse rejects sets isVisible to
            // false, and the column then starts hidden.
            BrineLia.RegHelpers.ReadRegistryString(string.Format("{0}\\{1}", Settings.Default.RegMain, Name), "Visible", ref state, null);
            bool.TryParse(state, out isVisible);
            // Both copies take the loaded value, so a Revert before any edit leaves the column as
            // loaded.
            _isVisibleOld = IsVisible = isVisible;
        }

        #endregion //Constructors

        #region Public methods
        
        #region State

        public void Save()
        {
            BrineLia.RegHelpers.SaveRegistryString(string.Format("{0}\\{1}", Settings.Default.RegMain, Name), "Visible", IsVisible.ToString());
            Apply();
        }

        public void Apply()
        {
            _isVisibleOld = IsVisible;
        }

        public void Revert()
        {
            IsVisible = _isVisibleOld;
        }
        #endregion

        #region IDisposable

        public void Dispose()
        {

        }
        #endregion

        #endregion //Public methods
    }
}
