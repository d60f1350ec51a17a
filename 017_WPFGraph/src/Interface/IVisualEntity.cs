using System;
using System.Windows;
using BrineLia;

namespace WPFGraph.Interface
{
    /// <summary>
    /// Описатель визуального элемента для графа. Имеет указатели на визуальные элементы с указанием ожидаемого размера
    /// </summary>
    public interface IVisualEntity : ITreeBase, IDisposable
	{
        /// <summary>
        /// Контент
        /// </summary>
        object VisualElement { get; }
        /// <summary>
        /// Порядковый номер в иерархии
        /// </summary>
        int OrderZ { get; set; }
        /// <summary>
        /// Рассчитанные размеры
        /// </summary>
        Size DesiredSize { get; set; }
	}
}
