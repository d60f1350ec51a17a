/*
 * Wraps a MonthSelect so a bound view gets change notices: each property reads and writes the
 * wrapped object, and Compare and GetTypeMonthByMonth pass straight through to MonthSelect.
 */
using BrineLia;
using TaskSchedulerLib.EnumTypes;
using TaskSchedulerLib.Interfaces;
using TaskSchedulerLib.Model;

namespace ASCIIExportSchedulerDialogs.Models
{
  public class MonthSelectNotify : Notify, IMonthSelect
  {
    private MonthSelect _monthSelect { get; set; }

    public MonthSelectNotify(TypeMonth typeMonth, bool isSelect)
    {
      _monthSelect = new MonthSelect();
      TypeMonth = typeMonth;
      IsSelect = isSelect;
    }

    public static TypeMonth GetTypeMonthByMonth(int month)
    {
      return MonthSelect.GetTypeMonthByMonth(month);
    }

    public TypeMonth TypeMonth
    {
      get { return _monthSelect.TypeMonth; }
      set
      {
        _monthSelect.TypeMonth = value;
        // Name is read from the wrapped object, so it is announced too whenever the month changes.
        OnPropertyChanged(() => TypeMonth);
        OnPropertyChanged(() => Name);
      }
    }

    public string Name
    {
      get { return _monthSelect.Name; }
    }

    public bool IsSelect
    {
      get { return _monthSelect.IsSelect; }
      set
      {
        // The notice is raised only on a real change; setting the same value again is silent.
        if (_monthSelect.IsSelect != value)
        {
          _monthSelect.IsSelect = value;
          OnPropertyChanged(() => IsSelect);
        }
      }
    }


    public bool Compare(IMonthSelect monthSelect)
    {
      return _monthSelect.Compare(monthSelect);
    }
  }
}
