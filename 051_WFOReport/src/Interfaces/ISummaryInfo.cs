using WFOReport.Model;

namespace WFOReport.Interfaces
{
    /// <summary>
    /// Інтерфейс для передачі данних в наступні вьюшки
    /// </summary>
    public interface ISummaryInfo
    {
        /// <summary>
        /// Вибрана властивість для виводу
        /// </summary>
        SummaryInfoItem SelectedItem { get; set; }
    }
}
