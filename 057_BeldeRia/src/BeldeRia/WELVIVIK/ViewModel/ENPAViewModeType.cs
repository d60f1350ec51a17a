namespace BeldeRia.WELVIVIK.ViewModel
{
    /// <summary>
    /// Which screen the WELVIVIK view currently shows.
    /// </summary>
    public enum ENPAViewModeType
    {
        Splash,
        Autorize,
        Licenses,
    }
}
