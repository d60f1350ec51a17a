/*
 * Code-behind for a user control whose constructor only builds the content defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using ORWizard.ViewModel.SubViewModel;
using ORWizard.ViewModel;

namespace ORWizard.ViewElements
{
	public partial class OptimizeCriterionControl : UserControl
	{
		public OptimizeCriterionControl ()
		{
			InitializeComponent();

		}
	}
}
