namespace QuandlServer.ViewModel
{
    /// <summary>The steps of a symbol list download, in order.</summary>
    public enum EStateFileType
    {
        Downloading,
        Unpacking,
        Reading
    }
}
