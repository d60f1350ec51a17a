using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using PowerLanguage.Common;
using PowerLanguage.Editor.navigator;
using PowerLanguage.Editor.persist;
using PowerLanguage.Editor.windows;
using Xunit;

namespace Editor.Tests
{
    public class EditorTests
    {
        private static IStudy NewStudy(string name, StudyType type)
        {
            StudyFactoryBase factory = StudyFactory.Get(StudyLanguage.CS);
            return type == StudyType.Function ? factory.CreateF(new StudyID(name, type), true, typeof(double)) : factory.Create(new StudyID(name, type));
        }

        [Fact]
        public void LayoutAndOpenStudiesAreSavedAndReadBack()
        {
            var data = new GUIData { main_form_rect = new Rectangle(10, 20, 800, 600), window_state = FormWindowState.Maximized, dock_layout = new byte[] { 1, 2, 3 } };
            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, new List<StudyID> { new StudyID("MyAvg", StudyType.Function) });
            data.open_studies = stream.ToArray();

            var store = new GuiSettingsStore();
            store.SetData(GuiSettingsStore.Serialize(data));
            store.Save();
            var reread = new GuiSettingsStore();
            reread.Load();
            GUIData back = GuiSettingsStore.Deserialize(reread.GetData());

            Assert.Equal(data.main_form_rect, back.main_form_rect);
            Assert.Equal(FormWindowState.Maximized, back.window_state);
            Assert.Equal(new byte[] { 1, 2, 3 }, back.dock_layout);
            var ids = (List<StudyID>)new BinaryFormatter().Deserialize(new MemoryStream(back.open_studies));
            Assert.Equal(new StudyID("MyAvg", StudyType.Function), ids.Single());
        }

        [Fact]
        public void EditorSettingsOfEachLanguageRoundTripAndOldSingleBlockGoesToPowerLanguage()
        {
            var settings = new EditorSettingsStorageColl(null);
            EditorSettingsStorage cs = settings.GetStorage(StudyLanguage.CS);
            cs.FontName = "Courier";
            cs.FontSize = 14f;
            cs.Save();
            byte[] saved = settings.SerializeAll();

            var loaded = new EditorSettingsStorageColl(null);
            loaded.LoadAll(saved);
            Assert.Equal("Courier", loaded.GetStorage(StudyLanguage.CS).FontName);
            Assert.Equal(14f, loaded.GetStorage(StudyLanguage.CS).FontSize);

            // A block that is not the per-language array is the old single setting of PowerLanguage.
            var old = new EditorSettingsStorageColl(null);
            old.LoadAll(cs.GetStorage());
            Assert.Equal("Courier", old.GetStorage(StudyLanguage.PowerLanguage).FontName);
        }

        [Fact]
        public void NavigatorNodeKindsMapToStudyTypesAndFoldersHaveNone()
        {
            foreach (StudyType type in new[] { StudyType.Function, StudyType.Indicator, StudyType.Strategy })
                Assert.Equal(type, StudiesNode.ModelType2TechniqueType(StudiesNode.TechniqueType2ModelType(type)));
            Assert.Throws<UnknownStudyTypeException>(() => StudiesNode.ModelType2TechniqueType(StudiesNode.ModelType.Folder));
        }

        [Fact]
        public void RenamingAFunctionReplacesOnlyItsWholeName()
        {
            string code = "double x = MyAvg.Value; var y = MyAvgFast(); string s = \"MyAvg\";";
            Assert.Equal("double x = NewAvg.Value; var y = MyAvgFast(); string s = \"NewAvg\";",
                StringReplacer.ReplaceName(code, "MyAvg", "NewAvg"));
        }

        [Fact]
        public void ExportRowsFollowTheKindFiltersAndSortByColumn()
        {
            var group = new ServerStudyGroup();
            group.Load(new[] { NewStudy("B_Ind", StudyType.Indicator), NewStudy("A_Ind", StudyType.Indicator), NewStudy("Sig", StudyType.Strategy), NewStudy("Fn", StudyType.Function) }, false);
            var cache = new TechCache(group);

            cache.ReloadCache(false, true, false);
            Assert.Equal(2, cache.GetCacheSize());
            cache.CheckAllTechs(true);
            cache.ReloadCache(true, true, true);
            Assert.Equal(2, cache.GetCheckedStrategiesCacheSize());
            // Checked rows are handed back with their study, hidden or not.
            Assert.Equal(new[] { "A_Ind", "B_Ind" }, cache.GetSelectedElements().Select(i => ((IStudy)i.Value).Name).OrderBy(n => n));

            using (var list = new ListView())
            {
                group.InitColumns(list);
                List<ListViewItem> rows = cache.FormListCache();
                var comparer = new TechItemComparer(null);
                comparer.SetSortColumn(0);
                rows.Sort(comparer);
                Assert.Equal("A_Ind", rows[0].Text);
                comparer.SetSortColumn(0);
                rows.Sort(comparer);
                Assert.Equal("Sig", rows[0].Text);
            }
        }

        [Fact]
        public void MenuCommandsGoToTheMainFormOrTheActiveEditor()
        {
            var documents = new GuiManager();
            var main = new MainFormCommands(null);
            var binder = new MenuCommandBinder(documents, main, new MenuStrip());
            var selectAll = new ToolStripMenuItem();
            var open = new ToolStripMenuItem();
            binder.Bind(selectAll, EditorCommand.SelectAll);
            binder.Bind(open, EditorCommand.OpenTechnique);

            binder.UpdateStates();
            Assert.False(selectAll.Enabled);   // no editor is active
            Assert.True(open.Enabled);         // the main form opens studies itself

            using (var editor = new AbcEditor(null, NewStudy("Ind1", StudyType.Indicator), null))
            {
                editor.SyntaxEditor.Document.Text = "abc";
                documents.SetActive(editor);
                binder.UpdateStates();
                Assert.True(selectAll.Enabled);
                binder.Run(EditorCommand.SelectAll);
                binder.Run(EditorCommand.Delete);
                Assert.Equal(string.Empty, editor.SyntaxEditor.Document.Text);
            }
        }
    

        [Fact]
        public void ConflictDialogKeepsOneCheckedCandidate()
        {
            var group = new DiffImportPresenter.StudyGroup(new StudyID("Ind1", StudyType.Indicator));
            var first = new DiffImportPresenter.ImportCandidate(NewStudy("Ind1", StudyType.Indicator), null, "a.pln");
            var second = new DiffImportPresenter.ImportCandidate(NewStudy("Ind1", StudyType.Indicator), null, "b.pln");
            group.Add(first);
            group.Add(second);
            using (var form = new ConflictResolutionForm(group))
            {
                form.Show();
                ListView list = form.Controls.OfType<ListView>().Single();
                list.Items[1].Checked = true;
                list.Items[0].Checked = true;
                Assert.Same(first, form.GetCheckedItem());
                Assert.Equal(1, list.Items.Cast<ListViewItem>().Count(i => i.Checked));
            }
        }
    

        [Fact]
        public void OnlyAGuidArgumentNamesTheStartUpEvent()
        {
            var getHandle = typeof(Launcher).GetMethod("GetHandle", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            Assert.Null(getHandle.Invoke(null, new object[] { new[] { "study.pln" } }));
            Assert.Null(getHandle.Invoke(null, new object[] { new string[0] }));
            using (var handle = (System.Threading.EventWaitHandle)getHandle.Invoke(null, new object[] { new[] { Guid.NewGuid().ToString() } }))
                Assert.NotNull(handle);
        }
    }
}
