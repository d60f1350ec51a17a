using BrineLia;
using System;

namespace FTOProxy.Model.Settings
{
    /// <summary>
    /// Class to represent column info.
    /// </summary>
    public class ColumnInfo : Notify
    {
        #region internal fields
        private string _name;
        private bool _isChecked;
        private int _Width;
        /// <summary>
        /// -1 marks a position never loaded or assigned; LoadFromRegistry keeps it when "IndexView"
        /// is absent.
        /// </summary>
        private int _realIndex = -1;
        #endregion

        #region public fields
        /// <summary>
        /// Gets or sets the column name
        /// </summary>
        /// <value>The name.</value>
        public string Name { get { return _name; } set { _name = value; OnPropertyChanged(() => Name); } }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is checked.
        /// </summary>
        /// <value><c>true</c> if this instance is checked; otherwise, <c>false</c>.</value>
        public bool IsChecked { get { return _isChecked; } set { _isChecked = value; OnPropertyChanged(() => IsChecked); } }

        /// <summary>
        /// Gets or sets the index of the real.
        /// </summary>
        /// <value>The index of the real.</value>
        public int RealIndex { get { return _realIndex; } set { _realIndex = value; } }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>The width.</value>
        public int Width { get { return _Width; } set { _Width = value; } }
        #endregion

        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnInfo"/> class.
        /// </summary>
        public ColumnInfo()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnInfo"/> class.
        /// </summary>
        /// <param name="itemSelector">The item selector.</param>
        public ColumnInfo(ColumnInfo itemSelector)
        {
            Name = itemSelector.Name;
            IsChecked = itemSelector.IsChecked;
            Width = itemSelector.Width;
            RealIndex = itemSelector.RealIndex;
        }
        #endregion

        #region public methods
        /// <summary>
        /// Saves the column info to registry.
        /// </summary>
        /// <param name="path">The path.</param>
        public void SaveFromRegistry(string path, bool isAll)
        {
            // Visibility is written only when isAll is set, so a partial save keeps the stored
            // visibility as it was.
            if( isAll )
            {
                RegHelpers.SaveRegistryDWORD(path + "\\" + Name, "Visible", IsChecked ? 1 : 0);
            }
            RegHelpers.SaveRegistryDWORD(path + "\\" + Name, "IndexView", RealIndex);
            // A width of 0 is never stored, leaving any earlier saved width in place.
            if( Width > 0 )
            {
                RegHelpers.SaveRegistryDWORD(path + "\\" + Name, "Width", Width);
            }
        }

        /// <summary>
        /// Loads column info from registry.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="name">The name.</param>
        /// <returns>The column info entity</returns>
        public static ColumnInfo LoadFromRegistry(string path, string name)
        {
            ColumnInfo lInfo = new ColumnInfo() { Name = name };
            string lPath = "";
            // Path.Combine throws on names with invalid path characters; the plain concatenation
            // still yields a usable registry subkey then.
            try
            {
                lPath = System.IO.Path.Combine(path, name);
            }
            catch( Exception )
            {
                lPath = path + "\\" + name;
            }


            // One scratch value serves all three reads; a later read is applied only when it
            // succeeds, so a failed read never carries an earlier value into another field.
            int lValue = 0;
            if( RegHelpers.ReadRegistryDWORD(lPath, "Visible", ref lValue) )
            {
                // Any stored value other than 1, including 2, reads as hidden.
                lInfo.IsChecked = lValue == 1;
            }
            else
            {
                // A column with no stored "Visible" value is shown, so newly added columns appear
                // by default.
                lInfo.IsChecked = true;
            }

            // A missing or non-positive stored width leaves Width at 0, which SaveFromRegistry
            // treats as "do not write".
            if( RegHelpers.ReadRegistryDWORD(lPath, "Width", ref lValue) && lValue > 0 )
            {
                lInfo.Width = lValue;
            }
            if (RegHelpers.ReadRegistryDWORD(lPath, "IndexView", ref lValue))
            {
                lInfo.RealIndex = lValue;
            }
            return lInfo;

        }

        /// <summary>
        /// Shallow copy of the current instance
        /// </summary>
        /// <returns>Same colum info</returns>
        public ColumnInfo Copy()
        {
            return new ColumnInfo(this);
        }
        #endregion
    }
}
