using System;
using System.Linq;
using System.Windows.Controls;
using WPFGraph.Interface;
using WPFGraph.EnumTypes;

namespace WPFGraph.Model
{
    /// <summary>
    /// A graph whose root elements must carry a time; the plain AddVisualElement overloads are
    /// closed off in favour of the time-based ones.
    /// </summary>
    public class GraphTime : Graph, IGraphTime
    {
        #region Public Property
        /// <summary>
        /// Свойство - Признак, что ширину рутовой группы равна ширине обычных групп
        /// </summary>
        public bool IsEqualsWidthRootGroup { get; set; }
        /// <summary>
        /// Свойство - Тип графа по времени
        /// </summary>
        public ETimeGraphType GraphTimeType { get; set; }
        /// <summary>
        /// Признак, что ось времени вертикальная или горизонтальная
        /// </summary>
        public ETimeOrientation OrientationTime { get; set; }
        /// <summary>
        /// Null means no explicit value has been set, so the getter falls back to OrientationGraph.
        /// </summary>
        private Orientation? _orientationTimeElementsGraph;
        /// <summary>
        /// Свойство - Ориентация временной оси графа
        /// </summary>
        public Orientation OrientationTimeElementsGraph
        {
            get
            {
                if (_orientationTimeElementsGraph.HasValue)
                {
                    return _orientationTimeElementsGraph.Value;
                }
                return OrientationGraph;
            }
            set
            {
                _orientationTimeElementsGraph = value;
            }
        }
        #endregion

        #region Public Hide Property - Ориентация графа
        /// <summary>
        /// Свойство - Ориентация графа
        /// </summary>
        public override Orientation OrientationGraph
        {
            get
            {
                // Only VerticalLeft and VerticalRight give a vertical graph; every other time
                // orientation counts as horizontal.
                if (OrientationTime != ETimeOrientation.VerticalLeft && OrientationTime != ETimeOrientation.VerticalRight)
                {
                    return Orientation.Horizontal;
                }
                return Orientation.Vertical;
            }
            // The orientation is derived from OrientationTime, so assigning this property has no
            // effect.
            set
            {
            }
        }
        #endregion

        #region Конструкторы
        /// <summary>
        /// Создать экземпляр
        /// </summary>
        public GraphTime()
        {
        }
        #endregion

        #region Методы

        #region Public Hide Method

        /// <summary>
        /// Добавить ВИЗУАЛЬНУЮ компоненту на граф (корневой элемент дерева компонент)
        /// </summary>
        /// <param name="el">Параметр - ВИЗУАЛЬНАЯ компонента</param>
        /// <param name="orderZ">Параметр - Порядок визуализации компоненты</param>
        /// <returns>Результат - Признак, что добавлено</returns>
        public override bool AddVisualElement(object el, int orderZ = 0)
        {
            // Root elements without a time are not allowed on this graph; callers must use
            // AddVisualElementTime or AddVisualElementTimeRange.
            throw new Exception("Use Method with Time Parameter");
        }

        /// <summary>
        /// Добавить ВИЗУАЛЬНУЮ компоненту на граф (корневой элемент дерева компонент)
        /// </summary>
        /// <param name="els">Параметр - ВИЗУАЛЬНЫЕ компоненты</param>
        /// <param name="orderZ">Параметр - Порядок визуализации компонент</param>
        /// <returns>Результат - кол-во добавленных</returns>
        public override int AddVisualElement(object[] els, int orderZ = 0)
        {
            throw new Exception("Use Method with Time Parameter");
        }

        #endregion

        #region Методы - ВИЗУАЛЬНЫЕ компоненты дерева
        /// <summary>
        /// Добавить ВИЗУАЛЬНУЮ компоненту времени на граф (корневой элемент дерева компонент)
        /// </summary>
        /// <param name="dt">Параметр - время</param>
        /// <param name="el">Параметр - ВИЗУАЛЬНАЯ компонента</param>
        /// <param name="timeProgressType">Параметр - Поведение привязки графического элемента к временной оси</param>
        /// <param name="orderZ">Параметр - Порядок визуализации компоненты</param>
        /// <param name="isViewTimePoint">Параметр - Признак визуализации оси времени</param>
        /// <returns>Результат - Признак, что добавлено</returns>
        public bool AddVisualElementTime(DateTime dt, object el, ETimeProgressType timeProgressType = ETimeProgressType.None, int orderZ = 0, bool isViewTimePoint = true)
        {
            // A null element is rejected and reported as not added.
            if (el == null)
            {
                return false;
            }
            // An element already anywhere on the graph is not added again, so duplicates return
            // false.
            if (!AllUserVisualElements.Contains(el))
            {
                _visualElements.Add(new VisualTimeEntity(dt, el, timeProgressType, orderZ, isViewTimePoint));
                return true;
            }
            return false;
        }
        /// <summary>
        /// Добавить ВИЗУАЛЬНУЮ компоненту диапазона времени на граф (корневой элемент дерева компонент)
        /// </summary>
        /// <param name="dtStart">Параметр - начальное время диапазона</param>
        /// <param name="dtEnd">Параметр - конечное время диапазона</param>
        /// <param name="el">Параметр - ВИЗУАЛЬНАЯ компонента</param>
        /// <param name="orderZ">Параметр - Порядок визуализации компоненты</param>
        /// <param name="isViewTimePointStart">Параметр - Признак визуализации оси времени для диапазона</param>
        /// <param name="isViewTimePointEnd">Параметр - Признак визуализации оси времени для диапазона</param>
        /// <returns>Результат - Признак, что добавлено</returns>
        public bool AddVisualElementTimeRange(DateTime dtStart, DateTime dtEnd, object el, int orderZ = 0, bool isViewTimePointStart = true, bool isViewTimePointEnd = true)
        {
            if (el == null)
            {
                return false;
            }
            if (!AllUserVisualElements.Contains(el))
            {
                // dtStart and dtEnd are passed on as given, with no check that the start comes
                // before the end.
                _visualElements.Add(new VisualTimeRangeEntity(dtStart, dtEnd, el, orderZ, isViewTimePointStart, isViewTimePointEnd));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Добавить ВИЗУАЛЬНУЮ компоненту времени на граф (корневой элемент дерева компонент)
        /// </summary>
        /// <param name="dt">Параметр - время</param>
        /// <param name="els">Параметр - ВИЗУАЛЬНЫЕ компоненты</param>
        /// <param name="timeProgressType">Параметр - Поведение привязки графического элемента к временной оси</param>
        /// <param name="orderZ">Параметр - Порядок визуализации компонент</param>
        /// <param name="isViewTimePoint">Параметр - Признак визуализации оси времени</param>
        /// <returns>Результат - кол-во добавленных</returns>
        public int AddVisualElementTime(DateTime dt, object[] els, ETimeProgressType timeProgressType, int orderZ = 0, bool isViewTimePoint = true)
        {
            // Counts only the elements actually added; null entries and duplicates are skipped
            // without stopping the loop, and a null array gives 0.
            int result = 0;
            if (els != null)
            {
                foreach (object el in els)
                {
                    if (AddVisualElementTime(dt, el, timeProgressType, orderZ, isViewTimePoint))
                    {
                        result++;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Добавить ВИЗУАЛЬНУЮ компоненту диапазона времени на граф (корневой элемент дерева компонент)
        /// </summary>
        /// <param name="dtStart">Параметр - начальное время диапазона</param>
        /// <param name="dtEnd">Параметр - конечное время диапазона</param>
        /// <param name="els">Параметр - ВИЗУАЛЬНЫЕ компоненты</param>
        /// <param name="orderZ">Параметр - Порядок визуализации компонент</param>
        /// <param name="isViewTimePointStart">Параметр - Признак визуализации оси времени для диапазона</param>
        /// <param name="isViewTimePointEnd">Параметр - Признак визуализации оси времени для диапазона</param>
        /// <returns>Результат - кол-во добавленных</returns>
        public int AddVisualElementTimeRange(DateTime dtStart, DateTime dtEnd, object[] els, int orderZ = 0, bool isViewTimePointStart = true, bool isViewTimePointEnd = true)
        {
            int result = 0;
            if (els != null)
            {
                foreach (object el in els)
                {
                    if (AddVisualElementTimeRange(dtStart, dtEnd, el, orderZ, isViewTimePointStart, isViewTimePointEnd))
                    {
                        result++;
                    }
                }
            }
            return result;
        }
        #endregion

        #region Методы - ВИЗУАЛЬНЫЕ компоненты дочерних элементов дерева
        /// <summary>
        /// Добавить ВИЗУАЛЬНУЮ компоненту на граф к ВИЗУАЛЬНУЮ компоненту (родителя) дерева компонент
        /// </summary>
        /// <param name="elParent">Параметр - Родительская ВИЗУАЛЬНАЯ компонента</param>
        /// <param name="el">Параметр - ВИЗУАЛЬНАЯ компонента</param>
        /// <param name="orderZ">Параметр - Порядок визуализации компоненты</param>
        /// <returns>Результат - Признак, что добавлено</returns>
        public override bool AddVisualElementChild(object elParent, object el, int orderZ = 0)
        {
            if (elParent == null || el == null || AllUserVisualElements.Contains(el))
            {
                return false;
            }
            // SingleOrDefault throws if more than one node wraps the same parent element; a parent
            // that is not found gives null.
            var rnode = FlatVisualElements.SingleOrDefault(r => r.VisualElement.Equals(elParent));
            if (rnode != null)
            {
                // A time range parent accepts only timed children, which the other methods add;
                // plain children go only under point or plain nodes.
                if (!(rnode is VisualTimeRangeEntity))
                {
                    if (rnode is VisualTimeEntity || rnode is VisualEntity)
                    {
                        rnode.AddChild(new VisualEntity(el, orderZ), true);
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Добавить ВИЗУАЛЬНУЮ компоненту на граф к ВИЗУАЛЬНУЮ компоненту (родителя) дерева компонент
        /// </summary>
        /// <param name="elParent">Параметр - Родительская ВИЗУАЛЬНАЯ компонента</param>
        /// <param name="els">Параметр - ВИЗУАЛЬНЫЕ компоненты</param>
        /// <param name="orderZ">Параметр - Порядок визуализации компонент</param>
        /// <returns>Результат - кол-во добавленных</returns>
        public override int AddVisualElementChildren(object elParent, object[] els, int orderZ = 0)
        {
            if (elParent == null || els == null)
            {
                return 0;
            }
            int result = 0;
            foreach (object el in els)
            {
                if (AddVisualElementChild(elParent, el, orderZ))
                {
                    result++;
                }
            }
            return result;
        }

        /// <summary>
        /// Добавить ВИЗУАЛЬНУЮ компоненту на граф к ВИЗУАЛЬНУЮ компоненту (родителя) дерева компонент
        /// </summary>
        /// <param name="elParent">Параметр - Родительская ВИЗУАЛЬНАЯ компонента</param>
        /// <param name="dt">Параметр - время</param>
        /// <param name="el">Параметр - ВИЗУАЛЬНАЯ компонента</param>
        /// <param name="timeProgressType">Параметр - Поведение привязки графического элемента к временной оси</param>
        /// <param name="orderZ">Параметр - Порядок визуализации компоненты</param>
        /// <param name="isViewTimePoint">Параметр - Признак визуализации оси времени</param>
        /// <returns>Результат - Признак, что добавлено</returns>
        public bool AddVisualElementTimeChild(object elParent, DateTime dt, object el, ETimeProgressType timeProgressType = ETimeProgressType.None, int orderZ = 0, bool isViewTimePoint = true)
        {
            if (elParent == null || el == null || AllUserVisualElements.Contains(el))
            {
                return false;
            }
            var rnode = FlatVisualElements.SingleOrDefault(r => r.VisualElement.Equals(elParent));
            VisualTimeRangeEntity rr = rnode as VisualTimeRangeEntity;
            // The child time must fall inside the parent range, ends included; for a range of
            // 10:00 to 12:00, 12:00 is accepted and 12:01 is not.
            if (rr != null && dt >= rr.TimeElement && dt <= rr.TimeEndElement)
            {
                rnode.AddChild(new VisualTimeEntity(dt, el, timeProgressType, orderZ, isViewTimePoint), true);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Добавить ВИЗУАЛЬНУЮ компоненту на граф к ВИЗУАЛЬНУЮ компоненту (родителя) дерева компонент
        /// </summary>
        /// <param name="elParent">Параметр - Родительская ВИЗУАЛЬНАЯ компонента</param>
        /// <param name="dt">Параметр - время</param>
        /// <param name="els">Параметр - ВИЗУАЛЬНЫЕ компоненты</param>
        /// <param name="timeProgressType">Параметр - Поведение привязки графического элемента к временной оси</param>
        /// <param name="orderZ">Параметр - Порядок визуализации компонент</param>
        /// <param name="isViewTimePoint">Параметр - Признак визуализации оси времени</param>
        /// <returns>Результат - кол-во добавленных</returns>
        public int AddVisualElementTimeChildren(object elParent, DateTime dt, object[] els, ETimeProgressType timeProgressType, int orderZ = 0, bool isViewTimePoint = true)
        {
            if (elParent == null || els == null)
            {
                return 0;
            }
            int result = 0;
            foreach (object el in els)
            {
                if (AddVisualElementTimeChild(elParent, dt, el, timeProgressType, orderZ, isViewTimePoint))
                {
                    result++;
                }
            }
            return result;
        }
        /// <summary>
        /// Добавить ВИЗУАЛЬНУЮ компоненту на граф к ВИЗУАЛЬНУЮ компоненту (родителя) дерева компонент
        /// </summary>
        /// <param name="elParent">Параметр - Родительская ВИЗУАЛЬНАЯ компонента</param>
        /// <param name="dtStart">Параметр - начальное время диапазона</param>
        /// <param name="dtEnd">Параметр - конечное время диапазона</param>
        /// <param name="el">Параметр - ВИЗУАЛЬНАЯ компонента</param>
        /// <param name="orderZ">Параметр - Порядок визуализации компоненты</param>
        /// <param name="isViewTimePointStart">Параметр - Признак визуализации оси времени для диапазона</param>
        /// <param name="isViewTimePointEnd">Параметр - Признак визуализации оси времени для диапазона</param>
        /// <returns>Результат - Признак, что добавлено</returns>
        public bool AddVisualElementTimeRangeChild(object elParent, DateTime dtStart, DateTime dtEnd, object el, int orderZ = 0, bool isViewTimePointStart = true, bool isViewTimePointEnd = true)
        {
            if (elParent == null || el == null || AllUserVisualElements.Contains(el))
            {
                return false;
            }
            var rnode = FlatVisualElements.SingleOrDefault(r => r.VisualElement.Equals(elParent));
            VisualTimeRangeEntity rr = rnode as VisualTimeRangeEntity;
            // Both ends of the child range must lie inside the parent range, ends included, so the
            // child is contained entirely.
            if (rr != null && dtStart >= rr.TimeElement && dtStart <= rr.TimeEndElement && dtEnd >= rr.TimeElement && dtEnd <= rr.TimeEndElement)
            {
                rnode.AddChild(new VisualTimeRangeEntity(dtStart, dtEnd, el, orderZ, isViewTimePointStart, isViewTimePointEnd), true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Добавить ВИЗУАЛЬНУЮ компоненту на граф к ВИЗУАЛЬНУЮ компоненту (родителя) дерева компонент
        /// </summary>
        /// <param name="elParent">Параметр - Родительская ВИЗУАЛЬНАЯ компонента</param>
        /// <param name="dtStart">Параметр - начальное время диапазона</param>
        /// <param name="dtEnd">Параметр - конечное время диапазона</param>
        /// <param name="els">Параметр - ВИЗУАЛЬНЫЕ компоненты</param>
        /// <param name="orderZ">Параметр - Порядок визуализации компонент</param>
        /// <param name="isViewTimePointStart">Параметр - Признак визуализации оси времени для диапазона</param>
        /// <param name="isViewTimePointEnd">Параметр - Признак визуализации оси времени для диапазона</param>
        /// <returns>Результат - кол-во добавленных</returns>
        public int AddVisualElementTimeRangeChildren(object elParent, DateTime dtStart, DateTime dtEnd, object[] els, int orderZ = 0, bool isViewTimePointStart = true, bool isViewTimePointEnd = true)
        {
            if (elParent == null || els == null)
            {
                return 0;
            }
            int result = 0;
            foreach (object el in els)
            {
                if (AddVisualElementTimeRangeChild(elParent, dtStart, dtEnd, el, orderZ, isViewTimePointStart, isViewTimePointEnd))
                {
                    result++;
                }
            }
            return result;
        }

        #endregion

        #endregion
    }
}
