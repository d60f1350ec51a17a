/*
 * Restores a window's saved bounds and state from the registry when its handle is created, before
 * it is shown, and writes them back when it closes. AppendState hooks Restore to SourceInitialized
 * and OnClosing to Closing. The flags given then decide which values are read and which are
 * written. Position, size and state are each read on their own, so a missing pair leaves only that
 * part unchanged.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;

namespace BrineLia.SimplesWPF
{
    /// <summary>
    /// Keeps a window's position, size and state in the registry: restored when the window gets its handle,
    /// saved when it closes. The values are named prefix + "_Left", "_Top", "_Width", "_Height", "_State".
    /// </summary>
    public class WPFWindowState
    {
        private readonly Window _window;
        private readonly string _regPath;
        private readonly string _prefix;
        private readonly bool _resizable;
        private readonly bool _restoreSize;
        private readonly bool _restorePosition;
        private readonly bool _holdSize;
        private readonly bool _holdPosition;

        /// <summary>When true, a window saved maximized comes back in the normal state.</summary>
        public bool IsSetPosMaximizeToNormal { get; set; } = true;

        private WPFWindowState(Window window, string regPath, string prefix, bool resizable, bool restoreSize,
            bool restorePosition, bool holdSize, bool holdPosition)
        {
            _window = window;
            _regPath = regPath;
            _prefix = prefix;
            _resizable = resizable;
            _restoreSize = restoreSize;
            _restorePosition = restorePosition;
            _holdSize = holdSize;
            _holdPosition = holdPosition;
            window.SourceInitialized += (s, e) => Restore();
            window.Closing += OnClosing;
        }

        /// <summary>
        /// Attaches the state keeping to the window. resizable: the size is kept at all; restoreSize /
        /// restorePosition: what is read back; holdSize / holdPosition: what the window keeps as its own
        /// (neither read nor saved).
        /// </summary>
        public static WPFWindowState AppendState(Window window, string regPath, string prefix, bool resizable = true,
            bool restoreSize = true, bool restorePosition = true, bool holdSize = false, bool holdPosition = false)
        {
            return new WPFWindowState(window, regPath, prefix, resizable, restoreSize, restorePosition, holdSize, holdPosition);
        }

        private string Name(string value) => _prefix + "_" + value;

        private void Restore()
        {
            // The window's own values seed the ref arguments; a pair is applied only when both of
            // its reads return true.
            double left = _window.Left, top = _window.Top, width = _window.Width, height = _window.Height;
            if (_restorePosition && !_holdPosition
                && RegHelpers.ReadRegistryDouble(_regPath, Name("Left"), ref left)
                && RegHelpers.ReadRegistryDouble(_regPath, Name("Top"), ref top))
            {
                // The check uses the bounding rectangle of all monitors: a point 10 units inside
                // the saved corner must lie in it, so a window saved at (-5000, 0) on a monitor
                // that is no longer there keeps its startup position. With no virtual screen size,
                // the check is skipped.
                var screen = SystemParameters.VirtualScreenWidth > 0
                    ? new Rect(SystemParameters.VirtualScreenLeft, SystemParameters.VirtualScreenTop,
                        SystemParameters.VirtualScreenWidth, SystemParameters.VirtualScreenHeight)
                    : Rect.Empty;
                // A position off every screen is not restored.
                if (screen.IsEmpty || screen.Contains(new Point(left + 10, top + 10)))
                {
                    // Manual, so the startup location does not override the restored Left and Top.
                    _window.WindowStartupLocation = WindowStartupLocation.Manual;
                    _window.Left = left;
                    _window.Top = top;
                }
            }
            // Size needs resizable and restoreSize without holdSize, and both values must be
            // positive; a saved width of 0 leaves the size unchanged.
            if (_resizable && _restoreSize && !_holdSize
                && RegHelpers.ReadRegistryDouble(_regPath, Name("Width"), ref width)
                && RegHelpers.ReadRegistryDouble(_regPath, Name("Height"), ref height)
                && width > 0 && height > 0)
            {
                _window.Width = width;
                _window.Height = height;
            }
            var state = string.Empty;
            // The state is parsed by name; an unknown name or Minimized is ignored, and Maximized
            // becomes Normal while IsSetPosMaximizeToNormal is true.
            if (RegHelpers.ReadRegistryString(_regPath, Name("State"), ref state)
                && Enum.TryParse(state, out WindowState saved) && saved != WindowState.Minimized)
            {
                _window.WindowState = saved == WindowState.Maximized && IsSetPosMaximizeToNormal ? WindowState.Normal : saved;
            }
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            // A close already cancelled by an earlier handler saves nothing.
            if (e.Cancel) return;
            // In the normal state the live bounds are saved; when maximized or minimized,
            // RestoreBounds gives the normal-state bounds, so the maximized size is never stored.
            var bounds = _window.WindowState == WindowState.Normal
                ? new Rect(_window.Left, _window.Top, _window.ActualWidth, _window.ActualHeight)
                : _window.RestoreBounds;
            // Saving ignores restorePosition and restoreSize; only the hold flags and resizable
            // stop a write.
            if (!_holdPosition)
            {
                RegHelpers.SaveRegistryDouble(_regPath, Name("Left"), bounds.Left);
                RegHelpers.SaveRegistryDouble(_regPath, Name("Top"), bounds.Top);
            }
            if (_resizable && !_holdSize)
            {
                RegHelpers.SaveRegistryDouble(_regPath, Name("Width"), bounds.Width);
                RegHelpers.SaveRegistryDouble(_regPath, Name("Height"), bounds.Height);
            }
            // Minimized is stored as Normal, so the window does not reopen minimized.
            RegHelpers.SaveRegistryString(_regPath, Name("State"),
                (_window.WindowState == WindowState.Minimized ? WindowState.Normal : _window.WindowState).ToString());
        }
    }
}
