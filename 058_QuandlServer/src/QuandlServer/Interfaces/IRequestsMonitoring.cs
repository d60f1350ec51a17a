namespace QuandlServer.Interfaces
{
    /// <summary>Lets a long request (download, parsing) ask whether its caller has given it up.</summary>
    public interface IRequestsMonitoring
    {
        bool GetIsRequestCancel();
    }
}
