/*
 * Holds shared WinForms helpers for the editor: UI culture setup, closing and disposing through a
 * ref so that the caller's variable is cleared, syntax-editor parsing setup, mapping order
 * actions, building study list rows and columns, renaming a study inside source text, and picking
 * a study image index.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using PowerLanguage;
using PowerLanguage.Common;
using PropObjectsInterop;
using IStudy = PowerLanguage.Common.IStudy;


internal static class UiHelper {
    
  public static void ApplyAppCulture()
  {
      Thread.CurrentThread.CurrentUICulture = Application.CurrentCulture;
  }

  /// <summary>
  /// Closes, then disposes and sets the caller's variable to null; a null form is ignored.
  /// </summary>
  public static void CloseForm<T>(ref T form) where T : Form 
  {
    if (form == null)
      return;
    form.Close();
    DisposeAndClear(ref form);
  }

  /// <summary>
  /// ReferenceEquals sidesteps overloaded ==; a value type never tests as null, so it is disposed
  /// and reset to default.
  /// </summary>
  public static void DisposeAndClear<T>(ref T obj) where T : IDisposable {
    if (ReferenceEquals(obj, null))
      return;
    obj.Dispose();
    obj = default(T);
  }

  public static void ConfigureEditor(ActiproSoftware.SyntaxEditor.Document document) {
    document.Outlining.Mode = OutliningMode.Automatic;
    document.SemanticParsingEnabled = true;
    document.LexicalParsingEnabled = true;
  }

  /// <summary>
  /// The int is cast without a range check, so an undefined value reaches the default case and
  /// throws UnknownActionException.
  /// </summary>
  public static EMCOrderType ToEmcOrderType(int orderActionEnum) {
      return ToEmcOrderType((EOrderAction) orderActionEnum);
  } 

  public static EMCOrderType ToEmcOrderType(EOrderAction orderActionEnum) {
    switch(orderActionEnum) {
      case EOrderAction.Buy:
        return EMCOrderType.eBuy;
      case EOrderAction.SellShort:
        return EMCOrderType.eSellShort; 
      case EOrderAction.BuyToCover:
        return EMCOrderType.eBuyToCover; 
      case EOrderAction.Sell:
        return EMCOrderType.eSell; 
      default:
        throw new UnknownActionException();
    }
  }

  public static void AddStudyItems(IStudy e, ICollection<ListViewItem> listViewItems) {
    AddStudyItem(e, string.Empty, listViewItems);
  }

  public static void AddStudyItem(IStudy e, string importResult, ICollection<ListViewItem> listViewItems) {
    // The row's tag is the study itself, the compiled column is blank instead of a not-compiled
    // caption, and the date is UTC converted to local time in the current culture.
    ListViewItem listViewItem = new ListViewItem(new[] { e.Name, e.Type.ToString(), e.Compiled ? TechStatistics.CaptionCompiled : string.Empty, DateTime.SpecifyKind(e.LastModify, DateTimeKind.Utc).ToLocalTime().ToString(CultureInfo.CurrentCulture) }) { Tag = e };
    
    listViewItems.Add(listViewItem);
  }

  public static void AddStudyColumns(ListView listView) {
    int width = listView.Width;
    // Widths are 45, 10, 14 and 24 percent of the list width; for example, 500 px gives 225, 50,
    // 70 and 120.
    listView.Columns.AddRange(new[] {
        new ColumnHeader {Text = TechStatistics.CaptionsName, Width = (int)(width * 0.45)},
        new ColumnHeader {Text = TechStatistics.CaptionsType, Width = (int)(width * 0.1)},
        new ColumnHeader {Text = TechStatistics.CaptionsCompiled, Width = (int)(width * 0.14), TextAlign = HorizontalAlignment.Center},
        new ColumnHeader {Text = TechStatistics.CaptionsLastModify, Width = (int)(width * 0.24)}
        });
  }

  public static void AddCompactStudyColumns(ListView listView) {
    int width = listView.Width;
    listView.Columns.AddRange(new[] {
        new ColumnHeader {Text = TechStatistics.CaptionsName, Width = (int)(width * 0.42)},
        new ColumnHeader {Text = TechStatistics.CaptionsType, Width = (int)(width * 0.12)},
        new ColumnHeader {Text = TechStatistics.CaptionsCompiled, Width = (int)(width * 0.15), TextAlign = HorizontalAlignment.Center},
        new ColumnHeader {Text = TechStatistics.CaptionsLastModify, Width = (int)(width * 0.24)}
        });
  }

  /// <summary>
  /// Only occurrences of the old name wrapped in BeginStudyMask on both sides match. A match equal
  /// to the name is replaced whole, one equal to the quoted name keeps its quotes, and otherwise
  /// the name is replaced inside the matched text.
  /// </summary>
  public static string ReplaceDelimited(string content, string oldStrategyName, string newStrategyName) {
    MatchEvaluator replaceStrategiesNumber = new MatchEvaluator(delegate(Match m) {
      string value = m.Value;
      if (value == oldStrategyName)
        return newStrategyName;

      return value == "\"" + oldStrategyName + "\"" ? "\"" + newStrategyName + "\"" : value.Replace(oldStrategyName, newStrategyName);
    });
    return Regex.Replace(content, RegularExpressions.BeginStudyMask + oldStrategyName + RegularExpressions.BeginStudyMask, replaceStrategiesNumber);
  }

  /// <summary>
  /// Image index: 0 for user functions, 3 for built-in functions, 1 for strategies and 2 for
  /// indicators; any other type throws.
  /// </summary>
  public static int GetStudyKindCode(IStudy study) {
    switch(study.Type) {
      case StudyType.Function:
        return study.BuiltIn ? 3 : 0;
      case StudyType.Strategy:
        return 1;
      case StudyType.Indicator:
        return 2;
      default:
        throw new UnknownStudyTypeException();
    }
  }
}
