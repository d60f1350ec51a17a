/*
 * Wraps a DaysOnWeekSelect model and exposes its week-position type, display name and selection
 * flag as bindable properties, with notifications raised through the Notify base. The wrapped
 * model is the only state: getters read from it and setters write into it, so it is created first
 * in the constructor. Setting TypeDaysOnWeek also announces Name, because the displayed text is
 * read from the model and is refreshed only by that notification. Two static helpers pass through
 * to DaysOnWeekSelect: one maps a date to an index and the other maps an index to a TypeDaysOnWeek
 * value, so chaining them turns a date into a type. Compare also delegates to the model.
 */
using System;

using BrineLia;

using TaskSchedulerLib;
using TaskSchedulerLib.Interfaces;
using TaskSchedulerLib.Model;
using EnumTypes = TaskSchedulerLib.EnumTypes;

namespace ASCIIExportSchedulerDialogs.Models
{
    public class DaysOnWeekSelectNotify : Notify, IDaysOnWeekSelect
    {
        #region Private Properties

        // модель
        private DaysOnWeekSelect _daysOnWeekSelect
        {
            get;
            set;
        }

        #endregion Private Properties

        #region Constructors

        /// <summary>
        /// Переопределенный конструктор
        /// </summary>
        public DaysOnWeekSelectNotify(EnumTypes.TypeDaysOnWeek typeDaysOnWeek, bool isSelect)
        {
            // Created before the property assignments because both setters dereference the model.
            _daysOnWeekSelect = new DaysOnWeekSelect();
            TypeDaysOnWeek = typeDaysOnWeek;
            // Uses the guarded setter, so no notification is raised when isSelect matches the
            // model's current flag.
            IsSelect = isSelect;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Тип дня недели
        /// </summary>
        public EnumTypes.TypeDaysOnWeek TypeDaysOnWeek
        {
            get
            {
                return _daysOnWeekSelect.TypeDaysOnWeek;
            }

            set
            {
                // No equality check here, so every assignment raises notifications for both
                // TypeDaysOnWeek and Name, even when the value is unchanged.
                _daysOnWeekSelect.TypeDaysOnWeek = value;
                OnPropertyChanged(() => TypeDaysOnWeek);
                // Name is read-only and derived from the model, so its change must be announced
                // from this setter.
                OnPropertyChanged(() => Name);
            }
        }

        /// <summary>
        /// Значение типа дня недели
        /// </summary>
        public string Name
        {
            get
            {
                return _daysOnWeekSelect.Name;
            }
        }

        /// <summary>
        /// Флаг выбранности элемента
        /// </summary>
        public bool IsSelect
        {
            get
            {
                return _daysOnWeekSelect.IsSelect;
            }

            set
            {
                // Only an actual change is written and announced; repeated assignments of the same
                // flag are ignored.
                if (_daysOnWeekSelect.IsSelect != value)
                {
                    _daysOnWeekSelect.IsSelect = value;
                    OnPropertyChanged(() => IsSelect);

                }
            }
        }

        #endregion Properties

        #region Publics Methods

        /// <summary>
        /// Метод-хелпер возвращает 'TypeDaysOnWeek' по его индексу
        /// </summary>
        /// <param name="index">Индекс</param>
        /// <returns></returns>
        public static EnumTypes.TypeDaysOnWeek GetTypeDaysOnWeekByIndex(int index)
        {
            // All index validation and mapping happen in DaysOnWeekSelect; this wrapper adds
            // nothing.
            return DaysOnWeekSelect.GetTypeDaysOnWeekByIndex(index);
        }

        /// <summary>
        /// Метод-хелпер возвращает индекс дня недели по дате
        /// </summary>
        /// <param name="dt">Дата</param>
        /// <returns></returns>
        public static int GetDaysOnWeekIndexByDate(DateTime dt)
        {
            // Returns the index that GetTypeDaysOnWeekByIndex accepts, so
            // GetTypeDaysOnWeekByIndex(GetDaysOnWeekIndexByDate(dt)) yields the type for a date.
            return DaysOnWeekSelect.GetDaysOnWeekIndexByDate(dt);
        }

        /// <summary>
        /// Метод сравнения с текущим элементом 'DaysOnWeekSelect'
        /// </summary>
        /// <param name="daysOnWeekSelect">Сравиваемый элемент</param>
        /// <returns></returns>
        public bool Compare(IDaysOnWeekSelect daysOnWeekSelect)
        {
            // Compares the wrapped model with the argument, so any IDaysOnWeekSelect
            // implementation can be passed.
            return _daysOnWeekSelect.Compare(daysOnWeekSelect);
        }
        #endregion Publics Methods
    }
}
