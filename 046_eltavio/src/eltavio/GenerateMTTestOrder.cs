/*
 * Holds only a cmdID, a boxed System.ValueType set by the constructor and changeable through its
 * property; properties lists that one name.
 */
#pragma warning disable 1591

namespace eltavio
{
    public class GenerateMTTestOrder
    {
        private System.ValueType _cmdID;

        public static string[] properties;

        public GenerateMTTestOrder(System.ValueType __cmdID)
        {
            _cmdID = __cmdID;
        }

        public System.ValueType cmdID
        {
            get { return _cmdID; }
            set { _cmdID = value; }
        }

        static GenerateMTTestOrder()
        {
            properties = new string[] { "cmdID" };
        }
    }
}
