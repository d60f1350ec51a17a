/*
 * Shows walk-forward progress. Each constructor loads the XAML, runs the base setup, then
 * initialises its ProgressWFOVM data context, either without a manager or with the one passed by
 * reference.
 */
using ORWizard.ViewModel;
using OptimizeManager.interop;

namespace ORWizard.Views
{
    public partial class ProgressWFOView : ProgressViewBase
    {
        public ProgressWFOView()
        {
            InitializeComponent();
            BaseInit();
            (DataContext as ProgressWFOVM)?.Init();
        }

        public ProgressWFOView(ref IOptimizeManager iOptManager)
        {
            InitializeComponent();
            BaseInit();
            if (DataContext is ProgressWFOVM vm)
                vm.Init(ref iOptManager);
        }
    }
}
