/*
 * Shows classic optimisation progress. Each constructor loads the XAML, runs the base setup, then
 * initialises its ProgressOptimizeVM data context, either without a manager or with the one passed
 * by reference.
 */
using ORWizard.ViewModel;
using OptimizeManager.interop;

namespace ORWizard.Views
{
    public partial class ProgressOptimizeView : ProgressViewBase
    {
        public ProgressOptimizeView()
        {
            InitializeComponent();
            BaseInit();
            (DataContext as ProgressOptimizeVM)?.Init();
        }

        public ProgressOptimizeView(ref IOptimizeManager iOptManager)
        {
            InitializeComponent();
            BaseInit();
            if (DataContext is ProgressOptimizeVM vm)
                vm.Init(ref iOptManager);
        }
    }
}
