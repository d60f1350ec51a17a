/*
 * A change-notifying list of HlSymbolItem rows that adds nothing to the base collection.
 */
using System.Collections.ObjectModel;

namespace HistoryLoaderDialogs
{
  public class HlSymbolListItems : ObservableCollection<HlSymbolItem>
  {
  }
}
