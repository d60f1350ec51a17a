/*
 * Wraps a DaySelect model and exposes its day type, display name and selection flag as bindable
 * properties, with change notifications raised through the Notify base. Every property reads and
 * writes the wrapped model directly, so the model is the only state and must exist before any
 * setter runs. Changing the day type also raises a notification for Name, so bindings re-read the
 * text the model gives for the new type. The static helper and Compare pass straight through to
 * DaySelect.
 */
using System;

using BrineLia;

using TaskSchedulerLib;
using TaskSchedulerLib.Interfaces;
using TaskSchedulerLib.Model;
using EnumTypes = TaskSchedulerLib.EnumTypes;

namespace ASCIIExportSchedulerDialogs.Models
{
    public class DaySelectNotify : Notify, IDaySelect
    {
        #region Private Properties

        // модель
        private DaySelect _daySelect
        {
            get;
            set;
        }

        #endregion Private Properties

        #region Constructors

        /// <summary>
        /// Переопределенный конструктор
        /// </summary>
        public DaySelectNotify(EnumTypes.TypeDays typeDays, bool isSelect)
        {
            // Must come before the two assignments below, because the TypeDays and IsSelect
            // setters write into the model and would throw NullReferenceException on a null model.
            _daySelect = new DaySelect();
            TypeDays = typeDays;
            // Goes through the guarded setter, so no IsSelect notification is raised if isSelect
            // already equals the model's value.
            IsSelect = isSelect;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Тип дня недели
        /// </summary>
        public EnumTypes.TypeDays TypeDays
        {
            get
            {
                return _daySelect.TypeDays;
            }

            set
            {
                _daySelect.TypeDays = value;
                // This setter has no equality guard, so assigning the same day type still raises
                // both notifications.
                OnPropertyChanged(() => TypeDays);
                // Name has no setter of its own; this is the only place its change is announced.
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
                return _daySelect.Name;
            }
        }

        /// <summary>
        /// Флаг выбранности элемента
        /// </summary>
        public bool IsSelect
        {
            get
            {
                return _daySelect.IsSelect;
            }

            set
            {
                // Skips the write and the notification when the flag is unchanged, so rebinding
                // the same value causes no extra UI updates.
                if (_daySelect.IsSelect != value)
                {
                    _daySelect.IsSelect = value;
                    OnPropertyChanged(() => IsSelect);
                }
            }
        }

        #endregion Properties

        #region Publics Methods

        /// <summary>
        /// Метод-хелпер возвращает 'TypeDays' по дню недели
        /// </summary>
        /// <param name="dayOfWeek"></param>
        /// <returns></returns>
        public static EnumTypes.TypeDays GetTypeDaysByDayOfWeek(DayOfWeek dayOfWeek)
        {
            // Pure delegation; the mapping from DayOfWeek to TypeDays lives entirely in DaySelect.
            return DaySelect.GetTypeDaysByDayOfWeek(dayOfWeek);
        }

        /// <summary>
        /// Метод сравнения с текущим элементом 'DaySelect'
        /// </summary>
        /// <param name="daySelect"></param>
        /// <returns></returns>
        public bool Compare(IDaySelect daySelect)
        {
            // The comparison runs against the wrapped model, not against this wrapper, so a plain
            // IDaySelect model can be compared with it.
            return _daySelect.Compare(daySelect);
        }

        #endregion Publics Methods
    }
}
