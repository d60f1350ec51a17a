/*
 * One entry of a table's sort list: the column name and sort direction, kept as a per-column
 * registry value. Equality and the standard hash use only Name, so list lookups find a column's
 * entry whatever its direction, while GetHashCode2 also covers the direction. LoadFromRegistry
 * returns null for a column with no stored direction, and TableInfo then leaves that column out of
 * its sort list.
 */
using System;
using System.ComponentModel;
using System.IO;
using ORV.Properties;
using BrineLia;

namespace ORV.Controls.TableHelper
{
    public class SortHeader : Notify
    {
        #region Fields

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged(() => Name);
            }
        }

        /// <summary>
        /// Можно ли удалить из списка сортировок при сбросе. 
        /// True - удаляется. False - не удалять
        /// </summary>
        public bool CanRemove;

        public ListSortDirection Direction { get; set; }

        /// <summary>
        /// Индекс выбраного напрваления сортировки
        /// </summary>
        public int SelectedIndex
        {
            // 0 for ascending, 1 for descending; in the setter 0 means ascending and any other
            // value descending, so an unexpected stored number loads as descending.
            get
            {
                if (Direction == ListSortDirection.Ascending)
                    return 0;
                return 1;
            }
            set { Direction = value == 0 ? ListSortDirection.Ascending : ListSortDirection.Descending; }
        }

        string _name;

        #endregion

        #region Constructors

        public SortHeader()
        {
        }
        public SortHeader(SortHeader sortHeader)
        {
            Name = sortHeader.Name;
            Direction = sortHeader.Direction;
            CanRemove = sortHeader.CanRemove;
        }

        /// <summary>
        /// Two entries are equal when their names match, whatever their direction; GetHashCode
        /// hashes Name only to match this, so Name must be non-null there.
        /// </summary>
        public override bool Equals(object obj)
        {
            SortHeader sortHeader = obj as SortHeader;
            if (sortHeader == null) return false;
            return sortHeader.Name == Name;
        }
        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }
        /// <summary>
        /// Hash over the name followed by the direction index, e.g. the text Net Profit1 for
        /// descending, to tell apart entries that Equals treats as the same.
        /// </summary>
        public int GetHashCode2()
        {
            return (Name + SelectedIndex).GetHashCode();
        }

        /// <summary>
        /// Stores the direction index as SelectedIndex under path\Name, or deletes that value when
        /// isRemove is set; TableInfo uses the delete form to clear entries from the previous
        /// default sort.
        /// </summary>
        public void SaveFromRegistry(string path, bool isRemove)
        {
            string cpath = String.Format("{0}\\{1}", path, Name);
            if (!isRemove)
            {
                RegHelpers.SaveRegistryString(cpath, "SelectedIndex", SelectedIndex.ToString());
            }
            else
            {
                RegHelpers.RemoveRegistryKey(cpath, "SelectedIndex");
            }
        }

        public static SortHeader LoadFromRegistry(string path, string name)
        {
            SortHeader ret = new SortHeader() { Name = name };
            string val = "";
            string cpath = "";
            try
            {
                cpath = Path.Combine(path, name);
            }
            catch (Exception)
            {
                cpath = String.Format("{0}\\{1}", path, name);
            }
            int index;
            // A stored text that is not a number reads as 0, which means ascending.
            if (RegHelpers.ReadRegistryString(cpath, "SelectedIndex", ref val))
            {
                index = 0;
                Int32.TryParse(val, out index);
                ret.SelectedIndex = index;
            }
            else
            {
                return null;
            }

            return ret;
        }

        #endregion

        public SortHeader Copy()
        {
            return new SortHeader(this);
        }
    }
}
