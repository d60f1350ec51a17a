/*
 * Start variant of the shared multi-instance AT model: ForStart is fixed at true, and Handle owns
 * the warning dialogs.
 */
using System;
namespace BeldeRia.StartStopMultiAT
{
    public class StartATVM:StartStopATVMBase
    {
        
        public StartATVM():base()
        {
            this.Handle = IntPtr.Zero;
        }
        public IntPtr Handle { get; set; }

        public override bool ForStart
        {
            get
            {
                return true;
            }
        }
    }
}
