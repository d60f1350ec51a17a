/*
 * Merges open, high, low, last and volume updates, ignoring any value of zero or less.
 */
namespace SolneRex
{
    public class StatusLineSnapshot
    {

        public double Open;
        public double High;
        public double Low;
        public double Last;
        public int Volume;

        public bool CheckValues(double open, double high, double low, double last, int volume)
        {
            if (open > 0) Open = open;
            if (high > 0) High = high;
            if (low > 0) Low = low;
            if (last > 0) Last = last;
            if (volume > 0) Volume = volume;
            // True once every field holds a positive value, possibly gathered over several calls.
            return Open > 0 && High > 0 && Low > 0 && Last > 0 && Volume > 0;
        }

    }
}
