namespace ORWizard.Helper
{
    /// <summary>
    /// Settings of the wizard that hold for one call from the host: the currency code of the strategy's account.
    /// </summary>
    public sealed class GlobalSettings
    {
        public static GlobalSettings Instance { get; } = new GlobalSettings();

        private GlobalSettings() { }

        public int CurrencyCode { get; set; }
    }
}
