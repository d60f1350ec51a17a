using System;
using System.Windows;
using System.Windows.Media;
using HistoryBrowserProxy.Interface;
using HistoryBrowserProxy.Model.Logs;
using BrineLia;

namespace HistoryBrowserProxy.Model.HistoryOrder
{
	/// <summary>
	/// Элемент, отображающий объект графически.
	/// </summary>
	public class TimeGlobalEventOrder : TimeEventBase
	{
		/// <summary>
		/// Always empty; the graphical object carries no title text.
		/// </summary>
		public override string Name
		{
			get { return ""; }
		}

		/// <summary>
		/// Объект записи (класс)
		/// </summary>
		private IViewHistoryOrder RecordKnow { get { return RData.Data as IViewHistoryOrder; } }

		/// <summary>
		/// Подсказка, которая появляется при наведении на заголовок
		/// </summary>
		public override string ToolTip { get { return GetToolTip(); } }

		/// <summary>
		/// Фон заголовка
		/// </summary>
		public override Brush Background { get { return GetBackground(); } }

		/// <summary>
		/// Событие-источник отображения
		/// </summary>
		public IRecordViewTimeEvent Source { get; private set; }

		/// <summary>
		/// Время события
		/// </summary>
		public override DateTime TimeEvent { get { return Source.RData.RecTime; } }

		private bool _isView = true;

		/// <summary>
		/// Отображать ли событие в виде объекта в истории
		/// </summary>
		public override bool IsView { get { return _isView; } }

		public override string DebugInfo
		{
			get { return string.Format("{0} ({1})",RData.Data.GetType().Name, RData.Code); }
		}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="source">Событие-источник отображения</param>
		public TimeGlobalEventOrder(IRecordViewTimeEvent source)
			: base("", null, source.RData)
		{
			// Checked only after the base constructor has run, which already stored source.RData;
			// a null source itself throws before this line.
			if(source.RData == null || source.RData.Data == null)
				throw new Exception("Record and Data can not be null");

			Source = source;
		}

		/// <summary>
		/// Empty text when the record data does not implement IViewHistoryOrder.
		/// </summary>
		private string GetToolTip()
		{
			var text = "";
			if(RecordKnow != null)
				text = RecordKnow.GetHistoryOrderToolTip();

			return text;
		}

		/// <summary>
		/// Colour depends on the source event's code; any code other than the three listed stays
		/// white.
		/// </summary>
		private Brush GetBackground()
		{
			Brush bk = Brushes.White;
			switch(Source.RData.Code)
			{
				case "TD": bk = Brushes.Red; break; //Событие
				case "TE": bk = Brushes.DarkGoldenrod; break;
				case "TC": bk = Brushes.Green; break; //Запрос
			}

			return bk;
		}
	}
}
