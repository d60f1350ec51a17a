using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace WPFGraph.Interface
{
    /// <summary>
    /// Описатель графа. Задающего отношения коллекций элементов
    /// </summary>
    public interface IGraph
    {
        /// <summary>
        /// Направление отображения элементов в графе
        /// </summary>
        Orientation OrientationGraph { get; set; }
        /// <summary>
        /// Отступы графа
        /// </summary>
        Thickness Padding { get; set; }
        /// <summary>
        /// Отображаемые визуальные элемент: возвращает коренные вершины графа
        /// </summary>
        IEnumerable<IVisualEntity> VisualElements { get; }
        /// <summary>
        /// Отображаемые визуальные элементы: возвращает все вершины графа
        /// </summary>
        IEnumerable<IVisualEntity> FlatVisualElements { get; }
        /// <summary>
        /// Возвращает все элементы графа вместе с корневыми и дочерними
        /// </summary>
        IEnumerable<object> AllUserVisualElements { get; }
        /// <summary>
        /// Добавить визуальный элемент в граф (элемент может быть добавлен к любому элементу графа включая корневые)
        /// </summary>
        /// <param name="el">Визуальный элемент или его содержимое</param>
        /// <param name="orderZ">Порядковый номер при сортировке на данном уровне глбины графа</param>
        /// <returns></returns>
        bool AddVisualElement(object el, int orderZ=0);
        /// <summary>
        /// Добавить визуальные элементы в граф (элементы могут быть добавлены к любому элементу графа включая корневые)
        /// </summary>
        /// <param name="els">Визуальный элемент или его содержимое</param>
        /// <returns></returns>
        int AddVisualElement(object[] els, int orderZ = 0);
        /// <summary>
        /// Удалить визуальный элемент
        /// </summary>
        /// <param name="el">Визуальный элемент или его содержимое</param>
        /// <returns></returns>
        bool RemoveVisualElement(object el);
        /// <summary>
        /// Добавить визуальный элемент в граф к указанному
        /// </summary>
        /// <param name="el">Визуальный элемент или его содержимое</param>
        /// <param name="orderZ">Порядковый номер при сортировке на данном уровне глбины графа</param>
        /// <returns></returns>
        bool AddVisualElementChild(object elParent, object el, int orderZ = 0);
        /// <summary>
        /// Добавить визуальные элементы в граф к указанному
        /// </summary>
        /// <param name="el">Визуальный элемент или его содержимое</param>
        /// <param name="orderZ">Порядковый номер при сортировке на данном уровне глбины графа</param>
        /// <returns></returns>
        int AddVisualElementChildren(object elParent, object[] els, int orderZ = 0);
        /// <summary>
        /// Отображаемые связи
        /// </summary>
        IEnumerable<IRelation> Relations { get; }

        /// <summary>
        /// Добавить связь
        /// </summary>
        /// <param name="el1">Визуальный элемент или его содержимое</param>
        /// <param name="el2">Визуальный элемент или его содержимое</param>
        /// <param name="isAwait">Ожидающая связь</param>
        /// <param name="isTwoMode">Двусторонняя связь</param>
        /// <returns></returns>
        bool AddRelation(object el1, object el2, bool isAwait = false, bool isTwoMode = false);
        /// <summary>
        /// Добавить связь
        /// </summary>
        /// <param name="el">Визуальный элемент или его содержимое - исходный</param>
        /// <param name="els">Визуальные элементы или их содержимое - целевые</param>
        /// <param name="isAwait">Ожидающая связь</param>
        /// <param name="isTwoMode">Двусторонняя связь</param>
        /// <returns></returns>
        int AddRelations(object el, object[] els, bool isAwait, bool isTwoMode);
        /// <summary>
        /// Удалить все визуальные элементы
        /// </summary>
        /// <returns></returns>
        void ClearVisualElements();
        /// <summary>
        /// Удалить все связи
        /// </summary>
        void ClearRelations();

        /// <summary>
        /// Цвет связей случайный
        /// </summary>
        bool IsRelationsColorRandom { get; set; }
    }
}
