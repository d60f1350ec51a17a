using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PowerLanguage.Server;


internal sealed class ServerStudyGroup: StudyGroup, TechConfigurator, ProtectionConfigurator {
    private List<string> obfuscatorsList;

    public  ServerStudyGroup() {}

    public void LoadServer(ServerProxy serverProxy) {
        Load(serverProxy.Studies, false);
        this.obfuscatorsList = serverProxy.Obfuscators;
    }

    public void InitColumns(ListView listView) {
        UiHelper.AddStudyColumns(listView);
    }

    public ListViewItem CreateItem(TechItem item) {
        // Column order matches AddStudyColumns: name, type, compiled caption, and LastModify taken
        // as UTC and shown in local time.
        ListViewItem listViewItem = new ListViewItem(new[] {
                                                 item.ImportingStudy.Name, 
                                                 item.ImportingStudy.Type.ToString(),                                                      
                                                item.ImportingStudy.Compiled ? TechStatistics.CaptionCompiled : TechStatistics.CaptionNotCompiled,
                                                 DateTime.SpecifyKind(item.ImportingStudy.LastModify, DateTimeKind.Utc).ToLocalTime().ToString()
                                                 }) ;

        listViewItem.Tag = new TechListItemTag(GetBaseNode(item), item);
        listViewItem.Checked = item.Selected;
        listViewItem.ImageIndex = UiHelper.GetStudyKindCode(item.ImportingStudy);
        return listViewItem;
    }

    public object GetBaseNode(TechItem item) {
      return item.ImportingStudy;
    }

    public string InitialStateCaption {
        get { return TechStatistics.CaptionImportResults; } 
    }

    public string AdditionalStateCaption {
        get { return TechStatistics.CaptionImportInProject; }
    }

    public List<string> ServerItems {
        get { return obfuscatorsList; }
    }
}
