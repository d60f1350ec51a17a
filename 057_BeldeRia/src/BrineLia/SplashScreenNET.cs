using System;
using System.IO;

namespace BrineLia
{
    namespace SplashScreenNETHelper
    {
        using System;
        using System.IO;
        using System.Diagnostics;

        internal static class ResourceIDHelper
        {
            internal static string GetResourceIDFromRelativePath(string relPath)
            {
                // Every relative path is resolved against this fixed absolute base. The host only
                // has to be absolute and match below, so it never leaves the process.
                Uri baseUri = new Uri("http://foo/");
                // A literal '#' would start a URI fragment and cut the path short. Escaping it
                // keeps the whole name in the path.
                Uri sourceUri = new Uri(baseUri, relPath.Replace("#", "%23"));

                Debug.Assert(baseUri != null);
                Debug.Assert(sourceUri != null);
                // The result is the escaped, lower-cased path relative to the base. For example,
                // "Images/A B.png" becomes "images/a%20b.png".
                return GetResourceIDFromUri(baseUri, sourceUri);
            }

            /// <summary>
            /// Compute resource id from URI
            /// </summary>
            /// <param name="baseUri"> base uri </param>
            /// <param name="sourceUri"> component uri </param>
            /// <returns> empty string is uri is not absolute</returns>
            private static String GetResourceIDFromUri(Uri baseUri, Uri sourceUri)
            {
                String resource = string.Empty;

                // A relative URI has no scheme or host to compare, so the result is an empty
                // string.
                if (!baseUri.IsAbsoluteUri || !sourceUri.IsAbsoluteUri)
                {
                    return resource;
                }

                // A source on another scheme or host has no path under the base, so the result
                // stays empty.
                if (baseUri.Scheme == sourceUri.Scheme && baseUri.Host == sourceUri.Host)
                {
                    String basePath = baseUri.GetComponents(UriComponents.Path, UriFormat.UriEscaped);
                    String sourcePath = sourceUri.GetComponents(UriComponents.Path, UriFormat.UriEscaped);
                    // Both paths are lower-cased invariantly, so the id does not depend on the
                    // casing of the caller or the current culture.
                    basePath = basePath.ToLower(System.Globalization.CultureInfo.InvariantCulture);
                    sourcePath = sourcePath.ToLower(System.Globalization.CultureInfo.InvariantCulture);
                    // Only a source lying under the base path yields an id. Anything else stays
                    // empty.
                    if (sourcePath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                    {
                        resource = sourcePath.Substring(basePath.Length);
                    }
                }

                return resource;
            }
        }

        internal class MilDllNames
        {
            internal const string WindowsCodecs = "WindowsCodecs.dll";
        }

        internal class WICBitmapSource
        {
            [System.Runtime.InteropServices.DllImport(MilDllNames.WindowsCodecs, EntryPoint = "IWICBitmapSource_GetSize_Proxy", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, PreserveSig = true)]
            internal static extern Int32
            GetSize(
               IntPtr THIS_PTR,
               out UInt32 puiWidth,
               out UInt32 puiHeight
                );

            [System.Runtime.InteropServices.DllImport(MilDllNames.WindowsCodecs, EntryPoint = "IWICBitmapSource_CopyPixels_Proxy", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, PreserveSig = true)]
            internal static extern Int32
            CopyPixels(
                IntPtr THIS_PTR,
                ref Int32Rect prc,
                UInt32 cbStride,
                UInt32 cbPixelsSize,
                IntPtr pvPixels
                );
        }

        internal class WICBitmapDecoder
        {
            [System.Runtime.InteropServices.DllImport(MilDllNames.WindowsCodecs, EntryPoint = "IWICBitmapDecoder_GetFrameCount_Proxy", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, PreserveSig = true)]
            internal static extern Int32
            GetFrameCount(
               IntPtr THIS_PTR,
               out UInt32 pFrameCount
                );

            [System.Runtime.InteropServices.DllImport(MilDllNames.WindowsCodecs, EntryPoint = "IWICBitmapDecoder_GetFrame_Proxy", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, PreserveSig = true)]
            internal static extern Int32
            GetFrame(
               IntPtr THIS_PTR,
               UInt32 index,
               out IntPtr ppIFrameDecode
                );
        }
        internal static class Helper
        {
            [System.Security.SecurityCritical]
            internal static void ReleaseInterface(ref IntPtr ptr)
            {
                // The pointer is zeroed after release, so calling this twice on the same variable
                // releases only once.
                if (ptr != IntPtr.Zero)
                {
                    System.Runtime.InteropServices.Marshal.Release(ptr);
                    ptr = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// WIC Pixel Format GUIDs
        /// </summary>
        internal static class WICPixelFormatGUIDs
        {
            internal static readonly System.Guid
            WICPixelFormat32bppBGRA = new System.Guid(0x6fddc324, 0x4e03, 0x4bfe, 0xb1, 0x85, 0x3d, 0x77, 0x76, 0x8d, 0xc9, 0x0f);
        }
    }

    /// <summary>
    /// A splash screen is a window shown at the startup of a process
    /// </summary>
    /// <remarks>
    /// <para>
    /// To make a splash screen, perform the following work:
    /// <list type="bullet">
    /// <item>Use your image editing tools to make a picture you want to show</item>
    /// <item>Set the picture as a Resource for your application, and make sure it is marked as "Resource", not "Content"</item>
    /// <item>Make a splash screen object at the beginning of your application, with the resource path of the picture</item>
    /// <item>Close the splash screen right after you are done with your initialization</item>
    /// </list>
    /// Due to its special purpose, a splash screen have the following characteristics:
    /// <list type="bullet">
    /// <item>Be centered at the primary monitor of the user's system</item>
    /// <item>Have no shadow, no system menu, no caption comparing with regular windows</item>
    /// <item>No taskbar thumnail</item>
    /// </list>
    /// </para>
    /// </remarks>
    class SplashScreenNET
    {
        #region invoke manually

        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        static extern Boolean SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, Int32 X, Int32 Y, Int32 cx, Int32 cy, SetWindowPosFlags uFlags);
        [System.Flags]
        private enum SetWindowPosFlags : uint
        {
            /// <summary>
            /// If the calling thread and the thread that owns the window are attached to different input queues, the system posts the request to the thread that owns the window. This prevents the calling thread from blocking its execution while other threads process the request.
            /// </summary>
            AsynchronousWindowPosition = 0x4000,
            /// <summary>
            /// Prevents generation of the WM_SYNCPAINT message.
            /// </summary>
            DeferErase = 0x2000,
            /// <summary>
            /// Draws a frame (defined in the window's class description) around the window.
            /// </summary>
            DrawFrame = 0x0020,
            /// <summary>
            /// Applies new frame styles set using the SetWindowLong function. Sends a WM_NCCALCSIZE message to the window, even if the window's size is not being changed. If this flag is not specified, WM_NCCALCSIZE is sent only when the window's size is being changed.
            /// </summary>
            FrameChanged = 0x0020,
            /// <summary>
            /// Hides the window.
            /// </summary>
            HideWindow = 0x0080,
            /// <summary>
            /// Does not activate the window. If this flag is not set, the window is activated and moved to the top of either the topmost or non-topmost group (depending on the setting of the hWndInsertAfter parameter).
            /// </summary>
            DoNotActivate = 0x0010,
            /// <summary>
            /// Discards the entire contents of the client area. If this flag is not specified, the valid contents of the client area are saved and copied back into the client area after the window is sized or positioned.
            /// </summary>
            DoNotCopyBits = 0x0100,
            /// <summary>
            /// Retains the current position (ignores X and Y parameters).
            /// </summary>
            IgnoreMove = 0x0002,
            /// <summary>
            /// Does not change the owner window's position in the Z order.
            /// </summary>
            DoNotChangeOwnerZOrder = 0x0200,
            /// <summary>
            /// Does not redraw changes. If this flag is set, no repainting of any kind occurs. This applies to the client area, the nonclient area (including the title bar and scroll bars), and any part of the parent window uncovered as a result of the window being moved. When this flag is set, the application must explicitly invalidate or redraw any parts of the window and parent window that need redrawing.
            /// </summary>
            DoNotRedraw = 0x0008,
            /// <summary>
            /// Same as the SWP_NOOWNERZORDER flag.
            /// </summary>
            DoNotReposition = 0x0200,
            /// <summary>
            /// Prevents the window from receiving the WM_WINDOWPOSCHANGING message.
            /// </summary>
            DoNotSendChangingEvent = 0x0400,
            /// <summary>
            /// Retains the current size (ignores the cx and cy parameters).
            /// </summary>
            IgnoreResize = 0x0001,
            /// <summary>
            /// Retains the current Z order (ignores the hWndInsertAfter parameter).
            /// </summary>
            IgnoreZOrder = 0x0004,
            /// <summary>
            /// Displays the window.
            /// </summary>
            ShowWindow = 0x0040,
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern Boolean ShowWindow(IntPtr hWnd, Int32 nCmdShow);

        [System.Runtime.InteropServices.DllImport("User32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        static extern Boolean GetMonitorInfo(IntPtr hMonitor, ref MONITORINFOEX lpmi);

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal struct MONITORINFOEX
        {
            public int Size;
            public RECT Monitor;
            public RECT WorkArea;
            public uint Flags;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = CCHDEVICENAME)]
            public string DeviceName;
            public void Init()
            {
                // This gives 40 + 2 * 32 = 104 bytes. That matches the structure only when
                // DeviceName is marshalled as wide characters.
                this.Size = 40 + 2 * CCHDEVICENAME;
                DeviceName = string.Empty;
            }

        }

        public const int MONITOR_DEFAULTTONULL = 0x00000000;
        public const int MONITOR_DEFAULTTOPRIMARY = 0x00000001;
        public const int MONITOR_DEFAULTTONEAREST = 0x00000002;

        [System.Runtime.InteropServices.DllImport("User32.dll")]
        static extern IntPtr MonitorFromWindow([System.Runtime.InteropServices.InAttribute()] IntPtr hwnd, UInt32 dwFlags);

        const int CCHDEVICENAME = 32;

        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "LoadBitmapW", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        static extern IntPtr LoadBitmap(IntPtr hInstance, IntPtr lpBitmapName);

        [System.Runtime.InteropServices.DllImport("Gdi32.dll")]
        static extern Boolean DeleteObject(IntPtr hObject);

        [System.Runtime.InteropServices.DllImport("Gdi32.dll")]
        static extern IntPtr CreatePatternBrush(IntPtr hbmp);

        [System.Runtime.InteropServices.DllImport("gdi32")]
        public static extern IntPtr CreateDIBPatternBrush(IntPtr hPackedDIB, int wUsage);

        [System.Runtime.InteropServices.DllImport("Gdi32.dll", EntryPoint = "GetObjectW", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        static extern Int32 GetBitmapInformation(IntPtr hgdiobj, Int32 cbBuffer, ref BITMAP lpvObject);

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        struct BITMAP
        {
            public Int32 bmType;
            public Int32 bmWidth;
            public Int32 bmHeight;
            public Int32 bmWidthBytes;
            public Int16 bmPlanes;
            public Int16 bmBitsPixel;
            public IntPtr bmBits;
        }
        private delegate IntPtr WindowProc(IntPtr hWnd, Int32 Msg, IntPtr wParam, IntPtr lParam);

        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "CreateWindowExW", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        static extern IntPtr CreateWindowEx(
            UInt32 dwExStyle,
            String lpClassName,
            String lpWindowName,
            UInt32 dwStyle,
            Int32 x,
            Int32 y,
            Int32 nWidth,
            Int32 nHeight,
            IntPtr hWndParent,
            IntPtr hMenu,
            IntPtr hInstance,
            IntPtr lpParam
            );

        [System.Runtime.InteropServices.DllImport("User32.dll")]
        static extern Boolean DestroyWindow(IntPtr hWnd);

        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "RegisterClassExW", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        static extern Int16 RegisterClassEx([System.Runtime.InteropServices.In]WNDCLASSEX lpWndClass);

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet =
            System.Runtime.InteropServices.CharSet.Unicode)]
        class WNDCLASSEX
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
            public Int32 cbSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(WNDCLASSEX));
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
            public Int32 style;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
            public WindowProc lpfnWndProc;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
            public Int32 cbClsExtra;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
            public Int32 cbWndExtra;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SysInt)]
            public IntPtr hInstance;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SysInt)]
            public IntPtr hIcon;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SysInt)]
            public IntPtr hCursor;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SysInt)]
            public IntPtr hbrBackground;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
            public String lpszMenuName;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
            public String lpszClassName;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SysInt)]
            public IntPtr hSmIcon;
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern Boolean UnregisterClass(String lpClassName, IntPtr hInstance);


        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "DefWindowProcW", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        static extern IntPtr DefWindowProc(
            IntPtr hWnd,
            Int32 Msg,
            IntPtr wParam,
            IntPtr lParam);

        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "LoadCursorW", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        static extern IntPtr LoadCursor(
            IntPtr hInstance,
            IntPtr lpCursorName
            );

        [System.Runtime.InteropServices.DllImport("User32.dll")]
        static extern Int32 GetSystemMetrics(
            Int32 nIndex
            );

        [System.Runtime.InteropServices.DllImport("Kernel32.dll")]
        static extern void Sleep(
            Int32 nIndex
            );

        [System.Runtime.InteropServices.DllImport("ole32.dll")]
        static extern Int32 CreateStreamOnHGlobal(IntPtr hGlobal, Boolean fDeleteOnRelease, out System.Runtime.InteropServices.ComTypes.IStream ppstm);

        private enum Bool
        {
            False = 0,
            True = 1
        }

        public enum DibColorTableType
        {
            DIB_RGB_COLORS = 0,
            DIB_PAL_COLORS = 1
        }

        [System.Flags]
        public enum WindowStylesEx : uint
        {
            /// <summary>The window accepts drag-drop files.</summary>
            WS_EX_ACCEPTFILES = 0x00000010,

            /// <summary>Forces a top-level window onto the taskbar when the window is visible.</summary>
            WS_EX_APPWINDOW = 0x00040000,

            /// <summary>The window has a border with a sunken edge.</summary>
            WS_EX_CLIENTEDGE = 0x00000200,

            /// <summary>
            /// Paints all descendants of a window in bottom-to-top painting order using double-buffering.
            /// This cannot be used if the window has a class style of either CS_OWNDC or CS_CLASSDC. Windows 2000:  This style is not supported.
            /// </summary>
            WS_EX_COMPOSITED = 0x02000000,

            /// <summary>
            /// <para>Includes a question mark in the title bar of the window. When the user clicks the question mark,</para>
            /// <para>the cursor changes to a question mark with a pointer. If the user then clicks a child window,</para>
            /// <para>the child receives a WM_HELP message. The child window should pass the message to the parent window</para>
            /// <para>procedure, which should call the WinHelp function using the HELP_WM_HELP command. The Help application displays a pop-up window that typically contains help for the child window.</para>
            /// <para>WS_EX_CONTEXTHELP cannot be used with the WS_MAXIMIZEBOX or WS_MINIMIZEBOX styles.</para>
            /// </summary>
            WS_EX_CONTEXTHELP = 0x00000400,

            /// <summary>
            /// The window itself contains child windows that should take part in dialog box navigation.
            /// If this style is specified, the dialog manager recurses into children of this window when performing navigation operations such as handling the TAB key, an arrow key, or a keyboard mnemonic.
            /// </summary>
            WS_EX_CONTROLPARENT = 0x00010000,

            /// <summary>The window has a double border; the window can, optionally, be created with a title bar by specifying the WS_CAPTION style in the dwStyle parameter.</summary>
            WS_EX_DLGMODALFRAME = 0x00000001,

            /// <summary>
            /// The window is a layered window.
            /// This style cannot be used if the window has a class style of either CS_OWNDC or CS_CLASSDC.
            /// Windows 8:  The WS_EX_LAYERED style is supported for top-level windows and child windows. Previous Windows versions support WS_EX_LAYERED only for top-level windows.
            /// </summary>
            WS_EX_LAYERED = 0x00080000,

            /// <summary>
            /// If the shell language is Hebrew, Arabic, or another language that supports reading order alignment,
            /// the horizontal origin of the window is on the right edge. Increasing horizontal values advance to the left.
            /// </summary>
            WS_EX_LAYOUTRTL = 0x00400000, // Right to left mirroring

            /// <summary>The window has generic "left-aligned" properties. This is the default.</summary>
            WS_EX_LEFT = 0x00000000,

            /// <summary>
            /// If the shell language is Hebrew, Arabic, or another language that supports reading order alignment,
            /// the vertical scroll bar (if present) is to the left of the client area. For other languages, the style is ignored.
            /// </summary>
            WS_EX_LEFTSCROLLBAR = 0x00004000,

            /// <summary>
            /// <para>The window text is displayed using left-to-right reading-order properties. This is the default.</para>
            /// </summary>
            WS_EX_LTRREADING = 0x00000000,

            /// <summary>The window is a MDI child window.</summary>
            WS_EX_MDICHILD = 0x00000040,

            /// <summary>
            /// A top-level window created with this style does not become the foreground window when the user clicks it.
            /// The system does not bring this window to the foreground when the user minimizes or closes the foreground window.
            /// The window does not appear on the taskbar by default. To force the window to appear on the taskbar, use the WS_EX_APPWINDOW style.
            /// To activate the window, use the SetActiveWindow or SetForegroundWindow function.
            /// </summary>
            WS_EX_NOACTIVATE = 0x08000000,

            /// <summary>
            /// The window does not pass its window layout to its child windows.
            /// </summary>
            WS_EX_NOINHERITLAYOUT = 0x00100000, // WS_EX_NOINHERITLAYOUT

            /// <summary>The child window created with this style does not send the WM_PARENTNOTIFY message to its parent window when it is created or destroyed.</summary>
            WS_EX_NOPARENTNOTIFY = 0x00000004,

            /// <summary>The window does not render to a redirection surface. This is for windows that do not have visible content or that use mechanisms other than surfaces to provide their visual.</summary>
            WS_EX_NOREDIRECTIONBITMAP = 0x00200000,

            /// <summary>The window is an overlapped window.</summary>
            WS_EX_OVERLAPPEDWINDOW = WS_EX_WINDOWEDGE | WS_EX_CLIENTEDGE,

            /// <summary>The window is palette window, which is a modeless dialog box that presents an array of commands.</summary>
            WS_EX_PALETTEWINDOW = WS_EX_WINDOWEDGE | WS_EX_TOOLWINDOW | WS_EX_TOPMOST,

            /// <summary>The window has generic "right-aligned" properties. This depends on the window class. This style has an effect only if the shell language is Hebrew, Arabic, or another language that supports reading-order alignment; otherwise, the style is ignored.
            /// Using the WS_EX_RIGHT style for static or edit controls has the same effect as using the SS_RIGHT or ES_RIGHT style, respectively. Using this style with button controls has the same effect as using BS_RIGHT and BS_RIGHTBUTTON styles.
            /// </summary>
            WS_EX_RIGHT = 0x00001000,

            /// <summary>The vertical scroll bar (if present) is to the right of the client area. This is the default.</summary>
            WS_EX_RIGHTSCROLLBAR = 0x00000000,

            /// <summary>
            /// If the shell language is Hebrew, Arabic, or another language that supports reading order alignment,
            /// the window text is displayed using right-to-left reading-order properties. For other languages, the style is ignored.
            /// </summary>
            WS_EX_RTLREADING = 0x00002000,

            /// <summary>The window has a three-dimensional border style intended to be used for items that do not accept user input.</summary>
            WS_EX_STATICEDGE = 0x00020000,

            /// <summary>
            /// The window is intended to be used as a floating toolbar.
            /// A tool window has a title bar that is shorter than a normal title bar, and the window title is drawn using a smaller font.
            /// A tool window does not appear in the taskbar or in the dialog that appears when the user presses ALT+TAB.
            /// If a tool window has a system menu, its icon is not displayed on the title bar. However, you can display the system menu by right-clicking or by typing ALT+SPACE.
            /// </summary>
            WS_EX_TOOLWINDOW = 0x00000080,

            /// <summary>
            /// The window should be placed above all non-topmost windows and should stay above them, even when the window is deactivated.
            /// To add or remove this style, use the SetWindowPos function.
            /// </summary>
            WS_EX_TOPMOST = 0x00000008,

            /// <summary>
            /// The window should not be painted until siblings beneath the window (that were created by the same thread) have been painted.
            /// The window appears transparent because the bits of underlying sibling windows have already been painted.
            /// To achieve transparency without these restrictions, use the SetWindowRgn function.
            /// </summary>
            WS_EX_TRANSPARENT = 0x00000020,

            /// <summary>The window has a border with a raised edge.</summary>
            WS_EX_WINDOWEDGE = 0x00000100
        }

        private const UInt32 GMEM_MOVEABLE = 0x0002;
        private const Int32 SM_CXSCREEN = 0;
        private const Int32 SM_CYSCREEN = 1;
        const Int32 CS_HREDRAW = 0x0001;
        const Int32 CS_VREDRAW = 0x0002;
        /// <summary>
        /// This equals WS_EX_WINDOWEDGE | WS_EX_TOOLWINDOW (0x100 | 0x80), without the topmost bit
        /// of the enum's WS_EX_PALETTEWINDOW. A tool window stays off the taskbar and out of
        /// ALT+TAB.
        /// </summary>
        const UInt32 WS_EX_PALETTEWINDOW = 0x00000180;
        private static readonly IntPtr IDC_ARROW = new IntPtr(32512);
        /// <summary>
        /// A popup has no caption, border or system menu, so the client area is exactly the image
        /// size.
        /// </summary>
        private const UInt32 WS_POPUP = 0x80000000;
        private const UInt32 WS_VISIBLE = 0x10000000;
        public const int BI_RGB = 0;

        #endregion

        #region internal stuct, holding bitmap pixel data

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        internal struct BITMAPINFOHEADER
        {
            internal UInt32 biSize;
            internal Int32 biWidth;
            internal Int32 biHeight;
            internal UInt16 biPlanes;
            internal UInt16 biBitCount;
            internal UInt32 biCompression;
            internal UInt32 biSizeImage;
            internal Int32 biXPelsPerMeter;
            internal Int32 biYPelsPerMeter;
            internal UInt32 biClrUsed;
            internal UInt32 biClrImportant;
        }
        #endregion private data

        #region Constructor

        private String _resourceName;
        /// <summary>
        /// A splash screen's constructor, it needs the path of a resource to show
        /// </summary>
        /// <remarks>
        /// the picture must be set as "Resource", not "Content"
        /// </remarks>
        /// <param name="resourceName">e.g. "SplashScreen.png"</param>
        public SplashScreenNET(String resourceName)
            : this(System.Reflection.Assembly.GetEntryAssembly(), resourceName)
        {
        }

        /// <summary>
        /// make a splash screen from another assembly
        /// </summary>
        /// <param name="resourceAssembly">the assembly contains the resource</param>
        /// <param name="resourceName">the name of the image resource</param>
        [System.Security.SecurityCritical]
        public SplashScreenNET(System.Reflection.Assembly resourceAssembly, String resourceName)
        {
            // This module's handle owns the window class. Show, Close and the class registration
            // must all use this same value.
            this.hInstance = System.Runtime.InteropServices.Marshal.GetHINSTANCE(typeof(SplashScreenNET).Module);
            // The name is lower-cased once here, so the direct lookup and the fallback id lookup
            // both use lower case.
            this._resourceName = resourceName.ToLowerInvariant();
            this._hInstance = System.Runtime.InteropServices.Marshal.GetHINSTANCE(resourceAssembly.ManifestModule);
            System.Reflection.AssemblyName assemblyName = new System.Reflection.AssemblyName(resourceAssembly.FullName);
            // Compiled application resources live under the base name "<assembly name>.g", which
            // is why that suffix is added.
            this._resourceManager = new System.Resources.ResourceManager(assemblyName.Name + ".g", resourceAssembly);
        }
        #endregion

        #region internal helper stuff

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        static extern IntPtr CopyMemory(IntPtr destination, IntPtr source, UInt32 length);

        /// <summary>
        /// Use WIC to create bitmap bits in 32-bit BGRA pixel format.
        /// Pre-multiplied alpha channel is NOT supported.
        /// </summary>
        void CreateBitmapBits(
            System.Runtime.InteropServices.ComTypes.IStream resourceStream,
            out IntPtr hGlobal,
            out int cx,
            out int cy)
        {
            hGlobal = IntPtr.Zero;
            cx = cy = 0;
            int hr = 0;
            UInt32 framesCount;
            IntPtr piImagingFactory = IntPtr.Zero;  // IWICImagingFactory
            IntPtr piBitmapDecoder = IntPtr.Zero; // IWICBitmapDecoder
            IntPtr piBitmapFrameDecode = IntPtr.Zero;   // IWICBitmapFrameDecode
            IntPtr piFormatConverter = IntPtr.Zero; // IWICFormatConverter
            IntPtr piBitmapFlipRotator = IntPtr.Zero;   // IWICBitmapFlipRotator
            System.Guid pixelFormat;

            try
            {
                //========================
                // CREATE WIC FACTORY
                //========================
                hr = SplashScreenNETHelper.WICCodec.CreateImagingFactory(
                        566, // WINCODEC_SDK_VERSION
                        out piImagingFactory);
                // A negative HRESULT means failure. Each throw below lands in the catch, which
                // frees any buffer and returns a zero handle.
                if (hr < 0)
                {
                    throw new Exception("CreateImagingFactory failed");
                }

                //========================
                // CREATE BITMAP DECODER
                //========================
                pixelFormat = System.Guid.Empty;
                hr = SplashScreenNETHelper.WICImagingFactory.CreateDecoderFromStream(
                         piImagingFactory,
                        resourceStream,
                        ref pixelFormat,
                        SplashScreenNETHelper.WICDecodeOptions.WICDecodeMetadataCacheOnDemand,
                        out piBitmapDecoder);
                if (hr < 0)
                {
                    throw new Exception("CreateDecoderFromStream failed");
                }

                // GET FRAME COUNT
                hr = SplashScreenNETHelper.WICBitmapDecoder.GetFrameCount(piBitmapDecoder, out framesCount);
                if (hr < 0)
                {
                    throw new Exception("GetFrameCount failed");
                }

                // WE ONLY DISPLAY THE 1ST FRAME
                for (UInt32 frameIndex = 0; frameIndex < 1; frameIndex++)
                {
                    //========================
                    // GET FRAME AT frameIndex
                    //========================

                    hr = SplashScreenNETHelper.WICBitmapDecoder.GetFrame(
                             piBitmapDecoder,
                            frameIndex,
                            out piBitmapFrameDecode);
                    if (hr < 0)
                    {
                        throw new Exception("GetFrame failed");
                    }

                    Int32 cbStride = 0;
                    //======================================
                    // CREATE FORMAT CONVERTER FIRST
                    //======================================
                    hr = SplashScreenNETHelper.WICImagingFactory.CreateFormatConverter(
                            piImagingFactory,
                            out piFormatConverter);
                    if (hr < 0)
                    {
                        throw new Exception("CreateFormatConverter failed");
                    }

                    // The target is 32 bits per pixel, which is what the header below declares.
                    // Changing one without the other corrupts the image.
                    pixelFormat = SplashScreenNETHelper.WICPixelFormatGUIDs.WICPixelFormat32bppBGRA;
                    hr = SplashScreenNETHelper.WICFormatConverter.Initialize(
                        piFormatConverter,
                        piBitmapFrameDecode,
                        ref pixelFormat,
                        SplashScreenNETHelper.DitherType.DitherTypeNone,
                        IntPtr.Zero,
                        0.0,
                        SplashScreenNETHelper.WICPaletteType.WICPaletteTypeCustom);
                    if (hr < 0)
                    {
                        throw new Exception("Initialize failed");
                    }

                    //=============================================
                    // THEN CREATE BITMAPFLIPROTATOR
                    //=============================================
                    hr = SplashScreenNETHelper.WICImagingFactory.CreateBitmapFlipRotator(
                         piImagingFactory,
                        out piBitmapFlipRotator);
                    if (hr < 0)
                    {
                        throw new Exception("CreateBitmapFlipRotator failed");
                    }
                    // DO VERTICAL FLIP

                    SplashScreenNETHelper.WICBitmapFlipRotator.Initialize(
                         piBitmapFlipRotator,
                        piFormatConverter,
                        SplashScreenNETHelper.WICBitmapTransformOptions.WICBitmapTransformFlipVertical);

                    uint width;
                    uint height;
                    hr = SplashScreenNETHelper.WICBitmapSource.GetSize(
                        piBitmapFlipRotator,
                        out width,
                        out height);

                    if (hr < 0)
                    {
                        throw new Exception("GetSize failed");
                    }

                    // Each pixel takes 4 bytes. For example, a width of 300 gives a stride of
                    // 1200.
                    cbStride = (Int32)width * 4;
                    Int32 temp = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));
                    // This rounds up to a multiple of sizeof(Int32). At 4 bytes per pixel, the
                    // stride is already aligned, so the value stays the same.
                    cbStride = ((cbStride + (temp - 1)) / temp) * temp;

                    //==========================================
                    // COPY BITS TO HGLOBAL WITH BGR32 PIX FMT
                    //==========================================
                    Int32 infoHeaderSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(BITMAPINFOHEADER));
                    // The block is a packed DIB: the header, followed directly by the pixel rows.
                    // For example, 300x200 gives 40 + 1200 * 200 = 240040 bytes.
                    Int32 imageSize = cbStride * (Int32)height;
                    Int32 memSize = infoHeaderSize + imageSize;

                    // The caller owns this block. The pattern brush in Show reads it as a packed
                    // DIB.
                    hGlobal = GlobalAlloc(GMEM_MOVEABLE, (UInt32)memSize);
                    if (hGlobal == IntPtr.Zero)
                    {
                        throw new Exception("GlobalAlloc failed");
                    }

                    IntPtr pMem = GlobalLock(hGlobal);
                    if (pMem == IntPtr.Zero)
                    {
                        throw new Exception("GlobalLock failed");
                    }

                    // The pbuffer is the array of byte with pixel data
                    IntPtr pbuffer = IntPtr.Add(pMem, System.Runtime.InteropServices.Marshal.SizeOf(typeof(BITMAPINFOHEADER)));

                    // Memory Fill
                    ZeroMemory(pMem, System.Runtime.InteropServices.Marshal.SizeOf(typeof(BITMAPINFOHEADER)));
                    // Fields left unset stay zero, including biClrUsed. For 32-bit BI_RGB, that
                    // means no colour table follows the header.
                    System.Runtime.InteropServices.Marshal.StructureToPtr(
                        new BITMAPINFOHEADER
                        {
                            biSize = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(typeof(BITMAPINFOHEADER)),
                            biPlanes = 1,
                            biBitCount = 32,
                            biCompression = BI_RGB,
                            biWidth = (Int32)width,
                            biHeight = (Int32)height,
                            biSizeImage = (UInt32)cbStride * height
                        },
                        pMem,
                        false);// fDeleteOld

                    SplashScreenNETHelper.Int32Rect rect = new SplashScreenNETHelper.Int32Rect();
                    rect.x = 0;
                    rect.y = 0;
                    UInt32 intWidth = width;
                    // The out sizes are set before CopyPixels. If the copy fails, the caller still
                    // sees them, but together with a zero handle.
                    cx = (int)intWidth;
                    rect.width = (Int32)(intWidth);
                    UInt32 intHeight = height;
                    cy = (int)intHeight;
                    rect.height = (Int32)(intHeight);

                    // The rectangle covers the whole image, and the buffer size passed is exactly
                    // stride times height. A larger rectangle would overrun the block.
                    hr = SplashScreenNETHelper.WICBitmapSource.CopyPixels(
                            piBitmapFlipRotator,
                            ref rect,
                            (UInt32)cbStride,
                            (UInt32)cbStride * height,
                            pbuffer);

                    // The block is unlocked before the result is checked, so the lock is balanced
                    // on both success and failure.
                    GlobalUnlock(hGlobal);

                    // Any result other than S_OK counts as failure here, including success codes
                    // above zero.
                    if (hr != 0)
                    {
                        throw new Exception("CopyPixels failed");
                    }
                }
            }
            catch
            {
                // Failures are swallowed. The caller detects them only by hGlobal being zero.
                if (hGlobal != IntPtr.Zero)
                {
                    GlobalFree(hGlobal);
                    hGlobal = IntPtr.Zero;
                }
            }
            finally
            {
                //============
                // RELEASE ALL
                //============
                SplashScreenNETHelper.Helper.ReleaseInterface(ref piBitmapFlipRotator);
                // Interfaces are released in reverse order of creation. Each release is skipped
                // for pointers never obtained.
                SplashScreenNETHelper.Helper.ReleaseInterface(ref piFormatConverter);
                SplashScreenNETHelper.Helper.ReleaseInterface(ref piBitmapFrameDecode);
                SplashScreenNETHelper.Helper.ReleaseInterface(ref piBitmapDecoder);
                SplashScreenNETHelper.Helper.ReleaseInterface(ref piImagingFactory);
            }
        }

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        static extern IntPtr FindResource(IntPtr hModule, Int32 lpName, Int32 lpType);
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        static extern IntPtr FindResource(IntPtr hModule, Int32 lpName, String lpType);

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        static extern IntPtr GlobalAlloc(UInt32 uFlags, UInt32 dwBytes);

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        static extern IntPtr GlobalFree(IntPtr hMem);

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        static extern IntPtr GlobalLock(IntPtr hMem);

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        static extern IntPtr GlobalUnlock(IntPtr hMem);

        [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "RtlZeroMemory")]
        public static extern void ZeroMemory(IntPtr pointer, Int32 size);

        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
        static extern IntPtr LoadResource(IntPtr hModule, IntPtr hResInfo);

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        static extern IntPtr LockResource(IntPtr hResData);

        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
        static extern UInt32 SizeofResource(IntPtr hModule, IntPtr hResInfo);

        /// <summary>
        /// Get a stream interface (System.Runtime.InteropSecices.ComTypes.IStream) from an unmanaged image resource
        /// </summary>
        /// <param name="hInstance">handle to the (unmanaged) module files</param>
        /// <param name="resourceType">the type of the resource</param>
        /// <param name="resourceId">a number in bitmap resource file (myFile.bmp) -> (My File, 1033, BITMAP)</param>
        System.Runtime.InteropServices.ComTypes.IStream GetHBitmapFromResource(IntPtr hInstance, String resourceType, Int32 resourceId)
        {
            System.Runtime.InteropServices.ComTypes.IStream stream = null;

            // The lookup is by integer id, so the resource must have been compiled with a numeric
            // name.
            IntPtr hRes = FindResource(hInstance, resourceId, resourceType);
            UInt32 imageSize = SizeofResource(hInstance, hRes);
            IntPtr pResourceData = LoadResource(hInstance, hRes);
            pResourceData = LockResource(pResourceData);

            //==========================================================================
            // Theoretically we can simply create the stream on the resource memory.
            // However, the underlying bitmap may be held by the bitmap factory because
            // we rely on the facility to release memory, we need a separate memory   
            //==========================================================================

            // create a separate global memory, which we will handover responsility 
            // to be responsible for releasing the memory, don't use ppbuffer after that.
            IntPtr hGlobal = GlobalAlloc(GMEM_MOVEABLE, imageSize);
            if (hGlobal != IntPtr.Zero)
            {
                IntPtr ppBuffer = GlobalLock(hGlobal);
                // copy the unmanaged memory to our new buffer
                CopyMemory(ppBuffer, pResourceData, imageSize);

                // With fDeleteOnRelease set to false, releasing the stream does not free this
                // block.
                CreateStreamOnHGlobal(hGlobal, false, out stream);
            }
            return stream;
        }

        /// <summary>
        /// Get a stream interface (System.Runtime.InteropSecices.ComTypes.IStream) from a WPF Resource
        /// <para>see http://code.logos.com/blog/2009/06/wicbitmapsource_copypixels_parameters.html </para>
        /// </summary>
        /// <param name="hInstance">handle to the WPF application</param>
        /// <returns>A stream interface holding the image data</returns>
        System.Runtime.InteropServices.ComTypes.IStream GetHBitmapFromResource(IntPtr hInstance)
        {
            System.Runtime.InteropServices.ComTypes.IStream stream = null;

            // The managed resource stream is disposed when this block ends. The bytes are
            // therefore copied into a COM stream that outlives it.
            using (System.IO.UnmanagedMemoryStream pManifestResourceStream = this.GetResourceStream())
            {
                if (pManifestResourceStream != null)
                {
                    //==============================================================
                    // Is this a necessary extra step -- without our own global memory,
                    // we found side effects -- the image sometimes disappear, and
                    // the splash sceen becomes an opaque rectangle
                    //==============================================================
                    pManifestResourceStream.Seek(0, SeekOrigin.Begin);
                    // A zero handle lets COM allocate its own growable memory for the stream.
                    CreateStreamOnHGlobal(IntPtr.Zero, false, out stream);
                    // The length is narrowed to Int32, which limits the image to under 2 GB.
                    Int32 bytes = (Int32)(pManifestResourceStream.Length);

                    Byte[] bytesArray = new Byte[bytes];
                    pManifestResourceStream.Read(bytesArray, 0, bytes);
                    stream.Write(bytesArray, bytes, IntPtr.Zero);
                    stream.Seek(0, 0, IntPtr.Zero); // STREAM_SEEK_SET
                }
            }

            return stream;
        }

        /// <summary>
        /// resource manager for an application
        /// </summary>
        System.Resources.ResourceManager _resourceManager;

        /// <summary>
        /// try to get the resource image
        /// </summary>
        System.IO.UnmanagedMemoryStream GetResourceStream()
        {
            // The first lookup uses the name as given, lower-cased, in the current UI culture.
            System.IO.UnmanagedMemoryStream st = this._resourceManager.GetStream(this._resourceName, System.Globalization.CultureInfo.CurrentUICulture);
            if (st != null)
            {
                return st;
            }
            // not found by name, we try the resource Id
            String resourceId = SplashScreenNETHelper.ResourceIDHelper.GetResourceIDFromRelativePath(this._resourceName);
            st = this._resourceManager.GetStream(resourceId, System.Globalization.CultureInfo.CurrentUICulture);
            return st;
        }
        #endregion

        public void Show()
        {
            IntPtr bmpData;
            int width, height;
            System.Runtime.InteropServices.ComTypes.IStream stream = GetHBitmapFromResource(this.hInstance);
            this.CreateBitmapBits(stream, out bmpData, out width, out height);
            // The brush reads the packed DIB built by CreateBitmapBits: a header followed by
            // pixels. As the class background, it lets DefWindowProc paint the image when erasing.
            IntPtr hbrBackground = CreateDIBPatternBrush(bmpData, 1);
            // Registration fails, returning atom 0, if a class with this name already exists for
            // this module. No window is created then.
            Int16 atom = RegisterClassEx(new WNDCLASSEX
            {
                style = CS_HREDRAW | CS_VREDRAW,
                lpfnWndProc = SplashScreenNET._splashWndProc,
                cbClsExtra = 0,
                cbWndExtra = 0,
                hInstance = this.hInstance,
                hCursor = LoadCursor(IntPtr.Zero, SplashScreenNET.IDC_ARROW),
                hbrBackground = hbrBackground,
                lpszClassName = SplashScreenClassName,
                lpszMenuName = string.Empty
            });

            if (atom != 0)
            {
                BrineLia.RECT primaryWorkingArea = PrimaryWorkingArea();
                // This centres the image on the work area. For example, Left 0, Width 1920 and an
                // image width of 600 give 0 + 960 - 300 = 660.
                int left = (int)Math.Round(primaryWorkingArea.Left + 0.5 * primaryWorkingArea.Width - 0.5 * width, 0);
                int top = (int)Math.Round(primaryWorkingArea.Top + 0.5 * primaryWorkingArea.Height - 0.5 * height, 0);

                // Width and height are the decoded image size, so the window exactly fits the
                // brush pattern.
                this._splashScreenHwnd = CreateWindowEx(
                    SplashScreenNET.WS_EX_PALETTEWINDOW,
                    SplashScreenClassName,
                    string.Empty,
                    WS_POPUP | WS_VISIBLE, // 2415919104
                    left,
                    top,
                    width,
                    height,
                    IntPtr.Zero,
                    IntPtr.Zero,
                    this.hInstance,
                    IntPtr.Zero);
            }
        }

        public void Close()
        {
            // The window must be destroyed before the class is unregistered, because a class with
            // live windows cannot be unregistered.
            DestroyWindow(this._splashScreenHwnd);
            this._splashScreenHwnd = IntPtr.Zero;
            UnregisterClass(SplashScreenClassName, this.hInstance);
        }

        public void SetActive()
        {
            // A zero insert-after handle means HWND_TOP. Position and size are ignored, and since
            // DoNotActivate is absent, the window is also activated.
            SetWindowPos(
                this._splashScreenHwnd,
                IntPtr.Zero,
                0,
                0,
                0,
                0,
                SetWindowPosFlags.IgnoreMove | SetWindowPosFlags.IgnoreResize);
        }

        private const string SplashScreenClassName = "WpfSplashScreen";
        /// <summary>
        /// A static delegate is never collected by the garbage collector while the native side
        /// still holds its function pointer.
        /// </summary>
        private static readonly WindowProc _splashWndProc = new WindowProc(DefWindowProc);
        #region internal state
        IntPtr _hInstance = IntPtr.Zero;
        IntPtr _splashScreenHwnd = IntPtr.Zero;
        IntPtr hInstance = IntPtr.Zero;
        #endregion

        #region internal methods

        /// <summary>
        /// get the rectangle for the primary window 
        /// </summary>
        public static BrineLia.RECT PrimaryWorkingArea()
        {
            MONITORINFOEX mi = new MONITORINFOEX();
            // Size must be set before the call, or GetMonitorInfo rejects the structure.
            mi.Size = System.Runtime.InteropServices.Marshal.SizeOf(mi);
            // With no window and MONITOR_DEFAULTTOPRIMARY, the primary monitor is returned.
            IntPtr hwndMonitorFrom = MonitorFromWindow(IntPtr.Zero, MONITOR_DEFAULTTOPRIMARY);

            if (GetMonitorInfo(hwndMonitorFrom, ref mi))
            {
                // The work area excludes the taskbar, so centring uses the space actually visible
                // to the user.
                RECT rect = new RECT(mi.WorkArea.Left, mi.WorkArea.Top, mi.WorkArea.Width, mi.WorkArea.Height);
                return rect;
            }
            // Indexes 0 and 1 are SM_CXSCREEN and SM_CYSCREEN. The fallback is the full primary
            // screen at the origin.
            var defaultWidth = GetSystemMetrics(0);
            var defaultHeight = GetSystemMetrics(1);
            return new RECT(0, 0, defaultWidth, defaultHeight);
        }

        #endregion
    }

}
