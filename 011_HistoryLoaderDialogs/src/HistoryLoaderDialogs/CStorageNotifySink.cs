/*
 * A COM-visible dispatch sink that the storage calls back; DataChanged forwards each mask and
 * value ID to the downloader, which AdviseDownLoader must set first.
 */
using System.Runtime.InteropServices;
using fbStorage.interop;

namespace HistoryLoaderDialogs
{
  [ClassInterface(ClassInterfaceType.AutoDispatch)]
  [ComVisible(true)]
  public class CStorageNotifySink : IqmStorageNotifySink
  {
    private HlInstantDownloader m_parent;

    public void DataChanged(uint Mask, int ValueID)
    {
      m_parent.DoStorageNotify(Mask, ValueID);
    }

    public void AdviseDownLoader(HlInstantDownloader parent)
    {
      m_parent = parent;
    }
  }
}
