/*
 * Opens the preferences window as a modal dialog and reports itself enabled regardless of mode.
 * Enabled and UpdateState both return true, and m_Enabled_Always is set in the constructor.
 */
using System.Windows.Interop;
using DormeMex.windows;
using System.Windows;

namespace DormeMex.commands
{
    /// <summary>
    /// Показ окна формы настроек
    /// </summary>
    internal sealed class ViewPreferencesCommand : UIBaseCommand
    {
        #region Constructors (Public)

        public ViewPreferencesCommand(UICommandContext _context)
            : base(UICommandID.Preferences, _context)
        {
            m_Enabled_Always = true; // Всегда включен
            m_enabled = true;
        }
        #endregion //Constructors

        #region Methods (Public)
        public override bool Enabled
        {
            get
            {
                return true; 
            }
        }

        public override bool UpdateState()
        {
            return true; 
        }

        public override void Do()
        {
           PreferencesWnd pw = new PreferencesWnd();
            // The WPF dialog is owned by, and centered on, the main window handle only when at
            // least one WinForms form is open; otherwise it opens at its default position.
            if (System.Windows.Forms.Application.OpenForms.Count > 0)
            { 
                 var winHelper = new WindowInteropHelper(pw);
                 winHelper.Owner = m_environment.MainHwnd;// Hanle приложения
                 pw.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            pw.ShowDialog();
        }
        #endregion //Methods
    }
}
