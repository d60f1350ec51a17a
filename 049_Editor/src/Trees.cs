/*
 * Sorts studies into indicator, strategy and function lists, and merges such lists across several
 * import files for a checked list view. StudyGroup.Load clears its three lists and refills them,
 * skipping built-in studies and any other type. StudyListLoader reads each file through the
 * importer into its own group, passing the file name as the import result and marking items
 * selected. It then appends every group's lists into its combined lists.
 */
using System.Collections.Generic;
using PowerLanguage.Common;
using PowerLanguage.Server;
using System.Windows.Forms;

internal class StudyGroup {
  /// <summary>
  /// Set only by the ImportedStudies overload; the array overload leaves it unchanged, so those
  /// items get null or whatever was set last.
  /// </summary>
  private ImportedStudies importedStudies;
  
  private readonly List<TechItem> indicators = new List<TechItem>();
  private readonly List<TechItem> systemStudies = new List<TechItem>();
  private readonly List<TechItem> modules = new List<TechItem>();
    
  public void Load(ImportedStudies e, string importResult, bool selected) {
      importedStudies = e;
    Load(importedStudies.Studies, importResult, selected);
  }

  public void Load(IStudy[] studies, bool selected) {
    Load(studies, string.Empty, selected);
  }

  /// <summary>
  /// Each call replaces all three lists, and every item shares the same import result, selection
  /// flag and importedStudies value.
  /// </summary>
  private void Load(IStudy[] studies, string importResult, bool selected) {
    indicators.Clear();
    systemStudies.Clear();
    modules.Clear();

    foreach(IStudy study in studies) {
      if (study.BuiltIn) 
        continue;

      // Functions become modules and strategies become system studies; a type outside the three is
      // dropped without error.
      if (StudyType.Function == study.Type)
        modules.Add(new TechItem(study, importResult, selected, importedStudies));
      else if (study.Type == StudyType.Strategy)
        systemStudies.Add(new TechItem(study, importResult, selected, importedStudies));
      else if (StudyType.Indicator == study.Type)
        indicators.Add(new TechItem(study, importResult, selected, importedStudies));
    }
  }

  public List<TechItem> Indicators {
    get { return indicators; }
  }

  public List<TechItem> SystemStudies {
    get { return systemStudies; }
  }

  public List<TechItem> Modules {
    get { return modules; }
  }
}

internal sealed class StudyListLoader: TechConfigurator {
    private readonly Dictionary<string, StudyGroup> importStorages = new Dictionary<string, StudyGroup>();
    private readonly List<TechItem> indicatorsStorage = new List<TechItem>();
    private readonly List<TechItem> systemStudiesStorage = new List<TechItem>();
    private readonly List<TechItem> modulesStorage = new List<TechItem>();

    public StudyListLoader() {}

    /// <summary>
    /// Everything is cleared first; a repeated file name makes Dictionary.Add throw, leaving
    /// importStorages partly filled and the combined lists empty.
    /// </summary>
    public void LoadFromPaths(string[] filenames, ITechniquesImporter importer) {
        importStorages.Clear();
        indicatorsStorage.Clear();
        systemStudiesStorage.Clear();
        modulesStorage.Clear();

        foreach(string filename in filenames) {
            StudyGroup group = new StudyGroup();
            group.Load(importer.Read(filename), filename, true);
            importStorages.Add(filename, group);
        }

        // The combined lists are filled only after all files load; within a list, items follow the
        // order in which the dictionary enumerates the groups.
        CollectIndicators();
        CollectSystemStudies();
        CollectModules();
    }

    public List<TechItem> Indicators {
        get { return indicatorsStorage; }
    } 

    public List<TechItem> SystemStudies {
        get { return systemStudiesStorage; }
    } 

    public List<TechItem> Modules {
        get { return modulesStorage; }
    } 

    /// <summary>
    /// Widths are fractions of the list width, so 400 px gives 100, 80 and 200, leaving 5% unused.
    /// </summary>
    public void InitColumns(ListView listView) {
      int width = listView.Width;
      listView.Columns.AddRange(new[] { 
                             new ColumnHeader { Text = TechStatistics.CaptionsName, Width = (int)(width * 0.25) }, 
                             new ColumnHeader { Text = TechStatistics.CaptionsType, Width = (int)(width * 0.20)},
                             new ColumnHeader { Text = TechStatistics.CaptionsResult, Width = (int)(width * 0.50) }
                           });
    }

    public ListViewItem CreateItem(TechItem item) {
        // These three columns match InitColumns; the third shows the item's ImportResults instead
        // of a compiled flag or a date.
        ListViewItem result = new ListViewItem(new[] {
                                                  item.ImportingStudy.Name, 
                                                  item.ImportingStudy.Type.ToString(), 
                                                  item.ImportResults 
                                                }) ;
        result.Tag = new TechListItemTag(GetBaseNode(item), item);
        result.Checked = item.Selected;
        result.ImageIndex = UiHelper.GetStudyKindCode(item.ImportingStudy);
        return result;
    }

    public object GetBaseNode(TechItem item) {
      // Unlike the server group, the base node wraps the study, its ImportedStudies and its result
      // in an ImportCandidate.
      return new DiffImportPresenter.ImportCandidate(item.ImportingStudy, item.ImportedStudies, item.ImportResults);
    }

    public string InitialStateCaption {
      get { return TechStatistics.CaptionImportRestore; }
    }

    public string AdditionalStateCaption {
      get { return TechStatistics.CaptionImportRestoreInfoCaption; }
    }
     
    private void CollectIndicators() {
        foreach (StudyGroup group in importStorages.Values)
            indicatorsStorage.AddRange(group.Indicators);
    } 
    
    private void CollectSystemStudies() {
        foreach (StudyGroup group in importStorages.Values)
            systemStudiesStorage.AddRange(group.SystemStudies);   
    } 

    private void CollectModules() {
        foreach (StudyGroup group in importStorages.Values)
            modulesStorage.AddRange(group.Modules);               
    } 
}
