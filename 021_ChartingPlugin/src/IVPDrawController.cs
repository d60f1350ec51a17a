using System;

namespace ChartingPlugin
{
    /// <summary>
    /// Link between a profile drawing and the add-in that computes it.
    /// </summary>
    public interface IVPDrawController
    {
        /// <summary>
        /// Передает информацию о том, что инструмент стал активным или неактивным,
        /// т.е. нужно ли ему обновлять информацию при появлении новых баров в истории
        /// (например, можно не обновлять, если инструмент не виден и т.п.)
        /// </summary>
        void StatusChanged(bool _status);

        /// <summary>
        /// Плагин запрашивает новые значения LeftBound и Right Bound для объекта
        /// </summary>
        void PleaseUpdateMyBounds();

        /// <summary>
        /// Передает новые значения левой и правой границы для объекта
        /// </summary>
        void HorizontalBoundsChanged(DateTime _left, DateTime _right);

        /// <summary>
        /// Передает новое значения левой грани и кол-ва баров, которые нужно снять для отрисовки объекта
        /// </summary>
        void HorizontalBoundsChangedEx(DateTime _left, Int32 _barsCount);

        /// <summary>
        /// Сообщает, что объект выделен в текущий момент
        /// </summary>
        bool IsSelected();
    }
}
