/*
 * Code-behind for the matrix progress view. Both constructors build the XAML and run BaseInit,
 * then initialise the DataContext when it is a ProgressMatrixVM; the second constructor passes the
 * optimize manager by reference.
 */
using ORWizard.ViewModel;
using OptimizeManager.interop;

namespace ORWizard.Views
{
    public partial class ProgressMatrixView : ProgressViewBase
    {
        public ProgressMatrixView()
        {
            InitializeComponent();
            BaseInit();
            //Inicialização
            if (DataContext is ProgressMatrixVM vm)
            {
                vm.Init();
            }
        }

        public ProgressMatrixView(ref IOptimizeManager iOptManager)
        {
            InitializeComponent();
            BaseInit();
            //Inicialização
            if (DataContext is ProgressMatrixVM vm)
            {
                vm.Init(ref iOptManager);
            }
        }
    }
}
