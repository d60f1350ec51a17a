namespace PowerLanguage.ServerCore
{
    /// <summary>The text added to the list of studies that some client would not let go.</summary>
    internal static class SupportMessages
    {
        public static string DisposeErrorAcquire()
        {
            return "The studies above are in use and were not changed.";
        }
    }
}
