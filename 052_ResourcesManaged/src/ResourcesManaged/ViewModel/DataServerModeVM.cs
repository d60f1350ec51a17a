/*
 * Holds the bindable on/off flags for a database run-mode settings view, plus a command that
 * toggles the flag for saving minute bars. Each property setter stores the value and raises a
 * change notification. The command switches that flag off directly but asks for Yes/No
 * confirmation before switching it on.
 */
using BrineLia;

using System;

using System.Linq.Expressions;

using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

using Microsoft.Win32;
using System.Windows.Forms;

using System.Windows.Resources;

namespace ResourcesManaged.ViewModel
{
    /// <summary>
    /// Управление режимом запуска базы данных
    /// </summary>
    public class DataServerModeVM:BaseViewModel
    {
        public DataServerModeVM()
            :base() 
        {
          
        }

        #region Поля 
        private bool _isOnline = false;
        public bool IsOnline
        {
            get { return _isOnline; }
            // The notification fires on every assignment, even when the value is unchanged.
            set { _isOnline = value; OnPropertyChanged(() => IsOnline); }
        }

        private bool _isDemand = false;
        public bool IsDemand
        {
            get { return _isDemand; }
            set { _isDemand = value; OnPropertyChanged(() => IsDemand); }
        }

        private bool _isSave_RT_Minutes = false;
        public bool IsSave_RT_Minutes
        {
            get { return _isSave_RT_Minutes; }
            set { _isSave_RT_Minutes = value; OnPropertyChanged(() => IsSave_RT_Minutes); }
        }

        private bool _isShowDlg = false;
        public bool IsShowDlg
        {
            get { return _isShowDlg; }
            set { _isShowDlg = value; OnPropertyChanged(() => IsShowDlg); }
        }

        private bool _isHideSettingsShowDlg = false;
        public bool IsHideSettingsShowDlg
        {
            get { return _isHideSettingsShowDlg; }
            set { _isHideSettingsShowDlg = value; OnPropertyChanged(() => IsHideSettingsShowDlg); }
        }
        #endregion
        #region Команды

        public ICommand CheckSaveRTMinutesCommand
        {
            get
            {
                // A new command object is built on each read of this property, and the command
                // parameter is passed through as the UI element for the toggle.
                return new BaseCommand(
                    (uiEl) => CheckSaveRTMinuteBar(uiEl)
                    );
            }
        }
        #endregion
        #region Методы

        public override void Dispose()
        {
        }

        /// <summary>
        /// Toggles IsSave_RT_Minutes: turning it off needs no confirmation, while turning it on
        /// happens only if the user answers Yes.
        /// </summary>
        private void CheckSaveRTMinuteBar(object uiEl)
        {
            bool isSave_RT_Minutes = true;
            // Re-raises the notification without changing the value, so bindings re-read the
            // stored flag before any dialog appears.
            OnPropertyChanged(() => IsSave_RT_Minutes);

            if (!IsSave_RT_Minutes)
            {
                IntPtr intPtr = IntPtr.Zero;
                // The window handle found for the element is passed below as the owner of the
                // message box.
                UIHelper.GetHwndFromUI(uiEl as UIElement, out intPtr);

                var res = WPFControls.CustomMessageBox.Show(ResourcesManaged.Properties.DataServerResource.SaveRTMinuteBar_Question,
                                ProductPathInfo.ProductPathInfo.ProductName,
                                WPFControls.CustomMessageBoxButtons.YesNo,
                                WPFControls.CustomMessageBoxImage.Warning, 
                                WPFControls.CustomMessageBoxResult.Yes, 
                                intPtr.ToInt64());

                // Any answer other than Yes leaves the flag off.
                if (res != WPFControls.CustomMessageBoxResult.Yes)
                {
                    isSave_RT_Minutes = false;
                }
            }
            if (isSave_RT_Minutes)
            {
                // For example, a false flag with a Yes answer becomes true, and a true flag skips
                // the dialog and becomes false.
                IsSave_RT_Minutes = !IsSave_RT_Minutes;
            }
        }
    #endregion
}
}
