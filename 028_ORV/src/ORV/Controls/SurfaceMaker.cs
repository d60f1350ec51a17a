namespace ORV.Controls
{
    /// <summary>
    /// The old 3D chart's surface builder, named by ISurfaceCreator for its vertex type; nothing in
    /// this part implements that interface, so only the vertex is declared.
    /// </summary>
    public class SurfaceMaker
    {
        public class Vertex3D
        {
            public System.Windows.Media.Media3D.Point3D Point;
        }
    }
}
