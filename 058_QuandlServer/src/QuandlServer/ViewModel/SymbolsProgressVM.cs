using System.Collections.ObjectModel;

namespace QuandlServer.ViewModel
{
    /// <summary>The downloads that the progress window shows, one row each.</summary>
    public class SymbolsProgressVM : BrineLia.Notify
    {
        public ObservableCollection<SymbolsFileVM> DFiles { get; } = new ObservableCollection<SymbolsFileVM>();
    }
}
