using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace HistoryBrowserProxy.ViewElements
{
    public partial class LogsLoadControl : UserControl
    {
        /// <summary>
        /// Load progress panel; its cancel action and progress mode come from the dependency
        /// properties below.
        /// </summary>
        public LogsLoadControl()
        {
            InitializeComponent();
        }

        #region CancelCommand

        /// <summary>
        /// CancelCommand dependency property
        /// </summary>
        public static readonly DependencyProperty CancelCommandProperty =
            DependencyProperty.Register("CancelCommand", typeof(System.Windows.Input.ICommand), typeof(LogsLoadControl));

        /// <summary>
        /// Gets or sets the CancelCommand property.  This dependency property 
        /// indicates кнопка нажатая для остановки загрузки.
        /// </summary>
        public System.Windows.Input.ICommand CancelCommand
        {
            // No default is registered, so this is null until a command is bound.
            get { return (System.Windows.Input.ICommand)GetValue(CancelCommandProperty); }
            set { SetValue(CancelCommandProperty, value); }
        }

        #endregion

        #region CancelCommandParameter

        /// <summary>
        /// CancelCommandParameter dependency property
        /// </summary>
        public static readonly DependencyProperty CancelCommandParameterProperty =
            DependencyProperty.Register("CancelCommandParameter", typeof(object), typeof(LogsLoadControl), new UIPropertyMetadata(null));

        /// <summary>
        /// Gets or sets the CancelCommandParameter property.  This dependency property 
        /// indicates параметр нажатия отмена.
        /// </summary>
        public object CancelCommandParameter
        {
            // Defaults to null and is handed to CancelCommand when cancelling.
            get { return GetValue(CancelCommandParameterProperty); }
            set { SetValue(CancelCommandParameterProperty, value); }
        }

        #endregion

        #region IsIndeterminate

        /// <summary>
        /// IsIndeterminate dependency property
        /// </summary>
        public static readonly DependencyProperty IsIndeterminateProperty =
            DependencyProperty.Register("IsIndeterminate", typeof(bool), typeof(LogsLoadControl), new UIPropertyMetadata(false));

        /// <summary>
        /// Gets or sets the IsIndeterminate property.  This dependency property 
        /// indicates неопределенное состояние.
        /// </summary>
        public bool IsIndeterminate
        {
            // Defaults to false, so progress is shown as determinate unless set.
            get { return (bool)GetValue(IsIndeterminateProperty); }
            set { SetValue(IsIndeterminateProperty, value); }
        }

        #endregion
    }
}
