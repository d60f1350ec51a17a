/*
 * Copies selected strategy instruments or signals out as tab-separated text and pastes such text
 * back into strategy symbol grids, as a tree-window command. The constructor accepts six command
 * IDs, and Do branches on the ID. The copy branches walk each selected node up to its strategy
 * node and build rows, either through InstrumentHelper objects or directly for signals, then hand
 * the text to BrineLia.ClipboardUtils. The paste branches split the clipboard text into rows,
 * classify the header row, parse each later row into helpers grouped by strategy name, and write
 * them into grid rows. Enabled runs a lighter header check so that paste is offered only when the
 * header and the selected node type fit.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Linq;

using Aga.Controls.Tree;

using DormeMex.views;

using ProductPathInfo;

using PMAdapterInterface.portfolio;

using BrineLia;

using PowerLanguage.Function;
using PowerLanguage;

using WPFControls;
using Instrument = PMAdapterInterface.Instrument;

namespace DormeMex.commands
{
  /// <summary>
  /// One instance serves a single command ID, held in id; the constructor, Do and Enabled all
  /// branch on that same value.
  /// </summary>
  sealed class CopyPasteCSVCommand_UI : UIBaseCommand
  {
    // - vars -
    private readonly char _separator = '\t';
    /// <summary>
    /// Header names are written as-is when copying. When pasting, they are compared only after
    /// GetTrueName, so "resolution size" or "ResolutionSize" in a pasted header both match
    /// "Resolution Size".
    /// </summary>
    private static string _colStrategy = "Strategy Name";
    private static string _colSignal = "Signal";
    private static string _colInputName = "Input Name";
    private static string _colInputValue = "Input Value";
    private static string _colInstrument = "Instrument";
    private static string _colExchange = "Exchange";
    private static string _colCategory = "Category";
    private static string _colDataSource = "Data Source";
    private static string _colChartType = "Chart Type";
    private static string _colResolutionName = "Resolution Name";
    private static string _colResolutionSize = "Resolution Size";
    /// <summary>
    /// A header row must contain every one of these names to count as instrument data. The same
    /// order gives the leading keys from GetKeys and so the column order of copied instrument text.
    /// </summary>
    private static string[] _colsInstrument = { _colDataSource, _colInstrument, _colExchange, _colCategory, _colChartType, _colResolutionName, _colResolutionSize };
    /// <summary>
    /// A header must contain all three of these names to count as signal data; this check runs only
    /// when the instrument check has failed.
    /// </summary>
    private static string[] _colsSignal = { _colSignal, _colInputName, _colInputValue };
    /// <summary>
    /// Caps the nested instruments per row: SetValue accepts nested indexes 0 through 9, so a row
    /// holds at most ten besides the main one. The copy header loop also stops at this count.
    /// </summary>
    private static int _maxInstrumentsInfoCount = 10;

    // - fields -
    private readonly PMAdapterInterface.portfolio.IPortfolioManager portfolioManager;
    private readonly UICommandsFactory commands;

    // - ctor -
    public CopyPasteCSVCommand_UI(UICommandID idCommand, UICommandContext _context)
      : base(idCommand, _context)
    {
      // The switch enables the command and keeps the portfolio manager for the six supported IDs.
      // Any other ID throws here, so no instance exists for an unsupported command.
      this.commands = _context.UICommandFactory;
      switch (idCommand)
      {
        case UICommandID.CopyCSVInstruments:
        case UICommandID.CopyCSVSignals:
        case UICommandID.PasteAllCSV:
        case UICommandID.PasteCSV:
        case UICommandID.ApplyAllCSV:
        case UICommandID.ApplyCSV:
          m_enabled = true;
          this.portfolioManager = _context.PortfolioManager;
          break;
        default:
          throw new NotImplementedException(string.Format("Copy/Paste CSV Command: \"{0}\" not implemented", idCommand.ToString()));
      }
    }

    // - sub class -
    sealed class InstrumentHelper
    {
      // - props -
      public string DataSource { get; private set; }
      public string Instrument { get; private set; }
      public string Exchange { get; private set; }
      /// <summary>
      /// Stays at the enum's default value when no category cell is set or the cell fails to parse;
      /// IsValid does not check it.
      /// </summary>
      public ESymbolCategory Category { get; private set; }
      public string ChartType { get; private set; }
      public string ResolutionName { get; private set; }
      public uint ResolutionSize { get; private set; }

      // - fields -
      private Dictionary<string, string> Att { get; set; }
      /// <summary>
      /// Each helper keeps one main instrument in its properties and further instruments here, each
      /// a helper of its own. In the indexed overloads, index -1 means the main instrument and 0
      /// and up mean an entry of this list. Att holds cells whose column matches none of the fixed
      /// names.
      /// </summary>
      private List<InstrumentHelper> InstrumentsInfo { get; set; }
      public int CountInstrumentsInfo
      {
        get { return this.InstrumentsInfo.Count; }
      }
      public InstrumentHelper this[int index]
      {
        get { return this.InstrumentsInfo[index]; }
      }

      /// <summary>
      /// A helper is valid only if every nested helper is valid and its own main fields are all
      /// non-blank with a non-zero resolution size. A helper with no nested entries passes the
      /// first test because the count is zero.
      /// </summary>
      public bool IsValid
      {
        get
        {
          bool _return = this.InstrumentsInfo.Count == 0 || this.InstrumentsInfo.All(i=>i.IsValid);
          if (_return) _return = !string.IsNullOrWhiteSpace(this.DataSource) && !string.IsNullOrWhiteSpace(this.Instrument) && !string.IsNullOrWhiteSpace(this.Exchange) && !string.IsNullOrWhiteSpace(this.ChartType) && !string.IsNullOrWhiteSpace(this.ResolutionName) && this.ResolutionSize != 0;
          return _return;
        }
      }

      // - ctor -
      public InstrumentHelper()
      {
        // Both collections are created here, so Count, All and Keys never meet null.
        this.Att = new Dictionary<string, string>();
        this.InstrumentsInfo = new List<InstrumentHelper>();
      }

      // - public -
      public string[] GetKeys()
      {
        // The fixed instrument columns come first, then the extra keys. Att never holds a fixed
        // name, because SetValue sends those to properties, so Union adds only real extras.
        return (_colsInstrument.Union(this.Att.Keys)).ToArray();
      }
      /// <summary>
      /// Returns an empty array for any index other than -1 or an existing nested entry. The copy
      /// header loop relies on that empty result to stop adding column groups.
      /// </summary>
      public string[] GetKeys(int indexInfo)
      {
        if (indexInfo >= 0 && this.InstrumentsInfo.Count > indexInfo)
        {
          return this.InstrumentsInfo[indexInfo].GetKeys();
        }
        else if (indexInfo == -1)
        {
          return this.GetKeys();
        }
        return new string[] { };
      }

      /// <summary>
      /// Compares the normalised key with each fixed column in turn, then falls back to Att, again
      /// by normalised key. A blank or unknown key gives "". An unset string property gives null,
      /// which StringBuilder.Append writes as nothing.
      /// </summary>
      public string GetValue(string key)
      {
        string _return = "";
        if (!string.IsNullOrWhiteSpace(key))
        {
          string trueKey = GetTrueName(key);
          if (trueKey.Equals(GetTrueName(_colDataSource)))
          {
            _return = this.DataSource;
          }
          else if (trueKey.Equals(GetTrueName(_colInstrument)))
          {
            _return = this.Instrument;
          }
          else if (trueKey.Equals(GetTrueName(_colExchange)))
          {
            _return = this.Exchange;
          }
          else if (trueKey.Equals(GetTrueName(_colCategory)))
          {
            _return = this.Category.ToString();
          }
          else if (trueKey.Equals(GetTrueName(_colChartType)))
          {
            _return = this.ChartType;
          }
          else if (trueKey.Equals(GetTrueName(_colResolutionName)))
          {
            _return = this.ResolutionName;
          }
          else if (trueKey.Equals(GetTrueName(_colResolutionSize)))
          {
            _return = this.ResolutionSize.ToString();
          }
          else
          {
            // SetValue refuses a second extra key with the same normalised form, so at most one
            // key can match here and SingleOrDefault does not throw.
            string _key = this.Att.Keys.SingleOrDefault(k => GetTrueName(k).Equals(trueKey));
            if (!string.IsNullOrWhiteSpace(_key))
            {
              _return = this.Att[_key];
            }
          }
        }
        return _return;
      }
      /// <summary>
      /// Same index rules as GetKeys(int): an index past the nested list yields "", which fills the
      /// cells of a shorter row when copying.
      /// </summary>
      public string GetValue(string key, int indexInfo)
      {
        if (indexInfo >= 0 && this.InstrumentsInfo.Count > indexInfo)
        {
          return this.InstrumentsInfo[indexInfo].GetValue(key);
        }
        else if (indexInfo == -1)
        {
          return this.GetValue(key);
        }
        return "";
      }

      /// <summary>
      /// Returns false and leaves the field unchanged for a blank key or value, so an empty cell
      /// keeps the default. It also returns false for a category that fails to parse, a resolution
      /// size that is not a positive integer, or a repeated extra key. For example, "60" sets a
      /// size of 60, while "0" or "-1" leave it at 0, which later fails IsValid.
      /// </summary>
      public bool SetValue(string key, string value)
      {
        bool _return = false;
        if (!string.IsNullOrWhiteSpace(key) && !string.IsNullOrWhiteSpace(value))
        {
          _return = true;
          string trueKey = GetTrueName(key);
          if (trueKey.Equals(GetTrueName(_colDataSource)))
          {
            this.DataSource = value;
          }
          else if (trueKey.Equals(GetTrueName(_colInstrument)))
          {
            this.Instrument = value;
          }
          else if (trueKey.Equals(GetTrueName(_colExchange)))
          {
            this.Exchange = value;
          }
          else if (trueKey.Equals(GetTrueName(_colCategory)))
          {
            ESymbolCategory c;
            // This TryParse overload is case-sensitive and also accepts numeric strings.
            if (Enum.TryParse(value, out c))
            {
              this.Category = c;
            }
            else
            {
              _return = false;
            }
          }
          else if (trueKey.Equals(GetTrueName(_colChartType)))
          {
            this.ChartType = value;
          }
          else if (trueKey.Equals(GetTrueName(_colResolutionName)))
          {
            this.ResolutionName = value;
          }
          else if (trueKey.Equals(GetTrueName(_colResolutionSize)))
          {
            uint s = 0;
            if (uint.TryParse(value, out s) && s > 0)
            {
              this.ResolutionSize = s;
            }
            else
            {
              _return = false;
            }
          }
          else
          {
            string _key = this.Att.Keys.SingleOrDefault(k => GetTrueName(k).Equals(trueKey));
            if (string.IsNullOrWhiteSpace(_key))
            {
              // Stored under the key's original spelling, so copying writes the extra column back
              // with its own header text.
              this.Att.Add(key, value);
            }
            else
            {
              _return = false;
            }
          }
        }
        return _return;
      }
      /// <summary>
      /// For index 0 to 9, empty helpers are appended until the index exists. Setting index 2 on an
      /// empty list adds three helpers; 0 and 1 stay blank and fail IsValid unless other cells fill
      /// them. Any index other than -1 or 0 to 9 returns false.
      /// </summary>
      public bool SetValue(string key, string value, int indexInfo)
      {
        if (!string.IsNullOrWhiteSpace(key) && !string.IsNullOrWhiteSpace(value))
        {
          if (indexInfo >= 0 && indexInfo < _maxInstrumentsInfoCount)
          {
            while (this.InstrumentsInfo.Count < indexInfo + 1)
            {
              this.InstrumentsInfo.Add(new InstrumentHelper());
            }
            return this.InstrumentsInfo[indexInfo].SetValue(key, value);
          }
          else if (indexInfo == -1)
          {
            return this.SetValue(key, value);
          }
        }
        return false;
      }
    }
    /// <summary>
    /// Holds one signal row: the signal name and parallel lists of input names and input values,
    /// paired by position.
    /// </summary>
    sealed class SignalHelper
    {
      // - props -
      public string Name { get; set; }
      public List<string> InputsName { get; private set; }
      public List<string> InputsValue { get; private set; }

      /// <summary>
      /// Equal counts are required, so a row whose name and value cells do not pair up is rejected.
      /// </summary>
      public bool IsValid
      {
        get
        {
          return !string.IsNullOrWhiteSpace(this.Name)
            && this.InputsName.Count == this.InputsValue.Count;
        }
      }

      // - ctor -
      public SignalHelper()
      {
        this.InputsName = new List<string>();
        this.InputsValue = new List<string>();
      }

      // - public -
      public bool SetValue(string key, string value)
      {
        // A blank key returns false. A key that matches none of the three signal columns returns
        // true and is ignored. A blank input name is skipped but still returns true, while a blank
        // input value is added. A repeated input name (after normalising) is not added, so if its
        // value cell follows, the counts differ and IsValid fails for the row.
        bool _return = false;
        if (!string.IsNullOrWhiteSpace(key))
        {
          _return = true;
          string trueKey = GetTrueName(key);
          // GetTrueName calls ToLowerInvariant, so value must not be null; cells produced by Split
          // never are.
          string trueValue = GetTrueName(value);
          if (trueKey.Equals(GetTrueName(_colSignal)))
          {
            this.Name = value;
          }
          else if (trueKey.Equals(GetTrueName(_colInputName)))
          {
            if (!string.IsNullOrWhiteSpace(value))
            {
              if (!this.InputsName.Any(k => GetTrueName(k).Equals(trueValue)))
              {
                this.InputsName.Add(value);
              }
              else
              {
                _return = false;
              }
            }
          }
          else if (trueKey.Equals(GetTrueName(_colInputValue)))
          {
            this.InputsValue.Add(value);
          }
        }
        return _return;
      }
    }

    /// <summary>
    /// Shows the WPF message box, or where there is no WPF (Mono, which runs the program here) a
    /// WinForms box with the same buttons.
    /// </summary>
    private static CustomMessageBoxResult ShowMessage(string text, string caption, CustomMessageBoxButtons buttons, CustomMessageBoxImage image, CustomMessageBoxResult defaultResult, long ownerHwnd)
    {
      // Only FileNotFoundException and TypeLoadException lead to the WinForms box; any other
      // exception propagates to the caller.
      try
      {
        return ShowWpfMessage(text, caption, buttons, image, defaultResult, ownerHwnd);
      }
      catch (Exception x) when (x is System.IO.FileNotFoundException || x is TypeLoadException)
      {
        MessageBoxButtons winButtons;
        MessageBoxIcon winIcon;
        CustomMessageBoxResult result;
        // Buttons and icon are mapped to WinForms by enum member name. When a name has no
        // counterpart, TryParse leaves the value 0, which is MessageBoxButtons.OK or
        // MessageBoxIcon.None.
        Enum.TryParse(buttons.ToString(), out winButtons);
        Enum.TryParse(image.ToString(), out winIcon);
        DialogResult answer = System.Windows.Forms.MessageBox.Show(System.Windows.Forms.Control.FromHandle(new IntPtr(ownerHwnd)), text, caption, winButtons, winIcon);
        // The WinForms answer is mapped back by name; an answer with no matching
        // CustomMessageBoxResult member gives defaultResult.
        return Enum.TryParse(answer.ToString(), out result) ? result : defaultResult;
      }
    }

    /// <summary>Kept in its own method so that the box's assembly is loaded only when a message is shown.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static CustomMessageBoxResult ShowWpfMessage(string text, string caption, CustomMessageBoxButtons buttons, CustomMessageBoxImage image, CustomMessageBoxResult defaultResult, long ownerHwnd)
    {
      return CustomMessageBox.Show(text, caption, buttons, image, defaultResult, ownerHwnd);
    }

    /// <summary>
    /// Lower-cases with the invariant culture and removes spaces only, so "Resolution Size" becomes
    /// "resolutionsize". Tabs and other whitespace stay. A null key throws.
    /// </summary>
    private static string GetTrueName(string key)
    {
      return key.ToLowerInvariant().Replace(" ", "");
    }

    /// <summary>
    /// Each branch works on the flattened tree selection. An error while reading the selection
    /// leaves the array empty: the copy branches then find nothing, and paste cannot target a
    /// single symbol list.
    /// </summary>
    public override void Do()
    {
      // - get nodes -
      TreeNodeAdv[] selectedNodes = new TreeNodeAdv[] { };
      try
      {
        selectedNodes = UIEnvironment.TreeWindow.Tree.GetFlatMap(UIEnvironment.TreeWindow.Tree.SelectedNodes.ToArray()).ToArray();
      }
      catch(Exception) { }
      // -
      PMAdapterInterface.portfolio.IPortfolioStrategy currentStrategy = null;
      switch (id)
      {
        case UICommandID.PasteAllCSV:
        case UICommandID.PasteCSV:
        case UICommandID.ApplyAllCSV:
        case UICommandID.ApplyCSV:
          // - Paste -
          if (ClipboardUtils.ContainsText())
          {
            StringBuilder log = new StringBuilder();
            // Splitting on '\n' alone works for both LF and CRLF text, because each row is trimmed
            // of '\r' below. Text with a single line gives one row and is logged as not valid.
            string[] rows = ClipboardUtils.GetText().Split('\n');
            // Rows are grouped by the value of their strategy cell; rows without a strategy column
            // or cell land under "".
            Dictionary<string, List<InstrumentHelper>> instrumentData = new Dictionary<string, List<InstrumentHelper>>();
            Dictionary<string, List<SignalHelper>> signalData = new Dictionary<string, List<SignalHelper>>();

            if (rows.Length > 1)
            {
              // find header informations -
              string[] cols_info = null;
              string[] cols_header = null;
              int colStrategyIndex = -1;
              bool isTypeInstrument = false;
              bool isTypeSignal = false;

              // Row 0 must be the header. If it is blank it is skipped without setting a type, and
              // every later row is then ignored without a log line.
              for (int row = 0; row < rows.Length; row++)
              {
                string _row = rows[row];
                if (!string.IsNullOrWhiteSpace(_row))
                {
                  // Only the row ends are trimmed of '\r' and spaces; cells keep any inner spaces.
                  string[] col_info = _row.Trim('\r', ' ').Split(this._separator);
                  if (row == 0)
                  {
                    // The instrument check comes first, so a header holding both the instrument
                    // and the signal names is treated as instrument data.
                    if (_colsInstrument.All(v => col_info.Any(cV => GetTrueName(v).Equals(GetTrueName(cV)))))
                    {
                      isTypeInstrument = true;
                    }
                    else if (_colsSignal.All(v => col_info.Any(cV => GetTrueName(v).Equals(GetTrueName(cV)))))
                    {
                      isTypeSignal = true;
                    }

                    if (isTypeInstrument || isTypeSignal)
                    {
                      cols_info = col_info;
                      // cols_info keeps the original header text for use as SetValue keys, so
                      // extra columns keep their spelling. cols_header holds the normalised names
                      // for comparisons.
                      cols_header = cols_info.Select(v => GetTrueName(v)).ToArray();
                      // The check below treats any negative index as no strategy column, which
                      // leaves every strategy name "".
                      colStrategyIndex = cols_header.IndexOf(GetTrueName(_colStrategy));
                    }
                    else
                    {
                      log.AppendLine(String.Format("Not indificate type data \"{0}\"", _row));
                      // An unrecognised header stops the whole parse; the logged line is shown at
                      // the end.
                      break;
                    }
                  }
                  else
                  {
                    string strategyName = "";
                    if (colStrategyIndex > -1 && colStrategyIndex < col_info.Length)
                    {
                      // Rows shorter than the header leave the strategy name empty when the strategy
                      // column sits past the end of the row.
                      strategyName = col_info[colStrategyIndex];
                    }
                    if (isTypeInstrument)
                    {
                      InstrumentHelper instrument = new InstrumentHelper();
                      List<string> colRow = new List<string>();
                      // A column name seen again starts the next nested instrument. For example,
                      // with a header of Strategy Name, then the seven instrument columns, then
                      // the same seven again, the first seven cells go to index -1. The second
                      // "datasource" is already in colRow, so colRow is cleared, index becomes 0,
                      // and the following cells go to nested entry 0.
                      int index = -1;
                      for (int j = 0; j < col_info.Length && j < cols_header.Length; j++)
                      {
                        // Cells of a row longer than the header, past the last header column, are
                        // ignored.
                        if (j != colStrategyIndex && !string.IsNullOrWhiteSpace(cols_header[j]))
                        {
                          if (colRow.Contains(cols_header[j]))
                          {
                            colRow.Clear();
                            index++;
                          }
                          colRow.Add(cols_header[j]);
                          if (j < col_info.Length)
                          {
                            // The result of SetValue is ignored; a bad cell surfaces only if it
                            // leaves the row failing IsValid.
                            instrument.SetValue(cols_info[j], col_info[j], index);
                          }
                        }
                      }
                      if (instrument.IsValid)
                      {
                        if (!instrumentData.ContainsKey(strategyName))
                        {
                          instrumentData.Add(strategyName, new List<InstrumentHelper>());
                        }
                        instrumentData[strategyName].Add(instrument);
                      }
                      else
                      {
                        log.AppendLine(String.Format("Row: {0}\r\nInstrument Data is not valid:\r\n{1}", row + 1, _row));
                      }
                    }
                    else if (isTypeSignal)
                    {
                      SignalHelper signal = new SignalHelper();
                      for (int j = 0; j < col_info.Length && j < cols_header.Length; j++)
                      {
                        if (j != colStrategyIndex && !string.IsNullOrWhiteSpace(cols_header[j]))
                        {
                          // Input name and value cells are paired only by their order across the
                          // row, so the header must alternate name and value columns.
                          signal.SetValue(cols_info[j], col_info[j]);
                        }
                      }
                      if (signal.IsValid)
                      {
                        if (!signalData.ContainsKey(strategyName))
                        {
                          signalData.Add(strategyName, new List<SignalHelper>());
                        }
                        signalData[strategyName].Add(signal);
                      }
                      else
                      {
                        log.AppendLine(String.Format("Row: {0}\r\nSignal Data is not valid:\r\n{1}", row + 1, _row));
                      }
                    }
                  }
                }
              }

              // paste data -
              if (isTypeInstrument && instrumentData.Count > 0)
              {
                // With exactly one selected symbol list and PasteCSV or ApplyCSV, rows go into
                // that list's strategy. With none, several, or an "All" command, the by-name path
                // below runs instead.
                TreeNodeAdv[] newSelectedNodes = selectedNodes.Where(n => n.Tag is PortfolioNode && ((PortfolioNode)n.Tag).ModelNodeType == PortfolioNode.ModelType.SymbolList).ToArray();
                bool pastedToSelected = false;
                if (newSelectedNodes.Length == 1)
                {
                  if (this.id == UICommandID.PasteCSV || this.id == UICommandID.ApplyCSV)
                  {
                    pastedToSelected = true;
                    bool newStrategy = false;
                    // pastedToSelected is already true here. If no strategy node is found, or it
                    // has no StrategyData, nothing is written and the by-name path below is
                    // skipped as well.
                    PortfolioNodeStrategy strategy = Aga.Controls.Tree.TreeNodeAdv.GetFlatMapInverse(newSelectedNodes[0])
                        .Select(n => n.Tag as PortfolioNodeStrategy)
                        .Where(n => n != null && n.ModelNodeType == PortfolioNode.ModelType.Strategy)
                        .FirstOrDefault();
                    if (strategy != null)
                    {
                      currentStrategy = strategy.StrategyData;
                      if (currentStrategy != null)
                      {
                        // Only non-blank strategy names other than the target's count as other
                        // strategies.
                        string[] keys = instrumentData.Keys.Where(k => !string.IsNullOrWhiteSpace(k) && !k.Equals(currentStrategy.Name)).ToArray();
                        if (keys.Any())
                        {
                          CustomMessageBoxResult result = ShowMessage(String.Format("Contains data related to other strategies: \"{0}\"\r\nDo you want to insert these instruments into a {1}", string.Join(",", keys), currentStrategy.Name), String.Format("{0} {1}", ProductPathInfo.ProductPathInfo.ProductName, DormeMex.Properties.Resources.MainFormPortfolio_Backtester), CustomMessageBoxButtons.YesNoCancel, CustomMessageBoxImage.Warning, CustomMessageBoxResult.Yes, ((System.Windows.Forms.Control)UIEnvironment.TreeWindow).Handle.ToInt64());
                          // Yes writes rows from every strategy into the target. No writes only
                          // blank-named rows and rows naming the target. Cancel returns before any
                          // change, and the log is not shown.
                          newStrategy = result == CustomMessageBoxResult.Yes;
                          if (result == CustomMessageBoxResult.Cancel)
                          {
                            return;
                          }
                        }
                        if (this.id == UICommandID.ApplyCSV)
                        {
                          // - clear instruments -
                          for (int i = 0; i < currentStrategy.Grid.RowCount; i++)
                          {
                            bool isEmptyRow = true;
                            for (int j = 0; j < currentStrategy.Grid.ColumnCount; j++)
                            {
                              Instrument si = currentStrategy.Grid.Symbols[i, j];
                              if (!si.Empty && si.ChartType > 0)
                              {
                                isEmptyRow = false;
                                break;
                              }
                            }
                            if (isEmptyRow)
                            {
                              int oldCount = currentStrategy.Grid.RowCount;
                              currentStrategy.Grid.DeleteSymbolRow(i);
                              // After a deletion the next row shifts into index i, so i-- makes
                              // the loop test that index again. If RowCount did not drop, the loop
                              // stops rather than test the same row forever.
                              i--;
                              if (oldCount == currentStrategy.Grid.RowCount)
                              {
                                break;
                              }
                            }
                          }
                        }
                        // -
                        foreach (string key in instrumentData.Keys)
                        {
                          if (newStrategy || string.IsNullOrWhiteSpace(key) || key.Equals(currentStrategy.Name))
                          {
                            for (int iMI = 0; iMI < instrumentData[key].Count; iMI++)
                            {
                              InstrumentHelper mainInstrument = instrumentData[key][iMI];
                              // Each pasted row targets the grid's last row as RowCount stood
                              // before that row's cells were written. Column i + 1 puts the main
                              // instrument (i = -1) in column 0 and nested entry k in column k +
                              // 1.
                              int emptyRow = currentStrategy.Grid.RowCount - 1;
                              for (int i = -1; i < mainInstrument.CountInstrumentsInfo; i++)
                              {
                                var instrument = i < 0 ? mainInstrument : mainInstrument[i];
                                EResolution res;
                                // Unlike Category, the resolution name is parsed ignoring case. A
                                // failure logs and skips only that cell; the row's other cells are
                                // still written.
                                if (Enum.TryParse(instrument.ResolutionName, true, out res))
                                {
                                  // Only the instrument, data source, exchange, category and
                                  // resolution come from the row; every other argument is a fixed
                                  // value.
                                  currentStrategy.Grid.Symbols[emptyRow, i + 1] = new Instrument(
                                    instrument.Instrument,
                                    instrument.DataSource,
                                    instrument.Exchange,
                                    instrument.Category,
                                    new Resolution(res, instrument.ResolutionSize),
                                    "",
                                    "",
                                    DateTime.MinValue,
                                    RequestTimeZone.Default,
                                    RequestQuoteField.Default,
                                    "",
                                    double.NaN,
                                    OptionType.NotAnOption,
                                    BuildVolumeOn.Hide,
                                    double.NaN,
                                    double.NaN,
                                    double.NaN,
                                    double.NaN,
                                    false,
                                    true,
                                    0,
                                    "",
                                    "");
                                }
                                else
                                {
                                  log.AppendLine(String.Format("Resolution type is not valid:{0}", instrument.ResolutionName));
                                }
                              }
                            }
                          }
                        }

                      }
                    }
                  }
                }

                if (!pastedToSelected)
                {
                  // Named strategies are handled first. Blank-named rows, if any exist, are
                  // handled last under the "" key.
                  List<string> keysInstruments=instrumentData.Keys.Where(s => !string.IsNullOrWhiteSpace(s)).ToList();
                  if (instrumentData.Keys.Any(s => string.IsNullOrWhiteSpace(s)))
                  {
                    keysInstruments.Add("");
                  }
                  foreach (var strategyName in keysInstruments)
                  {
                    if (string.IsNullOrWhiteSpace(strategyName))
                    {
                      // Blank-named rows always go into a newly added strategy with an empty name,
                      // even when one already exists.
                      currentStrategy = this.portfolioManager.Strategies.AddStrategy("");
                    }
                    else
                    {
                      currentStrategy = null;
                      // The first strategy whose Name matches exactly (case-sensitive) is used; if
                      // none matches, a strategy with that name is added.
                      for (int iStrategy = 0; iStrategy < this.portfolioManager.Strategies.Count; iStrategy++)
                      {
                        var _strategy = this.portfolioManager.Strategies[iStrategy];
                        if (_strategy.Name.Equals(strategyName))
                        {
                          currentStrategy = _strategy;
                          break;
                        }
                      }
                      if (currentStrategy == null)
                      {
                        currentStrategy = this.portfolioManager.Strategies.AddStrategy(strategyName);
                      }
                    }
                    // - clear strategy -
                    if (this.id == UICommandID.ApplyCSV || this.id == UICommandID.ApplyAllCSV)
                    {
                      // Same row clearing as in the selected-list path, applied here for both
                      // ApplyCSV and ApplyAllCSV.
                      for (int i = 0; i < currentStrategy.Grid.RowCount; i++)
                      {
                        bool isEmptyRow = true;
                        for (int j = 0; j < currentStrategy.Grid.ColumnCount; j++)
                        {
                          Instrument si = currentStrategy.Grid.Symbols[i, j];
                          if (!si.Empty && si.ChartType > 0)
                          {
                            isEmptyRow = false;
                            break;
                          }
                        }
                        if (isEmptyRow)
                        {
                          int oldCount = currentStrategy.Grid.RowCount;
                          currentStrategy.Grid.DeleteSymbolRow(i);
                          i--;
                          if (oldCount == currentStrategy.Grid.RowCount)
                          {
                            break;
                          }
                        }
                      }
                    }

                    // Writes cells in the same way as the selected-list path, one grid row per
                    // helper.
                    for (int iMI = 0; iMI < instrumentData[strategyName].Count; iMI++)
                    {
                      InstrumentHelper mainInstrument = instrumentData[strategyName][iMI];
                      int emptyRow = currentStrategy.Grid.RowCount - 1;
                      for (int i = -1; i < mainInstrument.CountInstrumentsInfo; i++)
                      {
                        var instrument = i < 0 ? mainInstrument : mainInstrument[i];
                        EResolution res;
                        if (Enum.TryParse(instrument.ResolutionName, true, out res))
                        {
                          currentStrategy.Grid.Symbols[emptyRow, i + 1] = new Instrument(
                            instrument.Instrument,
                            instrument.DataSource,
                            instrument.Exchange,
                            instrument.Category,
                            new Resolution(res, instrument.ResolutionSize),
                            "",
                            "",
                            DateTime.MinValue,
                            RequestTimeZone.Default,
                            RequestQuoteField.Default,
                            "",
                            double.NaN,
                            OptionType.NotAnOption,
                            BuildVolumeOn.Hide,
                            double.NaN,
                            double.NaN,
                            double.NaN,
                            double.NaN,
                            false,
                            true,
                            0,
                            "",
                            "");
                        }
                        else
                        {
                          log.AppendLine(String.Format("Resolution type is not valid:{0}", instrument.ResolutionName));
                        }
                      }
                    }
                  }
                }
              }
              else if (isTypeSignal && signalData.Count > 0)
              {
                ShowMessage("Not implemented yet", String.Format("{0} {1}", ProductPathInfo.ProductPathInfo.ProductName, DormeMex.Properties.Resources.MainFormPortfolio_Backtester), CustomMessageBoxButtons.OK, CustomMessageBoxImage.Error, CustomMessageBoxResult.OK, ((System.Windows.Forms.Control)UIEnvironment.TreeWindow).Handle.ToInt64());
                return;
              }
            }
            else
            {
              // Reached when the text has fewer than two lines.
              log.AppendLine(String.Format("Data is not valid:\r\n{0}", ClipboardUtils.GetText()));
            }
            // -
            if (log.Length > 0)
            {
              // The log is shown only after all writing, so valid rows are already in the grids
              // when the warning appears.
              ShowMessage(log.ToString(), String.Format("{0} {1}", ProductPathInfo.ProductPathInfo.ProductName, DormeMex.Properties.Resources.MainFormPortfolio_Backtester), CustomMessageBoxButtons.OK, CustomMessageBoxImage.Warning, CustomMessageBoxResult.OK, ((System.Windows.Forms.Control)UIEnvironment.TreeWindow).Handle.ToInt64());
              return;
            }
          }
          break;

        case UICommandID.CopyCSVInstruments:
          // - Copy Instruments -
          // - serialize selecte instruments -
          StringBuilder instruments = new StringBuilder();
          Dictionary<string, List<InstrumentHelper>> instrumentsClipboardData = new Dictionary<string, List<InstrumentHelper>>();

          // Only TrSymbol nodes from the flattened selection are exported.
          var tSymbols = selectedNodes.Where(n =>{
            var tSymbol = n.Tag as PortfolioNodeTradeableSymbol;
            return tSymbol != null && tSymbol.ModelNodeType == PortfolioNode.ModelType.TrSymbol;
          });
          foreach (var tSymbol in tSymbols)
          {
            var strategy = TreeNodeAdv.GetFlatMapInverse(tSymbol)
                .Select(n => n.Tag as PortfolioNodeStrategy)
                .Where(n => n != null && n.ModelNodeType == PortfolioNode.ModelType.Strategy)
                .FirstOrDefault();
            if (strategy != null)
            {
              currentStrategy = strategy.StrategyData;
              PortfolioNodeTradeableSymbol mainInstrument = tSymbol.Tag as PortfolioNodeTradeableSymbol;
              if (mainInstrument != null && currentStrategy != null)
              {
                InstrumentHelper instrumentHelper = null;
                // Only instruments with ChartType at or below 0 are exported; any other instrument
                // is logged as not supported for editing.
                if (mainInstrument.InstrumentData.ChartType <= 0)
                {
                  instrumentHelper = new InstrumentHelper();
                  instrumentHelper.SetValue(CopyPasteCSVCommand_UI._colDataSource, mainInstrument.InstrumentData.DataFeed, -1);
                  instrumentHelper.SetValue(CopyPasteCSVCommand_UI._colInstrument, mainInstrument.InstrumentData.Name, -1);
                  instrumentHelper.SetValue(CopyPasteCSVCommand_UI._colExchange, mainInstrument.InstrumentData.Exchange, -1);
                  instrumentHelper.SetValue(CopyPasteCSVCommand_UI._colCategory, mainInstrument.InstrumentData.Category.ToString(), -1);
                  instrumentHelper.SetValue(CopyPasteCSVCommand_UI._colChartType, mainInstrument.InstrumentData.PluginName(), -1);
                  instrumentHelper.SetValue(CopyPasteCSVCommand_UI._colResolutionName, mainInstrument.InstrumentData.Resolution.Type.ToString(), -1);
                  instrumentHelper.SetValue(CopyPasteCSVCommand_UI._colResolutionSize, mainInstrument.InstrumentData.Resolution.Size.ToString(), -1);
                  if (tSymbol.Children.Count > 0)
                  {
                    // Child k becomes nested entry k. A child that is not an info symbol, or whose
                    // ChartType is above 0, logs a line and drops the whole instrument.
                    for (int i = 0; i < tSymbol.Children.Count; i++)
                    {
                      TreeNodeAdv infoNode = tSymbol.Children[i];
                      PortfolioNodeInfoSymbol infoSymbol = infoNode.Tag as PortfolioNodeInfoSymbol;
                      if (infoSymbol != null)
                      {
                        if (infoSymbol.InstrumentData.ChartType <= 0)
                        {
                          instrumentHelper.SetValue(CopyPasteCSVCommand_UI._colDataSource, infoSymbol.InstrumentData.DataFeed, i);
                          instrumentHelper.SetValue(CopyPasteCSVCommand_UI._colInstrument, infoSymbol.InstrumentData.Name, i);
                          instrumentHelper.SetValue(CopyPasteCSVCommand_UI._colExchange, infoSymbol.InstrumentData.Exchange, i);
                          instrumentHelper.SetValue(CopyPasteCSVCommand_UI._colCategory, infoSymbol.InstrumentData.Category.ToString(), i);
                          instrumentHelper.SetValue(CopyPasteCSVCommand_UI._colChartType, infoSymbol.InstrumentData.PluginName(), i);
                          instrumentHelper.SetValue(CopyPasteCSVCommand_UI._colResolutionName, infoSymbol.InstrumentData.Resolution.Type.ToString(), i);
                          instrumentHelper.SetValue(CopyPasteCSVCommand_UI._colResolutionSize, infoSymbol.InstrumentData.Resolution.Size.ToString(), i);
                          continue;
                        }
                      }
                      instruments.AppendLine(String.Format("\r\nInstrument \"{0}\" from Strategy \"{1}\", main instrument \"{2}\" not supported for editing.", infoNode, currentStrategy.Name, tSymbol));
                      instrumentHelper = null;
                      break;
                    }
                  }
                }
                else
                {
                  instruments.AppendLine(String.Format("\r\nInstrument \"{0}\" from Strategy \"{1}\" not supported for editing.", tSymbol, currentStrategy.Name));
                }
                // -
                if (instrumentHelper != null)
                {
                  // Helpers are grouped by strategy name, so strategies sharing a name share one
                  // group in the text.
                  if (!instrumentsClipboardData.ContainsKey(currentStrategy.Name))
                  {
                    instrumentsClipboardData.Add(currentStrategy.Name, new List<InstrumentHelper>());
                  }
                  instrumentsClipboardData[currentStrategy.Name].Add(instrumentHelper);
                }
              }
            }
          }

          // - convert to text -
          if (instrumentsClipboardData.Count > 0)
          {
            StringBuilder newDefaultPaste = new StringBuilder();
            List<string> defaultHeadersText = new List<string>() { CopyPasteCSVCommand_UI._colStrategy };
            #region headers
            Dictionary<int, string[]> headersText = new Dictionary<int,string[]>();
            // header -
            for (int i = -1; i < CopyPasteCSVCommand_UI._maxInstrumentsInfoCount; i++)
            {
              // The keys used by all helpers at nested index i form one column group, and the loop
              // stops at the first index that no helper uses. If one helper has two nested
              // instruments and another has none, the header gets three groups, and the shorter
              // helper's row gets "" in the last two. Because each group repeats the same names,
              // paste splits the groups at those repeats.
              string[] cols = instrumentsClipboardData.Values.SelectMany(v => v.SelectMany(instrumentInfo => instrumentInfo.GetKeys(i))).Distinct().ToArray();
              if (cols.Length > 0)
              {
                headersText.Add(i, cols);
                defaultHeadersText.AddRange(cols);
              }
              else break;
            }
            // rows -
            newDefaultPaste.Append(String.Join(this._separator.ToString(), defaultHeadersText));
            foreach (string key in instrumentsClipboardData.Keys)
            {
              foreach (var instrument in instrumentsClipboardData[key])
              {
                newDefaultPaste.Append("\r\n");
                // Each row starts with the strategy name under the "Strategy Name" header column,
                // then one cell per header column of every group.
                newDefaultPaste.Append(key);
                foreach (int indexIntrument in headersText.Keys)
                {
                  foreach (string instrument_col in headersText[indexIntrument])
                  {
                    newDefaultPaste.Append(this._separator);
                    newDefaultPaste.Append(instrument.GetValue(instrument_col, indexIntrument));
                  }
                }
              }
            }
            #endregion
            // - serialize output -
            BrineLia.ClipboardUtils.SetTextToClipboard(newDefaultPaste.ToString().Trim());
          }

          // The message appears only when some instrument was unsupported. It reports how many
          // were added, and the clipboard was already set above.
          if (instruments.Length > 0)
          {
            ShowMessage(String.Format("Added {0} instruments.\r\n{1}", instrumentsClipboardData.Values.Sum(v => v.Count), instruments.ToString()), String.Format("{0} {1}", ProductPathInfo.ProductPathInfo.ProductName, DormeMex.Properties.Resources.MainFormPortfolio_Backtester), CustomMessageBoxButtons.OK, CustomMessageBoxImage.Information, CustomMessageBoxResult.OK, ((System.Windows.Forms.Control)UIEnvironment.TreeWindow).Handle.ToInt64());
            return;
          }
          break;

        case UICommandID.CopyCSVSignals:
          // - Copy Signals -
          StringBuilder signals = new StringBuilder();
          // Each signal row is built directly as strategy name, signal name, then one name/value
          // pair per input. Every row starts with "\r\n".
          var signalNodes = selectedNodes.Where(n =>
          {
            var tSymbol = n.Tag as PortfolioNodeSignal;
            return tSymbol != null && tSymbol.ModelNodeType == PortfolioNode.ModelType.Signal;
          });
          UInt32 maxInputCount = 0;
          foreach (var signalNode in signalNodes)
          {
            var strategy = TreeNodeAdv.GetFlatMapInverse(signalNode)
                .Select(n => n.Tag as PortfolioNodeStrategy)
                .Where(n => n != null && n.ModelNodeType == PortfolioNode.ModelType.Strategy)
                .FirstOrDefault();
            if (strategy != null)
            {
              currentStrategy = strategy.StrategyData;
              var signal = signalNode.Tag as PortfolioNodeSignal;
              if (signal != null && currentStrategy != null)
              {
                signals.Append("\r\n");
                signals.Append(currentStrategy.Name);
                signals.Append(this._separator);
                signals.Append(signal.SignalData.Name);

                var inputsCount = signal.SignalData.InputsCount;
                // The widest signal sets the header width, which is known only after all rows are
                // built.
                if(maxInputCount<inputsCount)
                {
                  maxInputCount=inputsCount;
                }
                for (int i = 0; i < inputsCount; i++)
                {
                  signals.Append(this._separator);
                  signals.Append(signal.SignalData.InputName(Convert.ToUInt32(i)));
                  signals.Append(this._separator);
                  signals.Append(signal.SignalData.InputValue(Convert.ToUInt32(i)));
                }
              }
            }
          }
          // Each Insert(0) puts a name/value pair at the front, and the strategy/signal pair goes
          // in front last. With at most 2 inputs the header reads Strategy Name, Signal, Input
          // Name, Input Value, Input Name, Input Value. With no inputs at all, no header is
          // written.
          if (maxInputCount > 0)
          {
            for (uint i = 0; i < maxInputCount; i++)
            {
              signals.Insert(0, String.Format("{0}{1}{0}{2}", this._separator, _colInputName, _colInputValue));
            }
            signals.Insert(0, String.Format("{0}{1}{2}", _colStrategy, this._separator, _colSignal));
          }

          if (signals.Length > 0)
          {
            BrineLia.ClipboardUtils.SetTextToClipboard(signals.ToString().Trim());
          }
          break;
      }
    }

    /// <summary>
    /// Every overload ends in the parameterless Do; the command ID and data arguments are not used.
    /// </summary>
    public override void DoCmdID(int cmdID)
    {
      Do();
    }

    public override void Do(object _data)
    {
      Do();
    }

    public override void DoCmdID(int cmdID, object _data)
    {
      Do(_data);
    }

    /// <summary>
    /// Paste commands need IsCurrentModeATorRT to be false and text on the clipboard. Then, as in
    /// Do, the header needs more than one column. Only one key column must match: Instrument with a
    /// symbol list selected, or Signal with a signal list selected. Do requires the full column
    /// set, so an enabled paste can still log the header as unrecognised. The &amp;&amp; pairs bind
    /// before the ||.
    /// </summary>
    public override bool Enabled
    {
      get
      {
        bool _return = true;
        switch (id)
        {
          case UICommandID.PasteAllCSV:
          case UICommandID.PasteCSV:
          case UICommandID.ApplyAllCSV:
          case UICommandID.ApplyCSV:
            _return = !m_environment.IsCurrentModeATorRT && ClipboardUtils.ContainsText();
            break;
        }
        if (_return)
        {
          // - get nodes -
          TreeNodeAdv[] selectedNodes = new TreeNodeAdv[] { };
          try
          {
            // Same flattened selection as in Do, with the same empty fallback.
            selectedNodes = UIEnvironment.TreeWindow.Tree.GetFlatMap(UIEnvironment.TreeWindow.Tree.SelectedNodes.ToArray()).ToArray();
          }
          catch (Exception) { }
          // -
          switch (id)
          {
            case UICommandID.PasteAllCSV:
            case UICommandID.PasteCSV:
            case UICommandID.ApplyAllCSV:
            case UICommandID.ApplyCSV:
              // - get all formate rows -
              string[] rows = ClipboardUtils.GetText().Split('\n');
              _return = rows.Length > 1;
              if (!_return) break;
              string header = rows[0].Trim('\r', ' ');
              String[] headerCols = header.Split(this._separator);
              _return = headerCols.Length > 1;
              if (!_return) break;
              _return = headerCols.Any(col => GetTrueName(col).Equals(GetTrueName(_colInstrument))) 
                        && selectedNodes.Any(n => n.Tag is PortfolioNode
                        && ((PortfolioNode)n.Tag).ModelNodeType == PortfolioNode.ModelType.SymbolList)
                      || (headerCols.Any(col => GetTrueName(col).Equals(GetTrueName(_colSignal)))
                        && selectedNodes.Any(n => n.Tag is PortfolioNode && ((PortfolioNode)n.Tag).ModelNodeType == PortfolioNode.ModelType.SignalList));
              break;

            case UICommandID.CopyCSVInstruments:
              // - has instruments -
              _return = selectedNodes.Any(n => n.Tag is PortfolioNode && ((PortfolioNode)n.Tag).ModelNodeType == PortfolioNode.ModelType.TrSymbol);
              break;

            case UICommandID.CopyCSVSignals:
              // - has signals -
              _return = selectedNodes.Any(n => n.Tag is PortfolioNode && ((PortfolioNode)n.Tag).ModelNodeType == PortfolioNode.ModelType.Signal);
              break;
          }
        }
        return _return;
      }
    }
  }
}
