/*
 * View model with an empty Dispose whose base receives a null Window.
 */
using System.Windows;
using BrineLia;

namespace BeldeRia.TFC.ViewModel
{
    public class TFCVM : BaseViewModel
    {
        public override void Dispose()
        {
        }

        public TFCVM() : base(default(Window))
        {
        }
    }
}
