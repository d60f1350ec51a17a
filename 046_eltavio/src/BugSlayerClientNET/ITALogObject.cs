/*
 * Contract for any object that can render itself as a string through ToTALog.
 */
namespace BugSlayerClientNET
{
    public interface ITALogObject
    {
        string ToTALog();
    }
}
