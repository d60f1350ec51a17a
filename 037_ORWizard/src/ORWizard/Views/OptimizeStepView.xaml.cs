/*
 * Window for an optimization wizard whose view model comes from the DataContext set in XAML. Both
 * constructors run BaseInit, which restores the saved window size, hooks the size and view-model
 * change handlers, and only then initializes the view model. vm_PropertyChanged moves keyboard
 * focus between the Next and Run buttons once per step change. SetDynamicTradingFlag is meant to
 * be called after construction to jump straight to the optimize step. OnClosing writes the final
 * size back to the registry, unhooks both handlers and disposes the view model and optWFOControl.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using ORWizard.ViewModel;
using BrineLia;
using BrineLia.SimplesWPF;
using ORWizard.ViewModel.SubViewModel;
using OptimizeManager.interop;

namespace ORWizard.Views
{
	public partial class OptimizeStepView : Window
	{
		private const string RegMain = "Optimization Wizard Window";
		/// <summary>
		/// Starts true, so focus stays on Next until the first Step change clears it; the next
		/// matching Next or Run notification sets it again.
		/// </summary>
		private bool isFocused = true;

		#region PUBLIC METHODS

		/// <summary>
		/// Constructor
		/// </summary>
		public OptimizeStepView ()
		{
			BaseInit();

			OptimizeStepVM vm = DataContext as OptimizeStepVM;
			if (vm != null)
			{
				vm.Init();
			}
		}

        /// <summary>
        /// Contructor
        /// </summary>
        public OptimizeStepView(ref IOptimizeManager iOptManager)
        {
            BaseInit();

            OptimizeStepVM vm = DataContext as OptimizeStepVM;
            if (vm != null)
            {
                vm.Init(ref iOptManager);
            }
        }

        public void SetDynamicTradingFlag(ref OptimizeManager.interop.IDynamicTradingActions _DTActions)
        {
            OptimizeStepVM vm = DataContext as OptimizeStepVM;

            vm.IsSelectOptimize = true;
            // Setting Step here raises a Step change, which clears isFocused so the next Next or
            // Run notification can move focus.
            vm.Step = 2;                // go direct to optimize step
            vm.DynamicTrading = true;
            vm.DynamicTradingActions = _DTActions;
        }

		#endregion  // PUBLIC METHODS

		#region PRIVATE METHODS

		private void BaseInit ()
		{
			InitializeComponent();
			SizeChanged += OptimizeStepView_SizeChanged;
			ButtonsHidder.CreateHidder(this);
			const int DefaultHeight = 580;
			const int MinHeight = 580;
			const int DefaultWidth = 1105;
			const int MinWidth = 800;
			string strHeight = "";
			int  regHeight;

			// Height and width share the same string and int variables; a stored value that fails
			// to parse or is below its minimum leaves the XAML size in place, e.g. a stored width
			// of 700 is ignored because MinWidth is 800.
			RegHelpers.ReadRegistryString(RegMain, "Wizard_Height", ref strHeight, DefaultHeight.ToString());
			if (int.TryParse(strHeight, out regHeight) && regHeight >= MinHeight)
			{
				Height = regHeight;
			}
			RegHelpers.ReadRegistryString(RegMain, "Wizard_Width", ref strHeight, DefaultWidth.ToString());
			if (int.TryParse(strHeight, out regHeight) && regHeight >= MinWidth)
			{
				Width = regHeight;
			}

			btnNext.Focus();

			OptimizeStepVM vm = DataContext as OptimizeStepVM;
			if (vm != null)
			{
				vm.PropertyChanged += vm_PropertyChanged;
			}
		}

		private void OptimizeStepView_SizeChanged (object sender, SizeChangedEventArgs e)
		{
			if (!double.IsNaN(OptPanel.ActualHeight) && !double.IsNaN(OptInputsCtrl.ActualHeight) &&
				!double.IsNaN(OptCriterionCtrl.ActualHeight) && !double.IsNaN(InfoCombinationsPanel.ActualHeight))
			{
				// Space left for the method control after the criterion control, the info panel
				// and fixed margins of 150 and 20; e.g. a panel of 600 with criterion 200 and info
				// 100 gives h = 130.
				double h = OptPanel.ActualHeight - (150 + OptCriterionCtrl.ActualHeight + InfoCombinationsPanel.ActualHeight + 20);
				// When no space remains, MaxHeight keeps its previous value instead of becoming
				// zero or negative.
				if (h > 0)
				{
					OptMethodCtrl.MaxHeight = h;
				}
			}
		}

		private void vm_PropertyChanged (object sender, PropertyChangedEventArgs e)
		{
			OptimizeStepVM vm = sender as OptimizeStepVM;
			if (vm != null)
			{
				// a step change allows the focus to be moved again
				if (e.PropertyName == Notify.GetPropertyName(() => vm.Step))
				{
					isFocused = false;
				}

				if (!isFocused)
				{
					// switch the focus between Next and Run button when enabling/disabling
					if (e.PropertyName == Notify.GetPropertyName(() => vm.IsNextStep) && vm.IsNextStep)
					{
						btnNext.Focus();
						isFocused = true;
					}
					// The two checks compare different property names, so at most one of them
					// moves focus per notification.
					if (e.PropertyName == Notify.GetPropertyName(() => vm.isEnableRun) && !vm.IsNextStep)
					{
						btnRun.Focus();
						isFocused = true;
					}
				}
			}
		}

		#endregion  // PRIVATE METHODS

		#region OVERRIDDEN METHODS

		protected override void OnClosing (CancelEventArgs e)
		{
			// The cast truncates fractional sizes; BaseInit reads these values back the next time
			// the window opens.
			RegHelpers.SaveRegistryString(RegMain, "Wizard_Height", ((int)ActualHeight).ToString());
			RegHelpers.SaveRegistryString(RegMain, "Wizard_Width", ((int)ActualWidth).ToString());
			// Detaching before Dispose stops vm_PropertyChanged from touching buttons on a window
			// that is closing.
			SizeChanged -= OptimizeStepView_SizeChanged;

			OptimizeStepVM vm = DataContext as OptimizeStepVM;
			if (vm != null)
			{
				vm.PropertyChanged -= vm_PropertyChanged;
				vm.Dispose();
			}

			optWFOControl.Dispose();

			base.OnClosing(e);
		}

		#endregion  // OVERRIDDEN METHODS
	}
}
