/*
 * Backs a table settings panel that edits a TableInfo's sort headers, filters and visible columns.
 * The constructor subscribes to the SortHeaders and Filters collections, so each add, remove or
 * clear raises HaveSortItems or HaveFilterItems. Dispose detaches those handlers. Commands get
 * their target from the command parameter and change TableInfoObj directly. The string arrays feed
 * combo boxes with operator symbols, logic words, function columns and headers still free for
 * sorting.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ORV.Properties;
using BrineLia;
using ORV.Controls.TableHelper;

namespace ORV.Controls
{
    public class TableSettingsVM : BaseViewModel
    {
        public TableInfo TableInfoObj { get; set; }
        public string[] TextFilters => _textFilters;
        public string[] TextLogic => _textLogic;

        /// <summary>
        /// Keeps the order of the headers array. A header is included when it matches any function
        /// name, ignoring case. The array is rebuilt on every read.
        /// </summary>
        public string[] Functions => _headers.Where(h => _functions.Any(f => f.Equals(h, StringComparison.InvariantCultureIgnoreCase))).ToArray();

        public bool HaveSortItems => TableInfoObj.SortHeaders.Count > 0;
        public bool HaveFilterItems => TableInfoObj.Filters.Count > 0;
        private string[] _headers;

        /// <summary>
        /// Headers that no sort entry names yet, compared ignoring case. For headers A, B and C
        /// with a sort on "b", the result is A and C. Bindings only re-read it when a change for
        /// UnUsedHeaders is raised.
        /// </summary>
        public string[] UnUsedHeaders => 
            _headers.Where(h => !TableInfoObj.SortHeaders.Any(n => n.Name.Equals(h, StringComparison.InvariantCultureIgnoreCase))).ToArray();


        public bool IsDefaultView
        {
            get => _isDefaultView;
            set
            {
                _isDefaultView = value;
                OnPropertyChanged(() => IsDefaultView);
            }
        }

        public bool IsDefaultSorting
        {
            get => _isDefaultSorting;
            set
            {
                _isDefaultSorting = value;
                OnPropertyChanged(() => IsDefaultSorting);
            }
        }

        public bool IsDefaultFilters
        {
            get => _isDefaultFilters;
            set
            {
                _isDefaultFilters = value;
                OnPropertyChanged(() => IsDefaultFilters);
            }
        }


        public int TabSelectedIndex
        {
            get => _tabSelectedIndex;
            set
            {
                _tabSelectedIndex = value;
                OnPropertyChanged(() => TabSelectedIndex);
            }
        }

        /// <summary>
        /// One string per enum value, in the order Enum.GetValues returns them. A value with no
        /// mapping gives an empty string.
        /// </summary>
        private readonly string[] _textFilters = 
            Enum.GetValues(typeof(EFilterOperation)).Cast<EFilterOperation>().Select(o => GetTextByOperation(o)).ToArray();
        private readonly string[] _textLogic =
            Enum.GetValues(typeof(EFilterLogic)).Cast<EFilterLogic>().Select(o => GetTextByLogic(o)).ToArray(); 
        private readonly string[] _functions = 
            ItemFilter.GetFunctions().OrderBy(o => o).Select(o => o).ToArray();



        /// <summary>
        /// The handlers added here keep this view model reachable from the TableInfo collections
        /// until Dispose removes them.
        /// </summary>
        public TableSettingsVM(string[] headers, TableInfo tableInfo) : base(null)
        {
            _headers = headers;
            TableInfoObj = tableInfo;

            TableInfoObj.SortHeaders.CollectionChanged += SortHeaders_CollectionChanged;
            TableInfoObj.Filters.CollectionChanged += Filters_CollectionChanged;

        }

        /// <summary>
        /// A value without a case falls to default and returns an empty string.
        /// </summary>
        public static string GetTextByOperation(EFilterOperation operation)
        {
            var result = "";
            switch (operation)
            {
                case ORV.Controls.TableHelper.EFilterOperation.More:
                    result = ">";
                    break;
                case ORV.Controls.TableHelper.EFilterOperation.MoreEqually:
                    result = "≥";
                    break;
                case ORV.Controls.TableHelper.EFilterOperation.Less:
                    result = "<";
                    break;
                case ORV.Controls.TableHelper.EFilterOperation.LessEqually:
                    result = "≤";
                    break;
                case ORV.Controls.TableHelper.EFilterOperation.Equally:
                    result = "=";
                    break;
                case ORV.Controls.TableHelper.EFilterOperation.NotEqually:
                    result = "<>";
                    break;
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// The words come from the Resources strings, and an unmapped value gives an empty string.
        /// </summary>
        public static string GetTextByLogic(EFilterLogic logic)
        {
            var result = "";
            switch (logic)
            {
                case ORV.Controls.TableHelper.EFilterLogic.And:
                    result = Resources._and;
                    break;
                case ORV.Controls.TableHelper.EFilterLogic.Or:
                    result = Resources._or;
                    break;
                default:
                    break;
            }

            return result;
        }

        private void Filters_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged(() => HaveFilterItems); ;
        }

        private void SortHeaders_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged(() => HaveSortItems);
        }

        /// <summary>
        /// Only a ComboBox parameter does anything. UnUsedHeaders is raised before the drop-down
        /// opens, so a binding to it drops headers sorted since the last open.
        /// </summary>
        public ICommand OpenComboListCommand => new BaseCommand(x =>
        {
            var combosort = x as ComboBox;
            if (combosort != null)
            {
                OnPropertyChanged(() => UnUsedHeaders);
                combosort.Visibility = Visibility.Visible;
                combosort.IsDropDownOpen = true;
            }
        });

        /// <summary>
        /// The parameter is matched by reference, so it must be the TableInfoObj collection itself.
        /// Anything else, including null, does nothing. Clear then fires CollectionChanged, which
        /// updates the Have flags.
        /// </summary>
        public ICommand ClearCommand => new BaseCommand(x =>
        {
            if (x != null)
            {
                if (x == TableInfoObj.SortHeaders)
                    TableInfoObj.SortHeaders.Clear();
                else if (x == TableInfoObj.Filters)
                    TableInfoObj.Filters.Clear();
            }
        });


        /// <summary>
        /// Other types, and items not in their collection, are ignored.
        /// </summary>
        public ICommand ItemDeleteCommand => new BaseCommand(x =>
        {
            if (x != null)
            {
                if (x is SortHeader && TableInfoObj.SortHeaders.Contains(x as SortHeader))
                    TableInfoObj.SortHeaders.Remove(x as SortHeader);
                else if (x is ItemFilter && TableInfoObj.Filters.Contains(x as ItemFilter))
                    TableInfoObj.Filters.Remove(x as ItemFilter);
            }
        });
        /// <summary>
        /// A parameter whose text is "True" in any case checks every column. Null or any other
        /// value, such as "False", unchecks them all.
        /// </summary>
        public ICommand CheckColumnsCommand => new BaseCommand(x =>
        {
            foreach (var it in TableInfoObj.ShowColumns)
                it.IsChecked = x != null && x.ToString().Equals("True", StringComparison.InvariantCultureIgnoreCase);
        });


        /// <summary>
        /// Uses the current TableInfoObj. If that property was replaced after construction, the
        /// original handlers stay attached.
        /// </summary>
        public override void Dispose()
        {
            TableInfoObj.SortHeaders.CollectionChanged -= SortHeaders_CollectionChanged;
            TableInfoObj.Filters.CollectionChanged -= Filters_CollectionChanged;
        }
        private bool _isDefaultView;
        private bool _isDefaultSorting;
        private bool _isDefaultFilters;
        private int _tabSelectedIndex;
    }
}
