using System;
using System.Windows.Forms;
using PowerLanguage;

namespace ChartingPlugin
{
	/// <summary>
	/// A chart object the host hit-tests with GetDistance and forwards mouse input to.
	/// </summary>
	public interface IDrawObject
	{
		void OnButtonDown(MouseButtons _btn, IntPtr hWnd, int x, int y);
		void OnButtonUp(MouseButtons _btn, IntPtr hWnd, int x, int y);
		void OnClick(MouseButtons _btn, IntPtr hWnd, int x, int y);
		void OnDblClick(MouseButtons _btn, IntPtr hWnd, int x, int y);
		void OnMove(IntPtr hWnd, int x, int y);
		void OnLeave(IntPtr hWnd);

		string Name { get; }
		double GetDistance(int x, int y);
		/// <summary>
		/// Free slot for the host or add-in to attach its own data.
		/// </summary>
		object Tag { get; set; }

		//добавить команду в контекстное меню
		/// <summary>
		/// Дополнительные опции этого объекта для отображения в контекстном меню
		/// </summary>
		IDrawObjectCommand[] Commands { get; }
	}
}
