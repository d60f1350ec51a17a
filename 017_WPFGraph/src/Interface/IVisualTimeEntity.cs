using System;
using BrineLia;
using WPFGraph.EnumTypes;

namespace WPFGraph.Interface
{
    /// <summary>
    /// Описатель визуального элемента для графа с временной характеристикой
    /// </summary>
	public interface IVisualTimeEntity : IVisualEntity, ITreeBase
	{
        /// <summary>
        /// Время
        /// </summary>
        DateTime TimeElement { get; }

        /// <summary>
        /// Отображать временную точку
        /// </summary>
		bool IsViewTimePoint { get; set; }

        /// <summary>
        /// Тип состояния процесса
        /// </summary>
		ETimeProgressType TimeProgressType { get; }
	}
}
