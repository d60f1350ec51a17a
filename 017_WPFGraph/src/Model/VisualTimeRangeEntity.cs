using System;
using WPFGraph.EnumTypes;
using WPFGraph.Interface;

namespace WPFGraph.Model
{
    /// <summary>
    /// Объект описывает сущность привязанную ко временному диапазону.
    /// </summary>
    public class VisualTimeRangeEntity : VisualTimeEntity, IVisualTimeRangeEntity
    {
        /// <summary>
        /// Дата окончания временного отрезка
        /// </summary>
        public DateTime TimeEndElement { get; private set; }

        /// <summary>
        /// Флаг необходимости отображения точки окончания
        /// </summary>
        public bool IsViewTimeEndPoint { get; set; }

        /// <summary>
        /// Создать временной объект привязанный к диапазону
        /// </summary>
        public VisualTimeRangeEntity(DateTime dtStart, DateTime dtEnd,  object visualElement, int orderZ,
                                     bool isViewTimePointStart = true, bool isViewTimePointEnd = true)
            : base(dtStart, visualElement, ETimeProgressType.None, orderZ, isViewTimePointStart)
        {
            // dtEnd is not checked against dtStart, so a range can end before it starts.
            TimeEndElement = dtEnd;
            IsViewTimeEndPoint = isViewTimePointEnd;
        }
    }
}
