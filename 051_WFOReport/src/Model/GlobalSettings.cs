/*
 * Process-wide singleton holding report-level display flags and a cache of per-column visibility
 * states, each keeping a live value and a committed copy. The constructor loads the five flags
 * from registry values under Settings.Default.RegMain and commits them. SaveAllSettingsState,
 * ApplyAllSettingsState and RevertAllColumnState act on the flags first and then on every cached
 * ColumnStateInfo, so one call persists, commits or discards both levels together. ShowDates,
 * ShowSingleInput and ShowSummary are written by SaveAllSettingsState, while ShowIS and ShowOOS
 * are written only in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrineLia;
using WFOReport.Enums;
using WFOReport.Properties;

namespace WFOReport.Model
{
    public class GlobalSettings : Notify, IDisposable
    {
        private static GlobalSettings _globalSettings;
        public static GlobalSettings Instance
        {
            get
            {
                // Created lazily on first access; the second null check inside the lock stops two
                // threads that both passed the outer check from each building an instance.
                if (_globalSettings == null)
                {
                    lock (_syncInstance)
                    {
                        if (_globalSettings == null)
                        {
                            _globalSettings = new GlobalSettings();
                        }
                    }
                }

                return _globalSettings;
            }
        }

        private static object _syncInstance = new object();

        /// <summary>
        /// Column states keyed by Name; GetColumnState adds entries and nothing here removes them,
        /// and callers see the list only as IEnumerable.
        /// </summary>
        private List<ColumnStateInfo> _settingsColumns = new List<ColumnStateInfo>();
        public IEnumerable<ColumnStateInfo> SettingsColumns { get { return _settingsColumns; } }
        #region Fields

        #region Columns

        /// <summary>
        /// Each flag below has an Old twin holding its committed value, set by Apply and restored
        /// by Revert.
        /// </summary>
        private bool _isShowISOld = true;
        private bool _isShowIS = true;
        public bool IsShowIS
        {
            get { return _isShowIS; }
            set { _isShowIS = value; OnPropertyChanged(() => IsShowIS); }
        }
        
        private bool _isShowOOSOld = true;
        private bool _isShowOOS = true;
        public bool IsShowOOS
        {
            get { return _isShowOOS; }
            set { _isShowOOS = value; OnPropertyChanged(() => IsShowOOS); }
        }

        #endregion //Columns
        

        private bool _isShowSingleInputOld = true;
        private bool _isShowSingleInput = true;
        public bool IsShowSingleInput
        {
            get { return _isShowSingleInput; }
            set { _isShowSingleInput = value; OnPropertyChanged(() => IsShowSingleInput); }
        }

        private bool _isShowSummaryOld = true;
        private bool _isShowSummary = true;
        public bool IsShowSummary
        {
            get { return _isShowSummary; }
            set { _isShowSummary = value; OnPropertyChanged(() => IsShowSummary); }
        }

        private bool _isShowDatesOld = true;
        private bool _isShowDates = true;
        public bool IsShowDates
        {
            get { return _isShowDates; }
            set { _isShowDates = value; OnPropertyChanged(() => IsShowDates); }
        }

        #endregion //Fields

        /// <summary>
        /// Each flag starts from its own default when its registry value is absent or fails to
        /// parse: IS false, OOS true, the other three false. The field initializers of true are
        /// replaced here, and the Old copies take the loaded values, so Revert before any Apply
        /// restores the loaded values.
        /// </summary>
        private GlobalSettings()
        {
            bool isVisible = false;
            var state = isVisible.ToString();
            BrineLia.RegHelpers.ReadRegistryString(Settings.Default.RegMain, "ShowIS", ref state, state);
            bool.TryParse(state, out isVisible);
            IsShowIS = isVisible;

            isVisible = true;
            state = isVisible.ToString();
            BrineLia.RegHelpers.ReadRegistryString(Settings.Default.RegMain, "ShowOOS", ref state, state);
            bool.TryParse(state, out isVisible);
            IsShowOOS = isVisible;

            isVisible = false;
            state = isVisible.ToString();
            BrineLia.RegHelpers.ReadRegistryString(Settings.Default.RegMain, "ShowSingleInput", ref state, state);
            bool.TryParse(state, out isVisible);
            IsShowSingleInput = isVisible;

            isVisible = false;
            state = isVisible.ToString();
            BrineLia.RegHelpers.ReadRegistryString(Settings.Default.RegMain, "ShowSummary", ref state, state);
            bool.TryParse(state, out isVisible);
            IsShowSummary = isVisible;

            isVisible = false;
            state = isVisible.ToString();
            BrineLia.RegHelpers.ReadRegistryString(Settings.Default.RegMain, "ShowDates", ref state, state);
            bool.TryParse(state, out isVisible);
            IsShowDates = isVisible;
            Apply();
        }

        /// <summary>
        /// Looks a column up by exact, case-sensitive name, and on first request creates it, which
        /// reads its visibility from the registry, and caches it. typeColumn is used only on
        /// creation: a later call with the same name and a different type returns the existing
        /// entry with its first type. SingleOrDefault would throw on two entries with one name;
        /// this method adds only when none is found.
        /// </summary>
        public ColumnStateInfo GetColumnState(string name, TypeWFOData typeColumn)
        {
            ColumnStateInfo columnState = _settingsColumns.SingleOrDefault(s => s.Name.Equals(name));
            if (columnState == null)
            {
                columnState = new ColumnStateInfo(name, typeColumn);
                _settingsColumns.Add(columnState);
            }

            return columnState;
        }

        /// <summary>
        /// Persists and commits the global flags, then each cached column; columns never requested
        /// through GetColumnState are not written.
        /// </summary>
        public void SaveAllSettingsState()
        {
            Save();
            foreach (var cs in _settingsColumns)
            {
                cs.Save();
            }
        }

        public void ApplyAllSettingsState()
        {
            Apply();
            foreach (var cs in _settingsColumns)
            {
                cs.Apply();
            }
        }

        public void RevertAllColumnState()
        {
            Revert();
            foreach (var cs in _settingsColumns)
            {
                cs.Revert();
            }
        }

        /// <summary>
        /// Writes three of the five flags; IS and OOS go to the registry only in Dispose. The Apply
        /// afterwards makes the written values the new revert point.
        /// </summary>
        private void Save()
        {
            BrineLia.RegHelpers.SaveRegistryString(Settings.Default.RegMain, "ShowDates", IsShowDates.ToString());
            BrineLia.RegHelpers.SaveRegistryString(Settings.Default.RegMain, "ShowSingleInput", IsShowSingleInput.ToString());
            BrineLia.RegHelpers.SaveRegistryString(Settings.Default.RegMain, "ShowSummary", IsShowSummary.ToString());
            Apply();
        }

        private void Apply()
        {
            _isShowDatesOld = IsShowDates;
            _isShowISOld = IsShowIS;
            _isShowOOSOld = IsShowOOS;
            _isShowSingleInputOld = IsShowSingleInput;
            _isShowSummaryOld = IsShowSummary;
        }

        /// <summary>
        /// Assigns through the properties rather than the fields, so each restored flag raises its
        /// change notification and bound views update.
        /// </summary>
        private void Revert()
        {
            IsShowDates = _isShowDatesOld;
            IsShowIS = _isShowISOld;
            IsShowOOS = _isShowOOSOld;
            IsShowSingleInput = _isShowSingleInputOld;
            IsShowSummary = _isShowSummaryOld;
        }

        /// <summary>
        /// Writes the IS and OOS flags, which Save does not write, so their values reach the
        /// registry only when this method is called.
        /// </summary>
        public void Dispose()
        {
            BrineLia.RegHelpers.SaveRegistryString(Settings.Default.RegMain, "ShowIS", IsShowIS.ToString());
            BrineLia.RegHelpers.SaveRegistryString(Settings.Default.RegMain, "ShowOOS", IsShowOOS.ToString());
        }
    }
}
