/*
 * A WPF user control that exposes dependency properties a host can bind to. They cover a list of
 * recent log entries, two boolean flags, a temp folder path, and commands for opening a file, a
 * folder, a recent entry and the temp folder. Three of the commands have a matching parameter
 * property. Nothing in this class reads these values; it only registers them with the dependency
 * property system, where bindings set and observe them. The constructor loads the control's
 * markup.
 */
namespace HistoryBrowserProxy.ViewElements
{
    using System.Collections.Generic;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for RecentLogsControl.xaml
    /// </summary>
    public partial class RecentLogsControl : UserControl
    {
        /// <summary>
        /// Bindings and styles write to ItemsSourceProperty directly and bypass these accessors, so
        /// logic added to the getter or setter would not run for bound values.
        /// </summary>
        public IEnumerable<string> ItemsSource
        {
            get { return (IEnumerable<string>)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }
        /// <summary>
        /// The default is null, so the getter returns null until something is assigned, and
        /// consumers must handle that.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(
                "ItemsSource",
                typeof(IEnumerable<string>),
                typeof(RecentLogsControl),
                new UIPropertyMetadata(null));

        /// <summary>
        /// The getter's unboxing cast is valid because the registration below supplies a boolean
        /// default.
        /// </summary>
        public bool IsAutoLoadCurrentProduct
        {
            get { return (bool)GetValue(IsAutoLoadCurrentProductProperty); }
            set { SetValue(IsAutoLoadCurrentProductProperty, value); }
        }
        /// <summary>
        /// The default is false, so auto-loading stays off unless the host turns it on.
        /// </summary>
        public static readonly DependencyProperty IsAutoLoadCurrentProductProperty =
            DependencyProperty.Register(
                "IsAutoLoadCurrentProduct",
                typeof(bool),
                typeof(RecentLogsControl),
                new UIPropertyMetadata(false));

        /// <summary>
        /// Like the other flag, this goes through GetValue and SetValue, so it can be bound
        /// two-way.
        /// </summary>
        public bool IsLoadAutoChanges
        {
            get { return (bool)GetValue(IsLoadAutoChangesProperty); }
            set { SetValue(IsLoadAutoChangesProperty, value); }
        }
        /// <summary>
        /// The default is false.
        /// </summary>
        public static readonly DependencyProperty IsLoadAutoChangesProperty =
            DependencyProperty.Register(
                "IsLoadAutoChanges",
                typeof(bool),
                typeof(RecentLogsControl),
                new UIPropertyMetadata(false));

        /// <summary>
        /// This property has no metadata at registration, so it is null until a command is bound.
        /// </summary>
        public ICommand OpenFileCommand
        {
            get { return (ICommand)GetValue(OpenFileCommandProperty); }
            set { SetValue(OpenFileCommandProperty, value); }
        }
        /// <summary>
        /// Registered without metadata, unlike the parameter properties, so the default value comes
        /// from the type's own default, which is null.
        /// </summary>
        public static readonly DependencyProperty OpenFileCommandProperty =
            DependencyProperty.Register(
                "OpenFileCommand",
                typeof(ICommand),
                typeof(RecentLogsControl));

        /// <summary>
        /// Typed as object so the host can pass any value along with OpenFileCommand.
        /// </summary>
        public object OpenFileCommandParameter
        {
            get { return GetValue(OpenFileCommandParameterProperty); }
            set { SetValue(OpenFileCommandParameterProperty, value); }
        }
        /// <summary>
        /// The default is null, so the command receives a null parameter unless one is bound.
        /// </summary>
        public static readonly DependencyProperty OpenFileCommandParameterProperty =
            DependencyProperty.Register(
                "OpenFileCommandParameter",
                typeof(object),
                typeof(RecentLogsControl),
                new UIPropertyMetadata(null));

        public ICommand OpenFolderCommand
        {
            get { return (ICommand)GetValue(OpenFolderCommandProperty); }
            set { SetValue(OpenFolderCommandProperty, value); }
        }
        public static readonly DependencyProperty OpenFolderCommandProperty =
            DependencyProperty.Register(
                "OpenFolderCommand",
                typeof(ICommand),
                typeof(RecentLogsControl));

        /// <summary>
        /// The folder command's parameter is kept separately from the file command's, so each
        /// command can receive a different value.
        /// </summary>
        public object OpenFolderCommandParameter
        {
            get { return GetValue(OpenFolderCommandParameterProperty); }
            set { SetValue(OpenFolderCommandParameterProperty, value); }
        }
        public static readonly DependencyProperty OpenFolderCommandParameterProperty =
            DependencyProperty.Register(
                "OpenFolderCommandParameter",
                typeof(object),
                typeof(RecentLogsControl),
                new UIPropertyMetadata(null));


        /// <summary>
        /// Unlike the other three commands, this one has no companion parameter property.
        /// </summary>
        public ICommand OpenRecentCommand
        {
            get { return (ICommand)GetValue(OpenRecentCommandProperty); }
            set { SetValue(OpenRecentCommandProperty, value); }
        }
        public static readonly DependencyProperty OpenRecentCommandProperty =
            DependencyProperty.Register(
                "OpenRecentCommand",
                typeof(ICommand),
                typeof(RecentLogsControl));

        public string TempPath
        {
            get { return (string)GetValue(TempPathProperty); }
            set { SetValue(TempPathProperty, value); }
        }
        /// <summary>
        /// Path.GetTempPath() is evaluated once, when the static field is initialized. Every
        /// instance shares that value as its default, and later changes to the temp environment
        /// settings are not picked up.
        /// </summary>
        public static readonly DependencyProperty TempPathProperty =
            DependencyProperty.Register(
                "TempPath",
                typeof(string),
                typeof(RecentLogsControl),
                new UIPropertyMetadata(Path.GetTempPath()));


        public ICommand OpenTempPathCommand
        {
            get { return (ICommand)GetValue(OpenTempPathCommandProperty); }
            set { SetValue(OpenTempPathCommandProperty, value); }
        }
        public static readonly DependencyProperty OpenTempPathCommandProperty =
            DependencyProperty.Register(
                "OpenTempPathCommand",
                typeof(ICommand),
                typeof(RecentLogsControl));

        /// <summary>
        /// The temp path is not passed automatically; a host that wants it sent to the command must
        /// bind this parameter, for example to TempPath.
        /// </summary>
        public object OpenTempPathCommandParameter
        {
            get { return GetValue(OpenTempPathCommandParameterProperty); }
            set { SetValue(OpenTempPathCommandParameterProperty, value); }
        }
        public static readonly DependencyProperty OpenTempPathCommandParameterProperty =
            DependencyProperty.Register(
                "OpenTempPathCommandParameter",
                typeof(object),
                typeof(RecentLogsControl),
                new UIPropertyMetadata(null));

        public RecentLogsControl()
        {
            // InitializeComponent loads the markup and creates the named elements, so it must run
            // before any of them are used.
            this.InitializeComponent();
        }
    }
}
