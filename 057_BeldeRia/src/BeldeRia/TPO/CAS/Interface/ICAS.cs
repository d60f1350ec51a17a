using System.Collections.Generic;
using BeldeRia.TPO.CAS.EnumTypes;

namespace BeldeRia.TPO.CAS.Interface
{
    /// <summary>
    /// Интерфейс CAS схемы
    /// </summary>
    public interface ICAS
    {
        /// <summary>
        /// Имя CAS схемы
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Месячные настройки
        /// </summary>
        Dictionary<CASMonthlyType, ICASItem> CASMonthly
        { get;}

        /// <summary>
        /// Недельные настройки
        /// </summary>
        Dictionary<CASWeeklyType, ICASItem> CASWeekly
        { get; }

        /// <summary>
        /// Дневные настройки
        /// </summary>
        Dictionary<CASDailyType, ICASItem> CASDaily
        { get; }

        /// <summary>
        /// Получасовка
        /// </summary>
        Dictionary<CASHalfHourlyType, ICASItem> CASHalfHourly
        { get; }
    }
}
