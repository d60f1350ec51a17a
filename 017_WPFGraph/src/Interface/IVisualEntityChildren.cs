using System.Collections.ObjectModel;
using System.Windows;

namespace WPFGraph.Interface
{
    /// <summary>
    /// Описатель визуального элемента для графа с возможностью иметь детей
    /// </summary>
    public interface IVisualEntityChildren
    {
        /// <summary>
        /// Текущие визуальные элементы
        /// </summary>
        ObservableCollection<FrameworkElement> Vertices { get; set; }
    }
}
