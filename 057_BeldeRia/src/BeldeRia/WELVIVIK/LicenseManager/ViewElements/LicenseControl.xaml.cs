/*
 * Opens a license-info popup after the pointer rests on the control or on the popup's border, and
 * closes it once the pointer has left both. Each mouse handler records which element the pointer
 * is over and then waits out a tooltip delay on a background task. It then uses the captured
 * synchronization context to check the state again on the UI thread. A static event shared by all
 * instances closes any other instance's open popup before a new one opens.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using BrineLia;

namespace BeldeRia.WELVIVIK.LicenseManager.ViewElements
{
  public partial class LicenseControl
  {
    private SynchronizationContext _syncContext { get; set; }
    private bool _isLicenseItemEnter = false;
    private bool _isLicensePopupEnter = false;

    /// <summary>
    /// Static, so each instance with an open popup subscribes to it, and raising it closes every
    /// one of them.
    /// </summary>
    private static EventHandler FlushPopup;

    private bool IsLogicAnyEnter
    {
      get { return _isLicenseItemEnter || _isLicensePopupEnter; }
    }

    public LicenseControl()
    {
      InitializeComponent();
      _syncContext = BaseViewModel.GetSynchronizationContext();
    }

    private void License_MouseEnter(object sender, MouseEventArgs e)
    {
      // Both flags are overwritten. Moving from the control onto the popup therefore clears the
      // control flag and sets the popup flag.
      _isLicenseItemEnter = sender is LicenseControl;
      _isLicensePopupEnter = sender is VisualLibrary.Controls.ToolTipBorderControl;

      int delay = ToolTipService.GetInitialShowDelay(this);
      // The wait runs off the UI thread; Send then runs the check on the UI thread and blocks the
      // task until it finishes.
      new Task(() =>
        {
          Thread.Sleep(delay);
          _syncContext.Send(_ =>
            {
              // Re-checks after the delay. If the pointer has left both elements in the meantime,
              // the popup does not open.
              if (PopupLicenseInfo.IsOpen == false && IsLogicAnyEnter)
              {
                if (FlushPopup != null)
                  FlushPopup(this, null);

                PopupLicenseInfo.IsOpen = true;
                FlushPopup += OnFlushPopup;
              }
            }, null);
        }).Start();

    }

    private void OnFlushPopup(object sender, EventArgs args)
    {
      // Unsubscribes, so a closed popup does not react to the next flush and stays subscribed at
      // most once while open.
      FlushPopup -= OnFlushPopup;
      PopupLicenseInfo.IsOpen = false;
    }

    private void License_MouseLeave(object sender, MouseEventArgs e)
    {
      if (sender is LicenseControl)
        _isLicenseItemEnter = false;
      if (sender is VisualLibrary.Controls.ToolTipBorderControl)
        _isLicensePopupEnter = false;

      // The between-show delay gives the pointer time to move from the control onto the popup
      // before the close check runs.
      int delay = ToolTipService.GetBetweenShowDelay(this);
      new Task(() =>
        {
          Thread.Sleep(delay);
          _syncContext.Send(_ =>
            {
              if (PopupLicenseInfo.IsOpen && !IsLogicAnyEnter)
                OnFlushPopup(this, null);
            }, null);
        }).Start();
    }
  }
}
