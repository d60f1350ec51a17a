/*
 * A view model for the instrument list. It hands add, format and sort actions to delegates
 * supplied by the caller, passing them the window handle taken from the command's UI element.
 * Selection changes recompute whether any selected item is removable and whether exactly one is
 * selected. Column widths are stored with change notification.
 */
using BrineLia;
using System;
using System.Linq;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows;

namespace ResourcesManaged.ViewModel
{
    public class FormatInstrumentsVM : FormatBaseVM<InstrumentItem>
    {
        #region Construktor/properties

        /// <summary>
        /// The fourth base argument is passed as null. The sort delegate is kept in SortAction
        /// instead.
        /// </summary>
        public FormatInstrumentsVM(
            Func<IntPtr, InstrumentItem[]> addFunc,
            Action<IntPtr, InstrumentItem> formatAction,
            Action<IntPtr, InstrumentItem[]> removeAction,
            Func<int, InstrumentItem[]> sortAction,
            InstrumentItem[] items,
            int[] startSelectedIndexes)
            : base(
                addFunc,
                formatAction,
                removeAction,
                null,
                items,
                startSelectedIndexes)
        {
            ActionSelectedChanged = () =>
            {
                OnPropertyChanged(() => SelectedItems);

                // The Cast throws if any selected object is not an InstrumentItem. An empty
                // selection gives false.
                IsSelectedAnyRemovable = SelectedItems != null &&
                                         SelectedItems.Cast<InstrumentItem>().Any(i => i.IsRemovable == true);
                // Formatting is enabled only for exactly one selected item.
                IsSelectedFormat = SelectedItems != null &&
                                   SelectedItems.Count == 1;
            };

            SortAction = sortAction;
        }

        /// <summary>
        /// Receives the sort key parsed by SortCommand and returns the items to apply.
        /// </summary>
        public Func<int, InstrumentItem[]> SortAction { get; set; }


        public double DataWidth { get { return _dataWidth; }
            set
            {
                // Every width setter passes the value with 50 through the base CheckWidth, then
                // always raises the change event.
                _dataWidth = CheckWidth(
                    value,
                    50);
                OnPropertyChanged(() => DataWidth);
            }
        }
        public double InstrumentWidth { get { return _instrumentWidth; }
            set
            {
                _instrumentWidth = CheckWidth(
                    value,
                    50);
                OnPropertyChanged(() => InstrumentWidth);
            }
        }
        public double RangeWidth { get { return _rangeWidth; }
            set
            {
                _rangeWidth = CheckWidth(
                    value,
                    50);
                OnPropertyChanged(() => RangeWidth);
            }
        }
        public double LastDateWidth { get { return _lastDateWidth; }
            set
            {
                _lastDateWidth = CheckWidth(
                    value,
                    50);
                OnPropertyChanged(() => LastDateWidth);
            }
        }
        public double IntervalWidth { get { return _intervalWidth; }
            set
            {
                _intervalWidth = CheckWidth(
                    value,
                    50);
                OnPropertyChanged(() => IntervalWidth);
            }
        }
        public double SubChartWidth { get { return _subChartWidth; }
            set
            {
                _subChartWidth = CheckWidth(
                    value,
                    50);
                OnPropertyChanged(() => SubChartWidth); 
            }
        }
        /// <summary>
        /// All widths start as double.NaN until a value is set.
        /// </summary>
        private double _dataWidth = double.NaN;
        private double _instrumentWidth = double.NaN;
        private double _rangeWidth = double.NaN;
        private double _lastDateWidth = double.NaN;
        private double _intervalWidth = double.NaN;
        private double _subChartWidth = double.NaN;

        #endregion

        #region Commands

        /// <summary>
        /// Each read of this property builds a new command. The parameter is expected to be a
        /// UIElement, whose window handle is given to AddFunc.
        /// </summary>
        public override ICommand AddCommand =>
            new BaseCommand(uiEl =>
            {
                IntPtr ptr = IntPtr.Zero;
                UIHelper.GetHwndFromUI(uiEl as UIElement, out ptr);

                if (AddFunc != null)
                {
                    var lastCount = Items.Count;
                    ApplyCollection(AddFunc(ptr));

                    // A new selection is made only when the collection grew. For example, with 3
                    // items before and 5 after, CheckSelected receives (3, 4), the indexes of the
                    // new items.
                    if (Items.Count > lastCount)
                    {
                        CheckSelected(
                            lastCount,
                            Items.Count - 1);
                    }
                }
            });

        public override ICommand FormatCommand =>
            new BaseCommand(x =>
            {
                // Expects an object[] such as { control, item }. SingleOrDefault throws if the
                // array holds more than one UIElement or more than one InstrumentItem.
                var par = x as object[];
                if (par != null)
                {
                    IntPtr hWnd = IntPtr.Zero;
                    var parPtr = par.SingleOrDefault(el => el is UIElement) as UIElement;
                    if (parPtr != null)
                    {
                        UIHelper.GetHwndFromUI(parPtr, out hWnd);
                    }

                    // Without an InstrumentItem in the array, the command falls back to the first
                    // selected item. Nothing runs when neither exists.
                    var val = par.SingleOrDefault(el => el is InstrumentItem) as InstrumentItem ??
                              ((SelectedItems != null && SelectedItems.Count > 0) ? SelectedItems[0] as InstrumentItem : null);

                    if (val != null && FormatAction != null)
                    {
                        FormatAction(hWnd, val);
                    }
                }
            }
                );

        public ICommand SortCommand =>
            new BaseCommand(x =>
            {
                int sortType = 0;
                // The parameter's text must parse as an int. For example, "2" applies
                // SortAction(2), while a non-numeric or null parameter does nothing.
                if (x != null && SortAction != null && int.TryParse(x.ToString(), out sortType))
                {
                    ApplyCollection(SortAction(sortType));
                }
            });

        public ICommand SelectCommand =>
            new BaseCommand(x =>
            {
                // Any parameter that is not a ListView is ignored.
                var par = x as ListView;
                if (par != null)
                {
                    par.SelectAll();
                }
            }
                );
        #endregion
    }
}
