/*
 * Declares shell32's ShellExecute through P/Invoke for managed callers, returning the raw IntPtr
 * result unchanged.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace BeldeRia.Helper
{
    public static class WinApiUtils
    {
        [DllImport("shell32.dll", EntryPoint = "ShellExecute")]
        public static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);
    }
}
