/*
 * Turns the chart's mouse callbacks on a drawing object into standard WinForms MouseEventArgs
 * events, and leaves the name, hit distance and menu commands to subclasses.
 */
using System;
using System.Windows.Forms;

namespace ChartingPlugin
{
	public abstract class DrawObjectBase : IDrawObject
	{
		#region IDrawObject Members

		/// <summary>
		/// The window handle is ignored; the button and position are passed on with a click count
		/// and wheel delta of 0.
		/// </summary>
		void IDrawObject.OnButtonDown(MouseButtons _btn, IntPtr hWnd, int x, int y)
		{
			if(MouseDown != null)
				MouseDown(this, new MouseEventArgs(_btn, 0, x, y, 0));
		}
		void IDrawObject.OnButtonUp(MouseButtons _btn, IntPtr hWnd, int x, int y)
		{
			if(MouseUp != null)
				MouseUp(this, new MouseEventArgs(_btn, 0, x, y, 0));
		}

		void IDrawObject.OnClick(MouseButtons _btn, IntPtr hWnd, int x, int y)
		{
			if(MouseClick != null)
				MouseClick(this, new MouseEventArgs(_btn, 0, x, y, 0));
		}
		void IDrawObject.OnDblClick(MouseButtons _btn, IntPtr hWnd, int x, int y)
		{
			if(MouseDoubleClick != null)
				MouseDoubleClick(this, new MouseEventArgs(_btn, 0, x, y, 0));
		}
		/// <summary>
		/// Moves carry MouseButtons.None because the callback reports no button.
		/// </summary>
		void IDrawObject.OnMove(IntPtr hWnd, int x, int y)
		{
			if(MouseMove != null)
				MouseMove(this, new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
		}

		abstract public string Name { get; }
		abstract public double GetDistance(int x, int y);

		/// <summary>
		/// Public rather than explicit, and reports position (0, 0) because no coordinates are
		/// given.
		/// </summary>
		public void OnLeave(IntPtr hWnd)
		{
			if (MouseLeave != null)
				MouseLeave(this, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
		}

		/// <summary>
		/// Explicit auto-property, so it can be reached only through an IDrawObject reference.
		/// </summary>
		object IDrawObject.Tag { get; set; }
		abstract public IDrawObjectCommand[] Commands { get; }
		public event MouseEventHandler MouseClick;
		public event MouseEventHandler MouseDoubleClick;
		public event MouseEventHandler MouseDown;
		public event MouseEventHandler MouseMove;
		public event MouseEventHandler MouseLeave;
		public event MouseEventHandler MouseUp;
		#endregion
	}
}
