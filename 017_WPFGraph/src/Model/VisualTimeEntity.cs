/*
 * Extends a visual entity with a time point, a progress type and a flag for whether that point is
 * shown.
 */
using System;
using WPFGraph.Interface;
using WPFGraph.EnumTypes;

namespace WPFGraph.Model
{
    public class VisualTimeEntity : VisualEntity, IVisualTimeEntity
    {
        public DateTime TimeElement { get; private set; }
        public bool IsViewTimePoint { get; set; }
        public ETimeProgressType TimeProgressType { get; private set; }

        /// <summary>
        /// isViewTimePoint defaults to true. Time and progress type have private setters, so only
        /// this class can change them after construction.
        /// </summary>
        public VisualTimeEntity(DateTime dt, object visualElement, ETimeProgressType timeProgressType, int orderZ, bool isViewTimePoint = true)
            : base(visualElement, orderZ)
        {
            TimeElement = dt;
            TimeProgressType = timeProgressType;
            IsViewTimePoint = isViewTimePoint;
        }
    }
}
