using System.Collections.ObjectModel;
using BrineLia;

namespace BeldeRia
{
    /// <summary>The resolutions the host put into DummyPopupWnd, by their index.</summary>
    public class DummyVM : BaseViewModel
    {
        public ObservableCollection<string> Resolutions { get; } = new ObservableCollection<string>();

        public void PutResolution(int idx, string resolution)
        {
            while (Resolutions.Count <= idx)
                Resolutions.Add(null);
            Resolutions[idx] = resolution;
        }
    }
}
