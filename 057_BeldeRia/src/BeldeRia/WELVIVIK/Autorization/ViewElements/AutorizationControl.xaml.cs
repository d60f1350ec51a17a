using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using BeldeRia.WELVIVIK.Autorization.ViewModel;

namespace BeldeRia.WELVIVIK.Autorization.ViewElements
{
    /// <summary>
    /// The sign-in form over <see cref="AutorizationVM"/>, which the sign-in window and the start
    /// window show.
    /// </summary>
    public partial class AutorizationControl : UserControl
    {
        public AutorizationControl()
        {
            InitializeComponent();
            DataContextChanged += AutorizationControl_DataContextChanged;
        }

        public AutorizationVM VMContext
        {
            get { return DataContext as AutorizationVM; }
        }

        private void AutorizationControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var oldVM = e.OldValue as AutorizationVM;
            if (oldVM != null)
                oldVM.PropertyChanged -= VMContext_PropertyChanged;
            var newVM = e.NewValue as AutorizationVM;
            if (newVM != null)
                newVM.PropertyChanged += VMContext_PropertyChanged;
            ShowPasswords();
        }

        /// <summary>
        /// A PasswordBox's password can't be bound: the boxes write the view model's passwords and
        /// show them again when the view model changes them (loaded, cleared, a new account's, cut
        /// to the allowed symbols). The model may change them on a worker thread.
        /// </summary>
        private void VMContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Password" || e.PropertyName == "ProxyPassword")
                Dispatcher.BeginInvoke(new Action(ShowPasswords));
        }

        private void ShowPasswords()
        {
            var vm = VMContext;
            if (vm == null) return;
            if (pwdPassword.Password != vm.Password)
                pwdPassword.Password = vm.Password;
            if (pwdProxyPassword.Password != vm.ProxyPassword)
                pwdProxyPassword.Password = vm.ProxyPassword;
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var vm = VMContext;
            if (vm == null) return;
            if (sender == pwdPassword && vm.Password != pwdPassword.Password)
                vm.Password = pwdPassword.Password;
            else if (sender == pwdProxyPassword && vm.ProxyPassword != pwdProxyPassword.Password)
                vm.ProxyPassword = pwdProxyPassword.Password;
        }
    }
}
