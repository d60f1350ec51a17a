namespace SimplesNET
{
    /// <summary>
    /// BrineLia.Notify under the name that 011's data-feed rows use.
    /// </summary>
    public class Notify : BrineLia.Notify
    {
    }
}
