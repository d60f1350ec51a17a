/*
 * Exposes a WPF host control to COM whose GetView creates a new TFCVM, stores it in the inherited
 * context, and returns a TFCControl bound to it.
 */
using System;
using WPFHosting;
using System.Windows.Controls;
using BeldeRia.TFC.ViewModel;
using System.Runtime.InteropServices;


namespace BeldeRia
{
	[Guid("1549ad05-65f4-410b-abd2-ea188e532b76")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("BeldeRia.TFC")]
	[ComVisible(true)]
	public class COM_TFC_Control : CWPFHostControl
	{
		protected override System.Windows.Controls.Control GetView()
		{
			var _vm = new BeldeRia.TFC.ViewModel.TFCVM();
			context = _vm;
			return new BeldeRia.TFC.ViewElements.TFCControl() { DataContext = _vm };
		}

		public override int Close(int apply)
		{
			return base.Close(apply);
		}
	}
}
