/*
 * Converts between an Int16 bit mask of weekdays and a list of DaySelect entries, one per TypeDays
 * member, each with a localized name and a selected flag. GetDaysSelect expands a mask into that
 * list, and GetDaysOfWeek folds the selected entries back into a mask. GetTypeDaysByDayOfWeek maps
 * a System.DayOfWeek to its TypeDays member, so a date's weekday can be tested against a stored
 * mask.
 */
using System;
using System.Collections.Generic;
using TaskSchedulerLib.Interfaces;
using TaskSchedulerLib.EnumTypes;


namespace TaskSchedulerLib.Model
{
    /// <summary>
    /// Representa cada bit do enum TypeDays
    /// </summary>
    public class DaySelect : IDaySelect
    {

        public TypeDays TypeDays { get; set; }
        public bool IsSelect { get; set; }
        public string Name
        {
            get
            {
                // A value that is not one single named day, such as a combination of flags, falls
                // to the default and is labelled Sunday.
                switch (this.TypeDays)
	            {
		            case TypeDays.Sunday:
                        return TaskSchedulerLib.Properties.Resources.Sunday;
		            case TypeDays.Monday:
                        return TaskSchedulerLib.Properties.Resources.Monday;
    	            case TypeDays.Tuesday:
                        return TaskSchedulerLib.Properties.Resources.Tuesday;
    	            case TypeDays.Wednesday:
                        return TaskSchedulerLib.Properties.Resources.Wednesday;
    	            case TypeDays.Thursday:
                        return TaskSchedulerLib.Properties.Resources.Thursday;
		            case TypeDays.Friday:
                        return TaskSchedulerLib.Properties.Resources.Friday;
		            case TypeDays.Saturday:
                        return TaskSchedulerLib.Properties.Resources.Saturday;
		            default:
                        return TaskSchedulerLib.Properties.Resources.Sunday;
	            }
                
            }
        }

        /// <summary>
        /// Devolve todos os dias da semana numa lista DaySelect
        /// </summary>
        /// <param name="DaysOfWeek"></param>
        /// <returns></returns>
        public static List<IDaySelect> GetDaysSelect(Int16 DaysOfWeek = 0)
        {
            List<IDaySelect> ret = new List<IDaySelect>();

            foreach (TypeDays type in Enum.GetValues(typeof(TypeDays)))
            {
                // An entry is selected when the mask shares a bit with its member, so the default
                // mask of 0 lists every day unselected.
                ret.Add(new DaySelect() { TypeDays = type, IsSelect = (DaysOfWeek & (Int16)type) > 0 });
            }

            return ret;
        }

        /// <summary>
        /// Devolve o valor de todos os dias da semana informados na lista DaySelect
        /// </summary>
        /// <param name="daySelect"></param>
        /// <returns></returns>
        public static Int16 GetDaysOfWeek(IEnumerable<IDaySelect> daySelect)
        {

            Int16 ret = (Int16)0;

            foreach (IDaySelect dayWeek in daySelect)
            {
                // Selected entries are OR-ed into the result, so an empty or fully unselected list
                // gives 0; the Int16 cast is needed because | on two shorts yields an int.
                if (dayWeek.IsSelect)
                    ret = (Int16)(ret | (Int16)dayWeek.TypeDays);
            }

            return ret;
        }

        /// <summary>
        /// Devolve a representação do dia da semana em TypeDays
        /// </summary>
        /// <param name="dayOfWeek"></param>
        /// <returns></returns>
        public static TypeDays GetTypeDaysByDayOfWeek(System.DayOfWeek dayOfWeek)
        {
            // All seven DayOfWeek values are covered; the default only catches an integer outside
            // 0 to 6 cast to DayOfWeek, and it returns Sunday.
            switch (dayOfWeek)
            {
                case System.DayOfWeek.Sunday:
                    return TypeDays.Sunday;
                case System.DayOfWeek.Monday:
                    return TypeDays.Monday;
                case System.DayOfWeek.Tuesday:
                    return TypeDays.Tuesday;
                case System.DayOfWeek.Wednesday:
                    return TypeDays.Wednesday;
                case System.DayOfWeek.Thursday:
                    return TypeDays.Thursday;
                case System.DayOfWeek.Friday:
                    return TypeDays.Friday;
                case System.DayOfWeek.Saturday:
                    return TypeDays.Saturday;
                default:
                    return TypeDays.Sunday;

            }
        }


        public Boolean Compare(IDaySelect daySelect)
        {
            Boolean Ret = true;

            // Null, a different day or a different selection state makes the entries unequal.
            if (daySelect == null)
                Ret = false;

            else if (this.TypeDays != daySelect.TypeDays)
                Ret = false;

            else if (this.IsSelect != daySelect.IsSelect)
                Ret = false;

            return Ret;

        }

    }
}
