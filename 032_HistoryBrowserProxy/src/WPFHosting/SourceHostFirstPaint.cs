/*
 * Declares a delegate type whose handlers receive a native window handle as an IntPtr.
 */
using System;
using System.Windows;
using System.Windows.Interop;

namespace WPFHosting
{
	#region HwndSourceFirstPaintCustom
	public delegate void HwndSourceFirstPaint(IntPtr hwnd);
    #endregion
}
