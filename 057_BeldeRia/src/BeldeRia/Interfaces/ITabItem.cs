/*
 * Contract for a settings tab: disposable, with a title, an error flag and a save taking a window
 * handle.
 */
using System;

namespace BeldeRia.Interfaces
{
    public interface ITabItem : IDisposable
    {
        bool HazErrors { get; }
        string Title { get; }

        void SaveSettings(IntPtr hwnd);
    }
}
