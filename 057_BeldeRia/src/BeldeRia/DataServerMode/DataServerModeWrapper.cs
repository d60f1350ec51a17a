/*
 * Builds a view model of data-server online-mode settings from one of two sources: the container's
 * preferences, or a COM online-preferences object plus a registry value. The constructor chosen
 * decides which Initialize overload runs. Both overloads end in InitMode, which turns the mode
 * enum into the view model's two flags. Dispose releases the COM preferences object if one was
 * passed in.
 */
using ComAutomationWrappers;
using BeldeRia.Helper;
using BraraVex;
using ResourcesManaged.ViewModel;
using BrineLia;

namespace BeldeRia.DataServerMode
{
  public partial class DataServerModeWrapper : TabItemComAuto
  {
    private const string _regShaper = "Shaper";
    private DataServerModeVM _dsModeVM = new DataServerModeVM();

    #region Interface imlementation

    public override bool HazErrors
    {
      get { return false; }
    }

    public override string Title
    {
      get { return null; }
    }

    #endregion Interface imlementation

    #region Properties
    private IMCPreferences Preferences
    {
      get { return !IsContainerInit ? null : Container.Container.Preferences; }
    }

    /// <summary>
    /// Set only by the constructor that takes a COM preferences object; Dispose releases it and
    /// clears it.
    /// </summary>
    private torlelio.interop.IMCPrefOnline _mcProps;

    public DataServerModeVM DSModeVM
    {
      get { return _dsModeVM; }
    }
    #endregion

    public DataServerModeWrapper()
      : this(new ContainerWrapper(), true)
    {
    }

    public DataServerModeWrapper(ContainerWrapper container, bool isContainerRelease = false)
      : base(container, isContainerRelease)
    {
      Initialize();
    }

    /// <summary>
    /// No container is passed to the base here, so the settings come only from mcProps and the
    /// registry.
    /// </summary>
    public DataServerModeWrapper(torlelio.interop.IMCPrefOnline mcProps)
      : base(null, true)
    {
      Initialize(mcProps);
    }

    private void Initialize(torlelio.interop.IMCPrefOnline mcProps)
    {
      _mcProps = mcProps;

      // Used when mcProps is null, so InitMode sets both IsOnline and IsDemand to true.
      var dsMode = tagBraraVexOnlineMode.MC_PREF_ONLINE_MODE_OnDemand;

      if (_mcProps != null)
      {
        dsMode = (tagBraraVexOnlineMode) _mcProps.Mode;

        DSModeVM.IsShowDlg = _mcProps.ShowDialog == 1;
        DSModeVM.IsHideSettingsShowDlg = _mcProps.HideShowOnStartupCheck == 1;
        // The value starts at 0, so unless the read stores 1 the flag stays false.
        int saveRtMinute = 0;
        RegHelpers.ReadRegistryDWORD(_regShaper, "SaveRTMinuteFromTick", ref saveRtMinute);
        DSModeVM.IsSave_RT_Minutes = saveRtMinute == 1;
      }

      InitMode(dsMode);
    }

    private void Initialize()
    {
      // Without a container, Preferences is null and indexing it would fail, so the view model
      // keeps its defaults.
      if (!IsContainerInit)
        return;

      var prefs = Preferences[(int) tagBraraVexPreferencesAttribute.MC_PREF_ONLINE_CLASS];

      InitMode((tagBraraVexOnlineMode) prefs[tagBraraVexPreferencesAttribute.MC_PREF_ONLINE_MODE]);

      DSModeVM.IsSave_RT_Minutes = (bool) prefs[tagBraraVexPreferencesAttribute.MC_PREF_ONLINE_SAVE_RT_MINUTES_FROM_TICKS];
      DSModeVM.IsShowDlg = (bool) prefs[tagBraraVexPreferencesAttribute.MC_PREF_ONLINE_SHOW_DLG];
    }

    /// <summary>
    /// Offline gives IsOnline false and IsDemand true; Online gives IsOnline true and IsDemand
    /// false; OnDemand, or any other value, sets both to true.
    /// </summary>
    private void InitMode(tagBraraVexOnlineMode dsMode)
    {
      DSModeVM.IsOnline = dsMode != tagBraraVexOnlineMode.MC_PREF_ONLINE_MODE_Offline;
      DSModeVM.IsDemand = dsMode != tagBraraVexOnlineMode.MC_PREF_ONLINE_MODE_Online;
    }

    #region Interface imlementation

    public override void RevertSettings()
    {

    }

    public override void Dispose()
    {
      base.Dispose();
      // The field is cleared after release, so a second Dispose does not release the same
      // reference again.
      if (_mcProps != null)
      {
        COMUtils.ReleaseComRef(_mcProps);
        _mcProps = null;
      }
    }
    #endregion Interface imlementation
  }
}
