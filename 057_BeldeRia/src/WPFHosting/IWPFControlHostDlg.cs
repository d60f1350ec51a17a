/*
 * Declares a delegate type for callbacks receiving one native window handle.
 */
using System;





using System.Windows;



using System.Windows.Interop;



using IxteTo.GuidsDefinitions;



namespace WPFHosting
{
    public delegate void HwndSourceFirstPaint(IntPtr hwnd);

}
