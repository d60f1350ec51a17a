using System.Windows.Media;

namespace BeldeRia.TPO.CAS.Interface
{
    /// <summary>
    /// One slot of a CAS scheme: the letter drawn for that period and its colour.
    /// </summary>
    public interface ICASItem
    {
        /// <summary>
        /// Номер буквы
        /// </summary>
        char Letter { get; set; }

        /// <summary>
        /// Цвет буквы
        /// </summary>
        Color ColorItem { get; set; }

        /// <summary>
        /// Копирует настройку
        /// </summary>
        /// <returns></returns>
        ICASItem Copy();
    }
}
