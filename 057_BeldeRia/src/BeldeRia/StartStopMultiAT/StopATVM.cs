/*
 * Stop variant: ForStart is fixed at false, so no warnings appear.
 */
namespace BeldeRia.StartStopMultiAT
{
    public class StopATVM:StartStopATVMBase
    {
        public override bool ForStart
        {
            get
            {
                return false;
            }
        }
    }
}
