/*
 * Lists the sides along which the time axis can be placed, plus an extra mode.
 */
namespace WPFGraph.EnumTypes
{
    /// <summary>
    /// Ориентация отображения времени
    /// </summary>
    public enum ETimeOrientation
    {
        VerticalLeft = 0,
        VerticalRight = 1,
        HorizontalBottom = 2,
        HorizontalTop = 3,
        EEndFromZero = 4
    }
}
