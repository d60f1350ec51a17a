/*
 * Process create and destroy commands with a cmdID and an unsigned processID. Only the create
 * command also carries productName, so only its properties array lists it.
 */
namespace eltavio
{
    public class CMCCreateCmd : IMCCommand, IProcessInfo
    {
        public int cmdID { get; set; }
        public uint processID { get; set; }
        public string productName { get; set; }

        public static string[] properties = new string[]
        {
            nameof(cmdID), nameof(processID), nameof(productName)
        };
    }

    public class CMCDestroyCmd : IMCCommand, IProcessInfo
    {
        public int cmdID { get; set; }
        public uint processID { get; set; }

        public static string[] properties = new string[]
        {
            nameof(cmdID), nameof(processID)
        };
    }
}
