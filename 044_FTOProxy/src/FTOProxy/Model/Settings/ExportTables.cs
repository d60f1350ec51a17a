using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using FTOProxy.EnumsType;
using BrineLia;

namespace FTOProxy.Model.Settings
{
    /// <summary>
    /// Exports tables.
    /// </summary>
    public class ExportTables : Notify
    {
        /// <summary>
        /// Gets the tables.
        /// </summary>
        /// <value>
        /// The tables.
        /// </value>
        public ObservableCollection<ExportTable> Tables { get; private set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether this instance is show filters.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is show filters; otherwise, <c>false</c>.
        /// </value>
        public Boolean IsShowFilters {
            get {
                return _isShowFilters;
            }
            set {
                _isShowFilters = value;
                OnPropertyChanged(() => IsShowFilters);
            }
        }
        private Boolean _isShowFilters = true;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is show headers.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is show headers; otherwise, <c>false</c>.
        /// </value>
        public Boolean IsShowHeaders {
            get {
                return _isShowHeaders;
            }
            set {
                _isShowHeaders = value;
                OnPropertyChanged(() => IsShowHeaders);
            }
        }
        private Boolean _isShowHeaders = true;

        /// <summary>
        /// Gets the registry data export path.
        /// </summary>
        /// <value>
        /// The registry data export path.
        /// </value>
        public String RegistryDataExportPath {
            get {
                return FTOGlobalSettings.RegistryDataExportPath;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportTables"/> class.
        /// </summary>
        public ExportTables() {
            this.Tables = new ObservableCollection<ExportTable>();
            Int32 val = 1;
            // The field keeps its initializer of true whenever the read reports false; only a
            // stored 1 turns headers on, any other stored value turns them off.
            if (RegHelpers.ReadRegistryDWORD(this.RegistryDataExportPath, "IsShowHeaders", ref val)) {
                this._isShowHeaders = val == 1;
            }
            val = 0;
            // As with headers, a failed read leaves the field at true; only a stored 1 counts as
            // showing filters.
            if (RegHelpers.ReadRegistryDWORD(this.RegistryDataExportPath, "IsShowFilters", ref val)) {
                this._isShowFilters = val == 1;
            }
            List<ExportTable> tables = new List<ExportTable>();
            // Every member of ETypeTableExport gets one entry, so the list always holds each table
            // type exactly once.
            foreach (ETypeTableExport type in Enum.GetValues(typeof(ETypeTableExport))) {
                tables.Add(new ExportTable(type));
            }
            // Order comes from each table's Index rather than the enum order; Save later writes
            // each table's position in this list.
            foreach (ExportTable item in tables.OrderBy(t => t.Index)) {
                Tables.Add(item);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportTables"/> class as a copy of another instance.
        /// </summary>
        /// <param name="obj">The object.</param>
        private ExportTables(ExportTables obj) {
            // Fields are set directly, so no change notifications are raised on the new copy.
            this._isShowFilters = obj._isShowFilters;
            this._isShowHeaders = obj._isShowHeaders;
            this.Tables = new ObservableCollection<ExportTable>();
            // Each table is copied, so edits on the copy do not reach the source's tables.
            obj.Tables.ForEach(t => {
                this.Tables.Add(t.Copy());
            });
        }

        /// <summary>
        /// Sets the object.
        /// </summary>
        /// <param name="obj">The object.</param>
        public void SetObj(ExportTables obj) {
            // Fields are set without notifying, and the table collection is shared with obj rather
            // than copied.
            this._isShowFilters = obj._isShowFilters;
            this._isShowHeaders = obj._isShowHeaders;
            this.Tables = obj.Tables;
        }
        
        /// <summary>
        /// Saves the specified is default.
        /// </summary>
        /// <param name="isDefault">if set to <c>true</c> [is default].</param>
        public void Save(Boolean isDefault) {
            // The two display flags go to the registry only for the default save, while the tables
            // are saved either way.
            if (isDefault) {
                RegHelpers.SaveRegistryDWORD(this.RegistryDataExportPath, "IsShowHeaders", this.IsShowHeaders ? 1 : 0);
                RegHelpers.SaveRegistryDWORD(this.RegistryDataExportPath, "IsShowFilters", this.IsShowFilters ? 1 : 0);
            }
            for (int i = 0; i < Tables.Count; i++) {
                // The loop position becomes the table's saved order, so reordering Tables before
                // saving changes what is stored.
                Tables[i].Save(i, isDefault);
            }
        }

        /// <summary>
        /// Copies this instance.
        /// </summary>
        /// <returns></returns>
        public ExportTables Copy() {
            return new ExportTables(this);
        }
    }
}
