/*
 * Two IMCCommand classes that each carry only a cmdID, named in their static properties arrays.
 */
namespace eltavio
{
    public class DestroyChartManagerEvent : IMCCommand
    {
        public int cmdID { get; set; }
        public static string[] properties = new string[]
        {
            nameof(cmdID)
        };

    }

    public class ChartManagerConnectionLostEventRecived : IMCCommand
    {
        public int cmdID { get; set; }
        public static string[] properties = new string[]
        {
            nameof(cmdID)
        };

    }
}
