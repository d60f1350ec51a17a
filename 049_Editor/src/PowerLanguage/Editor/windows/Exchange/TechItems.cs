// The rows of the import/export dialog: a study with its import result and check mark, the
// sources of rows (server studies, or studies read from files), and the filtered row cache.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PowerLanguage.Common;
using PowerLanguage.Server;

internal sealed class TechItem
{
    public TechItem(IStudy study, string importResults, bool selected, ImportedStudies importedStudies)
    {
        ImportingStudy = study;
        ImportResults = importResults;
        Selected = selected;
        ImportedStudies = importedStudies;
    }

    public IStudy ImportingStudy { get; private set; }
    public string ImportResults { get; private set; }
    public ImportedStudies ImportedStudies { get; private set; }
    public bool Selected { get; set; }

    /// <summary>What the dialog hands back for this row (its configurator's base node).</summary>
    public object Value { get; set; }
}

/// <summary>A source of dialog rows by kind of study.</summary>
internal interface TechConfigurator
{
    List<TechItem> Indicators { get; }
    List<TechItem> SystemStudies { get; }
    List<TechItem> Modules { get; }
    void InitColumns(ListView listView);
    ListViewItem CreateItem(TechItem item);
    object GetBaseNode(TechItem item);
    string InitialStateCaption { get; }
    string AdditionalStateCaption { get; }
}

/// <summary>A source that offers protection (obfuscation) of exported code.</summary>
internal interface ProtectionConfigurator
{
    List<string> ServerItems { get; }
}

internal interface IExchangeHost
{
    int CompareByLastChangeTime(object obj1, object obj2);
}

/// <summary>The rows of the kinds the dialog's filters show.</summary>
internal sealed class TechCache
{
    private readonly TechConfigurator configurator;
    private readonly List<TechItem> visible = new List<TechItem>();

    public TechCache(TechConfigurator configurator)
    {
        this.configurator = configurator;
        ReloadCache(true, true, true);
    }

    private IEnumerable<TechItem> All => configurator.SystemStudies.Concat(configurator.Indicators).Concat(configurator.Modules);

    public void ReloadCache(bool strategies, bool indicators, bool functions)
    {
        visible.Clear();
        if (strategies) visible.AddRange(configurator.SystemStudies);
        if (indicators) visible.AddRange(configurator.Indicators);
        if (functions) visible.AddRange(configurator.Modules);
    }

    public int GetCacheSize() { return visible.Count; }

    public int GetCheckedStrategiesCacheSize() { return visible.Count(i => i.Selected); }

    public void CheckAllTechs(bool check) { foreach (TechItem item in visible) item.Selected = check; }

    /// <summary>Checked rows of every kind, shown or not, with the value each hands back.</summary>
    public List<TechItem> GetSelectedElements()
    {
        List<TechItem> selected = All.Where(i => i.Selected).ToList();
        foreach (TechItem item in selected) item.Value = configurator.GetBaseNode(item);
        return selected;
    }

    public List<ListViewItem> FormListCache() { return visible.ConvertAll(configurator.CreateItem); }
}

/// <summary>Sorts rows by a column; a second click on it reverses the order. The last-change
/// column sorts by time.</summary>
internal sealed class TechItemComparer : IComparer<ListViewItem>
{
    private const int LastChangeColumn = 3;
    private readonly IExchangeHost host;
    private int column = -1;
    private bool descending;

    public TechItemComparer(IExchangeHost host) { this.host = host; }

    public void SetSortColumn(int newColumn)
    {
        descending = newColumn == column && !descending;
        column = newColumn;
    }

    public int Compare(ListViewItem x, ListViewItem y)
    {
        int result = column == LastChangeColumn && x.SubItems.Count > column
            ? host.CompareByLastChangeTime(x.Tag, y.Tag)
            : string.Compare(x.SubItems[Math.Max(column, 0)].Text, y.SubItems[Math.Max(column, 0)].Text, StringComparison.CurrentCulture);
        return descending ? -result : result;
    }
}
