namespace PortfolioCommon
{
    /// <summary>Where the portfolio programs keep their settings in the registry.</summary>
    public static class RegistryUtils
    {
        public static string SubKeyPath { get { return ProductPathInfo.ProductPathInfo.ProductRegistry + @"\Portfolio"; } }
    }
}
