/*
 * Main window display mode: All, Chart2D or Chart3D, valued 0 to 2.
 */
namespace ORV
{
    public enum MainWindowMode
    {
        All,
        Chart2D,
        Chart3D
    }
}
