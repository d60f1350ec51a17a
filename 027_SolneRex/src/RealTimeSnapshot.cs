/*
 * Holds one ask and bid price pair as public fields.
 */
namespace SolneRex
{
    public class RealTimeSnapshot
    {

        public double Ask;
        public double Bid;
    }
}
