/*
 * A user control for choosing directories held as string properties on the DirectoriesVM in its
 * DataContext. The select command takes a property name, reads that property by reflection, and
 * shows a folder picker owned by the host window handle. It writes the chosen folder back only
 * when the user confirms. IsValidate mirrors whether the dbPath field has validation errors.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BrineLia;
using BeldeRia.Directories.ViewModel;

public static class RuntimeDirChecker
{
    public static void DoCheck()
    { 
    }
}

namespace BeldeRia.Directories.ViewElements
{
    /// <summary>
    /// Логика взаимодействия для DirectoriesCtrl.xaml
    /// </summary>
    public partial class DirectoriesCtrl : UserControl
    {
        /// <summary>
        /// Owner handle for both folder dialogs. It stays IntPtr.Zero when the parameterless
        /// constructor is used.
        /// </summary>
        IntPtr m_hostWnd;
        public static readonly DependencyProperty IsValidateProperty = DependencyProperty.Register("IsValidate", typeof(bool), typeof(DirectoriesCtrl), new UIPropertyMetadata(true));

        public DirectoriesCtrl(IntPtr _parent)
            : this()
        {
            m_hostWnd = _parent;
        }

        public DirectoriesCtrl()
        {
            InitializeComponent();

            // Fires when a validation error is added to or removed from dbPath. Recomputing from
            // HasError keeps IsValidate true exactly when no error remains.
            Validation.AddErrorHandler(dbPath, (object gH, ValidationErrorEventArgs gT) =>
                {
                    IsValidate = !Validation.GetHasError(dbPath);
                });
        }

        public bool IsValidate
        {
            get { return (bool)GetValue(IsValidateProperty); }
            set { SetValue(IsValidateProperty, value); }
        }

        public ICommand SelectDirectoryPathCommand
        {
            get
            {
                // A new command is built on every get. Its parameter must be the name of a public
                // string property on DirectoriesVM.
                return new BaseCommand((propName) =>
                {
                    var prop = typeof(DirectoriesVM).GetProperty((string)propName);
                    DirectoriesVM cont = (DirectoriesVM)DataContext;
                    string val = (string)prop.GetValue(cont, null);

                    bool isOk = false;
                    // Uses the common file dialog as a folder picker where the platform supports
                    // it, otherwise the WinForms FolderBrowserDialog.
                    if (Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialog.IsPlatformSupported)
                    {
                        var fldPath = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog
                        {
                            IsFolderPicker = true,
                        };
                        // A blank current value leaves the dialog at its own starting folder.
                        if (!String.IsNullOrWhiteSpace(val))
                        {
                            fldPath.InitialDirectory = val;
                            fldPath.DefaultDirectory = val;
                        }
                        if (fldPath.ShowDialog(m_hostWnd) == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
                        {
                            val = fldPath.FileName;
                            isOk = true;
                        }
                        else
                        {
                            // val is cleared on cancel, but isOk stays false, so the property
                            // keeps its old value.
                            val = String.Empty;
                        }
                    }
                    else
                    { 
                        var openFileDialog = new System.Windows.Forms.FolderBrowserDialog();
                        openFileDialog.SelectedPath = val;

                        // The WinForms dialog needs an IWin32Window owner, so the handle is
                        // wrapped through NativeWindow.FromHandle.
                        if (openFileDialog.ShowDialog(System.Windows.Forms.NativeWindow.FromHandle(m_hostWnd)) == System.Windows.Forms.DialogResult.OK)
                        {
                            val = openFileDialog.SelectedPath;
                            isOk = true;
                        }
                        else
                        {
                            val = String.Empty;
                        }
                    }
                    if (isOk)
                    {
                        prop.SetValue(cont, val, null);
                    }
                });
            }
        }

        public ICommand ResetDefaultCommand
        {
            get
            {
                // The command parameter is ignored; the reset is delegated to the view model as a
                // whole.
                return new BaseCommand((propName) =>
                    {
                        DirectoriesVM cont = (DirectoriesVM)DataContext;
                        cont.ResetDefault();
                    });
            }
        }
    }
}
