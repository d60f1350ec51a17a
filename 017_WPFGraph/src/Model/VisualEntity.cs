/*
 * Pairs any visual object with a Z order and a desired size, and inherits tree behaviour from
 * TreeBase.
 */
using System.Windows;
using WPFGraph.Interface;
using BrineLia;

namespace WPFGraph.Model
{
    public class VisualEntity : TreeBase, IVisualEntity
    {
        /// <summary>
        /// Set only in the constructor and typed as object, so any element, null included, is
        /// accepted.
        /// </summary>
        object _visualElement;
        public object VisualElement
        {
            get
            {
                return _visualElement;
            }
        }
        public int OrderZ { get; set; }
        public Size DesiredSize { get; set; }

        public VisualEntity(object visualElement, int orderZ)
            : base()
        {
            _visualElement = visualElement;
            OrderZ = orderZ;
        }
    }
}
