/*
 * Declares the Windows shell32 ShellExecute function for managed callers through P/Invoke; the
 * class holds no state and adds no wrapping logic.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ResourcesManaged.Properties;
using BrineLia;
using System.Windows;
using System.Windows.Controls;

namespace ResourcesManaged.Helper
{
    /// <summary>
    /// The winapi utils.
    /// </summary>
    public static class WinApiUtils
    {
        /// <summary>
        /// Returns the raw handle value unchecked, so the caller interprets it.
        /// </summary>
        [DllImport("shell32.dll")]
        public static extern IntPtr ShellExecute(
            IntPtr hwnd,
            string lpOperation,
            string lpFile,
            string lpParameters,
            string lpDirectory,
            int nShowCmd);
    }

}
