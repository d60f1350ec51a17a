namespace WPFChart3D
{
    /// <summary>
    /// The view transform of the old 3D chart, named by ORV.Controls.ISurfaceCreator (an interface of
    /// that chart that nothing in this part implements); only the name is needed here.
    /// </summary>
    public class TransformMatrix
    {
    }
}
