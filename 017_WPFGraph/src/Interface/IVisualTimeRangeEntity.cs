using System;
using BrineLia;

namespace WPFGraph.Interface
{
	/// <summary>
	/// Описатель визуального элемента для графа. Имеется время начала и окончания 
	/// </summary>
	public interface IVisualTimeRangeEntity: IVisualTimeEntity, ITreeBase, IDisposable
	{
		/// <summary>
		/// Время окончания
		/// </summary>
		DateTime TimeEndElement { get; }

		/// <summary>
		/// Отображать конечную точку
		/// </summary>
		bool IsViewTimeEndPoint { get; set;  }
    }
}
