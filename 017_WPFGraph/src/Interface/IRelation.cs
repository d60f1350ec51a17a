namespace WPFGraph.Interface
{
    /// <summary>
    /// Описатель связи между элементами графа
    /// </summary>
    public interface IRelation
    {
        /// <summary>
        /// Исходный элемент
        /// </summary>
        object Source { get; }
        /// <summary>
        /// Целевой элемент
        /// </summary>
        object Target { get; }
        /// <summary>
        /// Двусторонняя связь
        /// </summary>
        bool IsTwoMode { get; }
        /// <summary>
        /// Ожидающая связь
        /// </summary>
        bool IsAwait { get; }
    }
}
