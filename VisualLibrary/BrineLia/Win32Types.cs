/*
 * Structs and enums that mirror Win32 window types, laid out in field order so they marshal into
 * user32 calls, plus the alignment enums used for default window positions.
 */
using System;
using System.Runtime.InteropServices;

namespace BrineLia
{
    /// <summary>The Win32 RECT: left, top, right and bottom edges.</summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public RECT(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        /// <summary>
        /// Derived from the edges: Left 10 and Right 110 give Width 100.
        /// </summary>
        public int Width => Right - Left;
        public int Height => Bottom - Top;

        /// <summary>
        /// Keeps all four edges, so Width and Height carry over to the Rectangle.
        /// </summary>
        public static implicit operator System.Drawing.Rectangle(RECT r)
        {
            return System.Drawing.Rectangle.FromLTRB(r.Left, r.Top, r.Right, r.Bottom);
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int X;
        public int Y;
    }

    /// <summary>The Win32 WINDOWPLACEMENT.</summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct WINDOWPLACEMENT
    {
        /// <summary>
        /// Must be set to the struct size before the struct is passed to Win32, as GetPlacement
        /// does.
        /// </summary>
        public int length;
        public int flags;
        public ShowWindowState showWindowState;
        public POINT ptMinPosition;
        public POINT ptMaxPosition;
        public RECT rcNormalPosition;
    }

    /// <summary>The SW_* show commands of ShowWindow, under the names the callers use.</summary>
    public enum ShowWindowState
    {
        /// <summary>
        /// Several names share one value; formatting such a value as text gives one of its names,
        /// not a fixed one.
        /// </summary>
        Hide = 0,
        SW_HIDE = 0,
        ShowNormal = 1,
        Normal = 1,
        NORMAL = 1,
        SW_SHOWNORMAL = 1,
        ShowMinimized = 2,
        Minimized = 2,
        ShowMaximized = 3,
        Maximize = 3,
        Maximized = 3,
        ShowNoActivate = 4,
        Show = 5,
        Minimize = 6,
        ShowMinNoActive = 7,
        ShowNA = 8,
        Restore = 9,
        ShowDefault = 10,
        ForceMinimize = 11,
    }

    /// <summary>Show commands used to bring a window back.</summary>
    public enum ActiveState
    {
        Normal = 1,
        Restore = 9,
    }

    public enum PositionX
    {
        Left,
        Center,
        Right,
    }

    public enum PositionY
    {
        Top,
        Center,
        Bottom,
    }
}
