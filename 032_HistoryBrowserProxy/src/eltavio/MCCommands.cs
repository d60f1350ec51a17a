/*
 * Command classes that each carry only a cmdID, plus a static properties array naming their fields
 * through nameof. Two of them add a field, and that field is listed after cmdID in the array.
 */
namespace eltavio
{
    public class RecalcStrategyCmd : IMCCommand
    {
        public int cmdID { get; set; }
        public static string[] properties = new string[] { nameof(cmdID) };
    }

    public class StartOptimizeCmd : IMCCommand
    {
        public int cmdID { get; set; }
        public static string[] properties = new string[] { nameof(cmdID) };
    }

    /// <summary>
    /// Besides cmdID this carries a bool, isSwitchToOn, which is also named in properties.
    /// </summary>
    public class SwitchSignalCmd : IMCCommand
    {
        public int cmdID { get; set; }

        public bool isSwitchToOn { get; set; }

        public static string[] properties = new string[] { nameof(cmdID), nameof(isSwitchToOn) };
    }

    public class ApplyOptimizationResult : IMCCommand
    {
        public int cmdID { get; set; }
        public static string[] properties = new string[] { nameof(cmdID) };
    }

    public class ApplyTemplateCmd : IMCCommand
    {
        public int cmdID { get; set; }
        public static string[] properties = new string[] { nameof(cmdID) };
    }

    public class CreateSignalCmd : IMCCommand
    {
        public int cmdID { get; set; }
        public static string[] properties = new string[] { nameof(cmdID) };
    }

    public class FormatStrategyCmd : IMCCommand
    {
        public int cmdID { get; set; }
        public static string[] properties = new string[] { nameof(cmdID) };
    }

    public class DeleteStrategyFromSelectedOrderListObjectCmd : IMCCommand
    {
        public int cmdID { get; set; }
        public static string[] properties = new string[] { nameof(cmdID) };
    }

    /// <summary>
    /// Despite the Event suffix, this implements IMCCommand like the commands around it. It carries
    /// an errorMsg string with the cmdID.
    /// </summary>
    public class OnStrategyCalcErrorEvent : IMCCommand
    {
        public int cmdID { get; set; }
        public string errorMsg { get; set; }
        public static string[] properties = new string[] { nameof(cmdID), nameof(errorMsg) };
    }

    public class RemoveAllSignalCmd : IMCCommand
    {
        public int cmdID { get; set; }
        public static string[] properties = new string[] { nameof(cmdID) };
    }

    public class RemoveSignalCmd : IMCCommand
    {
        public int cmdID { get; set; }
        public static string[] properties = new string[] { nameof(cmdID) };
    }
}
