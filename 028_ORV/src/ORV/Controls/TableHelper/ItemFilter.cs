/*
 * Holds one table filter row (column name, index, threshold value, logic and operation enums) with
 * change notification, and stores a set of them in the registry. SaveFromRegistry wipes the filter
 * subtree and writes one numbered subkey per filter, and LoadFromRegistry reads those numbered
 * subkeys back into a list; TableInfo uses the pair to keep and restore its filters. The int-typed
 * Selected*Index properties expose the enums as positions for list controls, and the Logic and
 * Operation setters notify both forms so bound views stay in step. Equality compares all five
 * values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ORV.Properties;
using BrineLia;
using Trace = System.Diagnostics.Trace;

namespace ORV.Controls.TableHelper
{
    /// <summary>
    /// Информация о колонках фильтра
    /// </summary>
    public class ItemFilter : Notify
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
        public int Index
        {
            get { return _index; }
            set
            {
                _index = value;
                OnPropertyChanged(() => Index);
            }
        }
        public double Value
        {
            get { return _value; }
            set
            {
               _value = value;
                OnPropertyChanged(() => Value);
            }
        }
        public EFilterLogic Logic
        {
            get { return _logic; }
            set
            {
                _logic = value;
                OnPropertyChanged(() => Logic);
                OnPropertyChanged(() => SelectedLogicIndex);
            }
        }
        /// <summary>
        /// Exposes Logic as its underlying int so a selector control can bind by position; the
        /// setter goes through Logic, which raises change notices for both properties.
        /// </summary>
        public int SelectedLogicIndex
        {
            get { return (int)Logic; }
            set { Logic = (EFilterLogic)value; }
        }
        public EFilterOperation Operation
        {
            get { return _operation; }
            set
            {
                _operation = value;
                OnPropertyChanged(() => Operation);
                OnPropertyChanged(() => SelectedOperationIndex);
            }
        }
        /// <summary>
        /// Same position mapping for Operation; setting it goes through Operation so both
        /// properties notify.
        /// </summary>
        public int SelectedOperationIndex
        {
            get { return (int)Operation; }
            set { Operation = (EFilterOperation)value; }
        }

        string _name;
        int _index;
        double _value;
        EFilterLogic _logic;
        EFilterOperation _operation;

        #endregion

        #region Constructors

        public ItemFilter()
        {
        }
        /// <summary>
        /// Copy constructor writes the backing fields directly, so no change notifications fire for
        /// the new object.
        /// </summary>
        public ItemFilter(ItemFilter item)
        {
            _name = item.Name;
            _index = item.Index;
            _value = item.Value;
            _logic = item.Logic;
            _operation = item.Operation;
        }


        /// <summary>
        /// Hashes the concatenated text of the same five values that Equals compares, so filters
        /// that are Equal always get the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return (Name + Logic + Operation + Value + Index).GetHashCode();
        }

        /// <summary>
        /// Value equality over all five fields; List.IndexOf in TableInfo relies on it, so two
        /// filters with identical values are both found at the first one's position.
        /// </summary>
        public override bool Equals(object obj)
        {
            ItemFilter item = obj as ItemFilter;
            if (item == null) return false;
            return item.Name == Name && item.Index == Index && item.Value == Value && item.Logic == Logic && item.Operation == Operation;
        }

        /// <summary>
        /// Stores filters under path joined with the RegFilterTable setting. The whole subtree is
        /// removed first so filters deleted from the list do not linger; then each filter goes into
        /// a subkey named by its Index, so filters sharing an Index write into the same subkey and
        /// the last one wins. A null or empty sequence leaves the subtree removed.
        /// </summary>
        public static void SaveFromRegistry(string path, IEnumerable<ItemFilter> filters)
        {
            string cpath = "";
            // Path.Combine throws on a null argument or invalid path characters; the fallback
            // joins the parts with a backslash instead.
            try
            {
                cpath = Path.Combine(path, Settings.Default.RegFilterTable);
            }
            catch (Exception)
            {
                cpath = String.Format("{0}\\{1}", path, Settings.Default.RegFilterTable);
            }

            RegHelpers.RemoveRegistryKeys(cpath);

            if (filters != null && filters.Any())
            {
                string p;
                foreach (ItemFilter item in filters)
                {
                    p = String.Format("{0}\\{1}", cpath, item.Index);
                    RegHelpers.SaveRegistryString(p, "Name", item.Name);
                    RegHelpers.SaveRegistryDouble(p, "Value", item.Value);
                    RegHelpers.SaveRegistryDWORD(p, "Logic", (int)item.Logic);
                    RegHelpers.SaveRegistryDWORD(p, "Operation", (int)item.Operation);
                }
            }
        }

        /// <summary>
        /// Reads back what SaveFromRegistry wrote: lists the subkeys under the filter table path
        /// and builds one ItemFilter per all-digit subkey name, taking Index from that name.
        /// Returns an empty list when there are no subkeys.
        /// </summary>
        public static List<ItemFilter> LoadFromRegistry(string path)
        {
            string[] files = new string[] { };
            string cpath = "";
            try
            {
                cpath = Path.Combine(path, Settings.Default.RegFilterTable);
            }
            catch (Exception)
            {
                cpath = String.Format("{0}\\{1}", path, Settings.Default.RegFilterTable);
            }
            RegHelpers.ReadRegistryKeysBySubPath(cpath, ref files);

            List<ItemFilter> tempList = new List<ItemFilter>();

            if (files != null && files.Any())
            {
                int index;
                ItemFilter item;
                string strTemp;
                int intTemp;
                double dblTemp;
                string p;
                foreach (string file in files)
                {
                    // Only subkeys whose names are all digits count as filters; any other subkey
                    // is skipped.
                    if (file.All(ch=>Char.IsDigit(ch)))
                    {
                        index = int.Parse(file);
                        item = new ItemFilter() { Index = index };

                        strTemp = "";
                        intTemp = 0;
                        dblTemp = 0.0;

                        try
                        {
                            p = Path.Combine(cpath, file);
                        }
                        catch (Exception)
                        {
                            p = String.Format("{0}\\{1}", cpath, file);
                        }
                        // A failed read exits the whole foreach with break, not continue, so every
                        // subkey after this one in enumeration order is left out too; the list
                        // keeps only filters fully read before it.
                        if (!RegHelpers.ReadRegistryString(p, "Name", ref strTemp)) break; 
                            //ItemFilter не добавиться
                        item.Name = strTemp;

                        if (!RegHelpers.ReadRegistryDouble(p, "Value", ref dblTemp)) break; 
                        item.Value = dblTemp;

                        if (!RegHelpers.ReadRegistryDWORD(p, "Logic", ref intTemp)) break; 
                        try
                        {
                            item.Logic = (EFilterLogic)intTemp;
                        }
                        catch (Exception ex)
                        {
                            Trace.TraceError(ex.Message);
                            break;
                        }

                        if (!RegHelpers.ReadRegistryDWORD(p, "Operation", ref intTemp)) break;
                        try
                        {
                            item.Operation = (EFilterOperation)intTemp;
                        }
                        catch (Exception ex)
                        {
                            Trace.TraceError(ex.Message);
                            break;
                        }                        
                        tempList.Add(item);
                    }
                }
            }

            return tempList;
        }

        /// <summary>
        /// Returns a new array of the metric names offered for filtering on each call. Names that
        /// ItemSelector.GetCountSimbolsDefault does not list, such as Custom Fitness Value and
        /// Custom Criteria, fall to its Auto format default.
        /// </summary>
        public static string[] GetFunctions()
        {
            return new[]
                       {
                           "Avg Bars in Loser", 
                           "Avg Bars in Winner", 
                           "Avg Losing Trade", 
                           "Avg Trade", 
                           "Avg Winning Trade", 
                           "Custom Fitness Value", 
                           "Gross Loss", "Gross Profit", 
                           "Losing Trades", 
                           "Max Consecutive Losers", 
                           "Max Consecutive Winners", 
                           "Max Intraday Drawdown", 
                           "Net Profit", 
                           "% Profitable", 
                           "Profit Factor", 
                           "Return on Account", 
                           "Total Trades", 
                           "Win Loss Ratio", 
                           "Winning Trades",
                           "Custom Criteria"
                       };
        }

        #endregion


        /// <summary>
        /// Value copy through the copy constructor; TableInfo copies its filter lists this way so
        /// edits to the copy leave the source unchanged.
        /// </summary>
        public ItemFilter Copy()
        {
            return new ItemFilter(this);
        }
    }
}
