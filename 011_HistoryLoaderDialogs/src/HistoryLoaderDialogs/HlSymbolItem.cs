/*
 * A bindable symbol row: each string property raises a change notice when set, and the category is
 * kept with spaces in place of underscores for display. CategoryEx turns that text back into the
 * enum, and Equals matches two rows on name, feed, exchange and category, leaving Fields out.
 */
using System;
using System.Runtime.InteropServices;
using HistoryLoaderShedulerLib;
using BrineLia;
using TsBaseEnums;

namespace HistoryLoaderDialogs
{
  [ComVisible(false)]
  public class HlSymbolItem : Notify, IEquatable<HlSymbolItem>
  {
    public HlSymbolItem()
      : this("", "", "", "")
    {
    }

    public HlSymbolItem(InstrumentForLoad instr)
      : this(instr.Name, instr.DataFeedName, instr.ExchangeName, instr.Category.ToString(), instr.Fields)
    {
    }

    public HlSymbolItem(string name, string feed, string exch, string category)
      : this(name, feed, exch, category, 0)
    {
    }

    public HlSymbolItem(string name, string feed, string exch, string category, long fields)
    {
      SymbolName = name;
      SymbolDataFeed = feed;
      SymbolExchange = exch;
      SymbolCategory = category;
      Fields = fields;
    }

    private string _name;
    public string SymbolName
    {
      get { return _name; }
      set
      {
        _name = value;
        OnPropertyChanged(() => SymbolName);
      }
    }

    private string _feed;
    public string SymbolDataFeed
    {
      get { return _feed; }
      set
      {
        _feed = value;
        OnPropertyChanged(() => SymbolDataFeed);
      }
    }
    
    private string _exchange;
    public string SymbolExchange
    {
      get { return _exchange; }
      set
      {
        _exchange = value;
        OnPropertyChanged(() => SymbolExchange);
      }
    }

    private string _cat;
    public string SymbolCategory
    {
      get { return _cat; }
      set
      {
        // Example: "A_B" is stored as "A B"; CategoryEx puts the underscore back before parsing.
        _cat = value.Replace('_', ' ');
        OnPropertyChanged(() => SymbolCategory);
      }
    }

    public TagTsCategories CategoryEx
    {
      get
      {
        try
        {
          TagTsCategories val;
          // Text that names no member leaves val at the enum's default value, and that value is
          // returned.
          Enum.TryParse(_cat.Replace(' ', '_'), out val);
          return val;
        }
        catch (ArgumentException)
        {
        }
        return TagTsCategories.tctInvalid;
      }
    }

    public long Fields;

    public bool Equals(HlSymbolItem other)
    {
      return SymbolName == other.SymbolName && SymbolDataFeed == other.SymbolDataFeed &&
             SymbolExchange == other.SymbolExchange && SymbolCategory == other.SymbolCategory;
    }

  }
}
