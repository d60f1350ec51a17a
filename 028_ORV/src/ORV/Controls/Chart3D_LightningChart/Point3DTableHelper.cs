using System.Windows.Media.Media3D;

namespace ORV.Controls.Chart3D_LightningChart
{
    /// <summary>
    /// Класс для хранения информации о выключянных точках в таблице
    /// </summary>
    public class Point3DTableHelper
    {
        /// <summary>
        /// Immutable record of a table cell (row and column) and its 3D point.
        /// </summary>
        public Point3DTableHelper(int row, int col, Point3D value)
        {
            Row = row;
            Col = col;
            Value = value;
        }

        public int Row { get; private set; }
        public int Col { get; private set; }
        public Point3D Value { get; private set; }
    }
}
