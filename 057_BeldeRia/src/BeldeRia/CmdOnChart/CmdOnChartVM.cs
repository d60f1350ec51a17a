/*
 * Backs a small command-entry popup with a view model that turns the typed text into a suggestion
 * list. Text starting with "." matches a fixed command table, text starting with an integer
 * matches bar-resolution names, and other text matches entries of a semicolon-separated symbol
 * list. Each change to CommandString rebuilds FastCommands and updates IsResolutionMode. Picking a
 * suggestion writes it back into CommandString, sets CommandFilled and either returns focus to a
 * native parent window or closes the popup. Clearing the text closes the popup.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BrineLia;
using System.Runtime.InteropServices;
using System.Collections.ObjectModel;
using System.Globalization;

namespace BeldeRia.CmdOnChart {
  public class CmdOnChartVM : BaseViewModel {
    #region [ Static ]
    public static CultureInfo InputCulture = CultureInfo.GetCultureInfo("en-US");
    /// <summary>
    /// Sorted by CommandName once at type load, so dot-command suggestions always appear in
    /// alphabetical order.
    /// </summary>
    static FastCommand[] _commandsStatic = (new[] {
        new FastCommand(".bsi", "Increases bar spacing"),
        new FastCommand(".bsd", "Decreases bar spacing"),
        new FastCommand(".rep", "Calls Strategy Performance Report"),
        new FastCommand(".isy", "Inserts additional symbol into existing chart or creates a new chart"),
        new FastCommand(".csy", "Changes symbol (specific data series) plotted on chart to another specific symbol"),
        new FastCommand(".iind", "Inserts specific indicator to the active chart. Available parameters: name, base, bref, fmt. \", \" is the delimiter"),
        new FastCommand(".isig", "Inserts specific signal to the active chart. Available parameters: name1, name2. nameN (up to 99). \", \" is the delimiter"),
        new FastCommand(".rld", "Reloads data on the active chart and on all charts with the same symbol. Available parameters: glob, ResSize ResName, int"),
        new FastCommand(".rldw", "Reloads data on all charts in the active workspace"),
        new FastCommand(".at_toggle", "Turns on/off auto trading on the active chart"),
        new FastCommand(".shs", "Switches between different styles for Hint window"),
        new FastCommand(".eds", "Shows the entire data series of the active chart window")
    }).OrderBy(o => o.CommandName).ToArray();

    /// <summary>
    /// Combined with a typed count to build labels; for example, a count of 5 gives "5 Minutes" and
    /// a count of 1 gives "1 Minute".
    /// </summary>
    static string[] _commandsResolution = { "Tick Bar", "Contract Bar", "Point", "Change", "Second", "Minute", "Hour", "Day", "Week", "Month", "Quarter", "Year" };
    #endregion

    #region [ .ctor ]
    public CmdOnChartVM():base(null) {
      CommandFilled = false;
      ClosedFromCmd = false;
    }
    #endregion

    #region [ Props ]
    public string SymbolList { get; set; }
    string _command = "";
    public string CommandString {
      get { return _command; }
      set {
        _command = value;
        // Null or empty text closes the window through CloseCommand and returns early, so no
        // change notification is raised and the old suggestions are not rebuilt.
        if(string.IsNullOrEmpty(_command)) {
          CommandFilled = false;
          CloseCommand.Execute(Window); 
          return;
        }
        OnPropertyChanged(() => CommandString);
        UpdateCommandsList();
      }
    }

    /// <summary>
    /// Tries three modes in priority order (dot commands, numeric resolution, symbols) and
    /// publishes a new collection.
    /// </summary>
    private void UpdateCommandsList() {
      // Reset on every pass so resolution mode stays on only while the text still starts with an
      // integer.
      _isResolutionMode = false;
      if(string.IsNullOrWhiteSpace(_command)) {
        if(FastCommands != null) {
          // Whitespace-only text empties the existing collection in place instead of replacing it.
          FastCommands.Clear();
        }
        OnPropertyChanged(() => IsResolutionMode);
        return;
      }
      var res = new ObservableCollection<FastCommand>();
      bool bFound = false;

      if(_command.StartsWith(".")) {
        foreach(var o in _commandsStatic) {
          if(o.CommandName.StartsWith(_command, StringComparison.InvariantCultureIgnoreCase)) {
            // Each match is a new FastCommand rather than the shared static instance, so per-item
            // state such as IsMouseOver is not shared between lists.
            res.Add(new FastCommand(o.CommandName, o.Description));
          }
        }
        // Set even when nothing matched, so text starting with "." never falls through to symbol
        // matching.
        bFound = true;
      }
      // check for numbers
      if(!bFound) {
        var items = _command.Split(new char[] {' '});
        int val = -1;
        // For "5 mi", the first token parses to 5, the plural suffix is "s", and of the built
        // labels only "5 Minutes" starts with the text. A value of 1 or less, including 0 and
        // negatives, gives singular labels.
        if(items.Length > 0 && int.TryParse(items[0], out val)) {
          string plurals = val > 1 ? "s" : "";
          foreach(var res_name in _commandsResolution) {
            var name = string.Format("{0} {1}{2}", val, res_name, plurals);
            if(name.StartsWith(_command, StringComparison.InvariantCultureIgnoreCase)) {
              res.Add(new FastCommand(name));
            }
          }
          bFound = true;
          _isResolutionMode = true;
        }
      }

      // Symbols are searched only when the text is neither a dot command nor an integer; with no
      // SymbolList the result is an empty list.
      if(!bFound && !string.IsNullOrEmpty(SymbolList)) {
        var symbols = SymbolList.Split(new char[] { ';' });
        foreach(var c in symbols) {
          if(c.StartsWith(_command, StringComparison.InvariantCultureIgnoreCase)) {
            res.Add(new FastCommand(c));  
          }
        }
      }

      // A fresh collection replaces the old one, so the FastCommands property itself must raise a
      // change notification.
      FastCommands = res;
      OnPropertyChanged(() => FastCommands);
      OnPropertyChanged(() => IsResolutionMode);
    }

    bool _isResolutionMode = false;

    #region [ FastCommands ]
    public ObservableCollection<FastCommand> FastCommands { get; private set; }
    #endregion

    public ICommand SelectFastCommand {
      get {
        return new BaseCommand((x) => {
          var item = x.ToString();
          // The item's ToString gives the command name; for dot commands only the first
          // space-separated token is kept. Assigning CommandString also reruns UpdateCommandsList.
          CommandString = item.StartsWith(".") ? item.Split(new char[] { ' ' })[0] : item;
          // Set after CommandString, because the setter clears this flag when the value is empty.
          CommandFilled = true;
          ClosePopupBestWay();
        });
      }
    }

    #region [ bool CommandFilled ]
    public bool CommandFilled { get; set; }
    #endregion

    #region [ bool IsResolutionMode ]
    public bool IsResolutionMode {
      get {
        return _isResolutionMode;
      }
      set {
        _isResolutionMode = value;
        OnPropertyChanged(() => IsResolutionMode);
      }
    }
    #endregion

    #region [ IntPtr Parent ]
    IntPtr _parent = IntPtr.Zero;
    public IntPtr ParentWnd {
      get {
        return _parent;
      }
      set {
        _parent = value;
      }
    }

    /// <summary>
    /// When a native parent handle is known, the popup is left open and focus goes back to the
    /// parent; otherwise the popup is closed.
    /// </summary>
    public void ClosePopupBestWay() {
      if(ParentWnd != IntPtr.Zero) {
        BringBackFocusToParent();
      }
      else {
        CloseCommand.Execute(Window); 
      }
    }

    public void BringBackFocusToParent() {
      if(ParentWnd == IntPtr.Zero) return;
      // Win32 SetFocus returns the previously focused handle, or zero when the call did not
      // succeed. On zero the call is retried once and the retry's result is logged.
      var res = SetFocus(ParentWnd);
      Trace.TraceInformation("CmdOnChartVM. Set focus back to {0} return {1}", ParentWnd.ToString("X"), res.ToString("X"));
      if(res == IntPtr.Zero) {
        Trace.TraceInformation("CmdOnChartVM. Set focus back to {0} return {1}", ParentWnd.ToString("X"), SetFocus(ParentWnd).ToString("X"));
      }
    }

    [DllImport("user32.dll", SetLastError = true)]
    static extern IntPtr SetFocus(IntPtr hWnd);
    #endregion
    #endregion

    public bool ClosedFromCmd { get; set; }

    #region [ ICommand CloseCommand ]
    /// <summary>
    /// The default command closes its argument only when it is a Window and ignores any other
    /// value; the setter can replace it.
    /// </summary>
    ICommand _closeCommand = new BaseCommand((x) => {
      if(x is Window) (x as Window).Close();
    }); 
    public ICommand CloseCommand {
      get {
        return _closeCommand;
      }
      set {
        _closeCommand = value;
        OnPropertyChanged(() => CloseCommand);
      }
    }
    #endregion

    #region [ IDisposable ]
    public override void Dispose() {
    }
    #endregion
  }
}
