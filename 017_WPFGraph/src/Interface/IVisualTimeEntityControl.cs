using WPFGraph.ViewElements;

namespace WPFGraph.Interface
{
    /// <summary>
    /// Описатель визуального элемента графа с временной характеристикой. Ассоциация между графом и шаблоном. Является рекурсивной коллекцией элементов.
    /// </summary>
    public interface IVisualTimeEntityControl : IVisualEntityChildren
    {
        /// <summary>
        /// Корневой контейнер, содержащий визуальные элементы 
        /// </summary>
        GraphCanvas RootCanvas { get; set; }
    }
}
