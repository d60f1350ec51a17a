/*
 * Small IMCCommand classes with a cmdID and nameof-built properties arrays. COMAutoCreateSignalCmd
 * also carries signalName; the two recalculate commands have the same shape but are distinct
 * types.
 */
namespace eltavio
{
    public class COMAutoCreateSignalCmd : IMCCommand
    {
        public int cmdID { get; set; }
        public string signalName { get; set; }

        public static string[] properties = new string[]{
            nameof(cmdID), nameof(signalName)
        };
    }

    public class RecalculateStrategyCmd : IMCCommand
    {
        public int cmdID { get; set; }
        public static string[] properties = new string[] 
        {
            nameof(cmdID)
        };
    }

    public class COMAutoRecalculateStrategyCmd : IMCCommand
    {
        public int cmdID { get; set; }
        public static string[] properties = new string[] 
        {
            nameof(cmdID)
        };
    }
}
