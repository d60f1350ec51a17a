/*
 * Wraps a TaskSchedulerLib DayNumSelect model in a change-notifying object for data binding. Each
 * property reads and writes the wrapped model, and the setters raise property-change events
 * through the Notify base. Comparison and the day-to-type lookup are passed straight to the model.
 */
using BrineLia;
using TaskSchedulerLib.EnumTypes;
using TaskSchedulerLib.Interfaces;

namespace ASCIIExportSchedulerDialogs.Models
{
    public class DayNumSelectNotify : Notify, IDayNumSelect
    {
        #region properties

        /// <summary>
        /// Created in the constructor before any setter runs, since every property dereferences it.
        /// </summary>
        private TaskSchedulerLib.Model.DayNumSelect _dayNumSelect { get; set; }

        public TypeDaysNum TypeDaysNum
        {
            get { return _dayNumSelect.TypeDaysNum; }
            set
            {
                _dayNumSelect.TypeDaysNum = value;
                base.OnPropertyChanged(() => TypeDaysNum);
                // Name has no setter of its own and is read from the model, so it is re-announced
                // here whenever the type is set, whether or not the value changed.
                base.OnPropertyChanged(() => Name);
            }
        }

        public string Name { get { return _dayNumSelect.Name; } }

        public bool IsSelect
        {
            get { return _dayNumSelect.IsSelect; }
            set
            {
                if (_dayNumSelect.IsSelect != value)
                {
                    _dayNumSelect.IsSelect = value;
                    base.OnPropertyChanged(() => IsSelect);
                }
            }
        }
        #endregion properties

        #region constructor
        public DayNumSelectNotify(TypeDaysNum typeDays, bool isSelect)
        {
            _dayNumSelect = new TaskSchedulerLib.Model.DayNumSelect();

            TypeDaysNum = typeDays;
            IsSelect = isSelect;
        }
        #endregion constructor

        #region methods
        public static TypeDaysNum GetTypeDaysNumByDay(int day)
        {
            return TaskSchedulerLib.Model.DayNumSelect.GetTypeDaysNumByDay(day);
        }

        public bool Compare(IDayNumSelect dayNumSelect)
        {
            return _dayNumSelect.Compare(dayNumSelect);
        }
        #endregion methods
    }
}
