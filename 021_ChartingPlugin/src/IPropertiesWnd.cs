/*
 * Embeddable properties page that a host places through Hwnd with a parent handle and rectangle,
 * then drives through Activate, Deactivate, Apply and Cancel.
 */
using System;
using System.Drawing;

namespace ChartingPlugin
{
	public interface IPropertiesWnd : IDisposable
	{
		IntPtr Hwnd(IntPtr parent, int x, int y, int width, int height);
		Size Size { get; }
		string Title { get; }
		void Activate();
		bool Deactivate();
		void Apply();
		void Cancel();

		void DisposeEx();
	}
}
