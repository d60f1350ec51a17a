using System.Windows.Threading;
using WPFGraph.ViewElements;

namespace WPFGraph.Interface
{
    /// <summary>
    /// Описатель визуального элемента графа. Ассоциация между графом и шаблоном
    /// </summary>
	public interface IVisualEntityBaseControl
    {
        /// <summary>
        /// Данные
        /// </summary>
        object VisualElement { get; set; }
        /// <summary>
        /// Корневой контейнер, содержащий визуальные элементы
        /// </summary>
        GraphCanvas RootCanvas { get; set; }
        /// <summary>
        /// Размыт
        /// </summary>
        bool IsBlur { get; set; }
    }
}
