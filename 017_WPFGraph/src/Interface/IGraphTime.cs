using System;
using System.Windows.Controls;
using WPFGraph.EnumTypes;

namespace WPFGraph.Interface
{
    /// <summary>
    /// Описатель графа. Временная характеристика визуальных элементов
    /// </summary>
    public interface IGraphTime:IGraph
	{
        /// <summary>
        /// Направление отображения временных визуальных элементов в графе
        /// </summary>
        Orientation OrientationTimeElementsGraph { get; set; }
        /// <summary>
        /// Сделать корневые элементы одинаковой ширины
        /// </summary>        
        bool IsEqualsWidthRootGroup { get; set; }
        /// <summary>
        /// Тип отображения графа (сжатый/развернутый)
        /// </summary>
        ETimeGraphType GraphTimeType { get; set; }
        /// <summary>
        /// Ориентация отображения времени
        /// </summary>
        ETimeOrientation OrientationTime { set; get; }
        #region Методы добавления/удаления
        /// <summary>
        /// Добавить визуальный элемент на график
        /// </summary>
        /// <param name="dt">Метка времени</param>
        /// <param name="el">Визуальный элемент или его содержимое</param>
        /// <param name="timeProgressType">Тип состояния процесса</param>
        /// <param name="orderZ">Порядковый номер при сортировке на данном уровне глбины графа</param>
        /// <param name="isViewTimePoint">Отображать точку вермени</param>
        /// <returns></returns>
        bool AddVisualElementTime(DateTime dt, object el, ETimeProgressType timeProgressType, int orderZ = 0, bool isViewTimePoint = true);
        /// <summary>
        /// Добавить визуальный элемент на график
        /// </summary>
        /// <param name="dtStart">Метка времени начала</param>
        /// <param name="dtEnd">Метка времени окончания</param>
        /// <param name="el">Визуальный элемент или его содержимое</param>
        /// <param name="orderZ">Порядковый номер при сортировке на данном уровне глбины графа</param>
        /// <param name="isViewTimePointStart">Отображать точку начала вермени</param>
        /// <param name="isViewTimePointEnd">Отображать точку окончания вермени</param>
        /// <returns></returns>
        bool AddVisualElementTimeRange(DateTime dtStart, DateTime dtEnd, object el, int orderZ = 0, bool isViewTimePointStart = true, bool isViewTimePointEnd = true);

        /// <summary>
        /// Добавить визуальные элементы на график
        /// </summary>
        /// <param name="dt">Метка времени</param>
        /// <param name="els">Визуальные элементы или их содержимое</param>
        /// <param name="timeProgressType">Тип состояния процесса</param>
        /// <param name="orderZ">Порядковый номер при сортировке на данном уровне глбины графа</param>
        /// <param name="isViewTimePoint">Отображать точку вермени</param>
        /// <returns></returns>
        int AddVisualElementTime(DateTime dt, object[] els, ETimeProgressType timeProgressType, int orderZ = 0, bool isViewTimePoint = true);
        /// <summary>
        /// Добавить визуальные элементы на график
        /// </summary>
        /// <param name="dtStart">Метка времени начала</param>
        /// <param name="dtEnd">Метка времени окончания</param>
        /// <param name="els">Визуальные элементы или их содержимое</param>
        /// <param name="orderZ">Порядковый номер при сортировке на данном уровне глбины графа</param>
        /// <param name="isViewTimePointStart">Отображать точку начала вермени</param>
        /// <param name="isViewTimePointEnd">Отображать точку окончания вермени</param>
        /// <returns></returns>
        int AddVisualElementTimeRange(DateTime dtStart, DateTime dtEnd, object[] els, int orderZ = 0, bool isViewTimePointStart = true, bool isViewTimePointEnd = true);

        /// <summary>
        /// Добавить визуальный элемент на график к указанному
        /// </summary>
        /// <param name="dt">Метка времени</param>
        /// <param name="el">Визуальный элемент или его содержимое</param>
        /// <param name="timeProgressType">Тип состояния процесса</param>
        /// <param name="orderZ">Порядковый номер при сортировке на данном уровне глбины графа</param>
        /// <param name="isViewTimePoint">Отображать точку вермени</param>
        /// <returns></returns>
        bool AddVisualElementTimeChild(object elParent, DateTime dt, object el, ETimeProgressType timeProgressType, int orderZ = 0, bool isViewTimePoint = true);
        /// <summary>
        /// Добавить визуальный элемент на график к указанному
        /// </summary>
        /// <param name="dt">Метка времени</param>
        /// <param name="el">Визуальный элемент или его содержимое</param>
        /// <param name="timeProgressType">Тип состояния процесса</param>
        /// <param name="orderZ">Порядковый номер при сортировке на данном уровне глбины графа</param>
        /// <param name="isViewTimePoint">Отображать точку вермени</param>
        /// <returns></returns>
        int AddVisualElementTimeChildren(object elParent, DateTime dt, object[] els, ETimeProgressType timeProgressType, int orderZ = 0, bool isViewTimePoint = true);
        /// <summary>
        /// Добавить визуальный элемент на график к указанному
        /// </summary>
        /// <param name="dtStart">Метка времени начала</param>
        /// <param name="dtEnd">Метка времени окончания</param>
        /// <param name="el">Визуальный элемент или его содержимое</param>
        /// <param name="orderZ">Порядковый номер при сортировке на данном уровне глбины графа</param>
        /// <param name="isViewTimePointStart">Отображать точку начала вермени</param>
        /// <param name="isViewTimePointEnd">Отображать точку окончания вермени</param>
        /// <returns></returns>
        bool AddVisualElementTimeRangeChild(object elParent, DateTime dtStart, DateTime dtEnd, object el, int orderZ = 0, bool isViewTimePointStart = true, bool isViewTimePointEnd = true);
        /// <summary>
        /// Добавить визуальные элементы на график к указанному
        /// </summary>
        /// <param name="dtStart">Метка времени начала</param>
        /// <param name="dtEnd">Метка времени окончания</param>
        /// <param name="els">Визуальные элементы или их содержимое</param>
        /// <param name="orderZ">Порядковый номер при сортировке на данном уровне глбины графа</param>
        /// <param name="isViewTimePointStart">Отображать точку начала вермени</param>
        /// <param name="isViewTimePointEnd">Отображать точку окончания вермени</param>
        /// <returns></returns>
        int AddVisualElementTimeRangeChildren(object elParent, DateTime dtStart, DateTime dtEnd, object[] els, int orderZ = 0, bool isViewTimePointStart = true, bool isViewTimePointEnd = true);
        #endregion
	}
}
