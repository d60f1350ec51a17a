namespace HistoryBrowserProxy.Model.Logs
{
    /// <summary>The kind of process that wrote a log module.</summary>
    public enum ProductType
    {
        Unknown,
        ProxyClient,
        ProxyServer
    }
}
