/*
 * Exercises the study editor's parts one by one, each test building the real objects and controls
 * it needs and driving them directly. NewStudy is the shared helper that makes C# studies, taking
 * the function path of the factory for functions and the plain path for other kinds. Private
 * fields and methods are reached by reflection where a test has to put state in place or call a
 * handler that has no public entry, through SetField or GetField and GetMethod calls. The one test
 * that changes the process-wide default language puts it back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using PowerLanguage.Common;
using PowerLanguage.Editor.navigator;
using PowerLanguage.Editor.persist;
using PowerLanguage.Editor.windows;
using PowerLanguage.Editor.windows.Exchange;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace Editor.Tests
{
    public class EditorTests
    {
        private static IStudy NewStudy(string name, StudyType type)
        {
            StudyFactoryBase factory = StudyFactory.Get(StudyLanguage.CS);
            // Functions go through CreateF, which also takes a flag and a return type, here
            // double; indicators and strategies go through Create with the ID alone.
            return type == StudyType.Function ? factory.CreateF(new StudyID(name, type), true, typeof(double)) : factory.Create(new StudyID(name, type));
        }

        [Fact]
        public void LayoutAndOpenStudiesAreSavedAndReadBack()
        {
            // The window rectangle, state and dock layout bytes are set to values a default
            // GUIData would not have, so the round trip shows each one was written and read.
            var data = new GUIData { main_form_rect = new Rectangle(10, 20, 800, 600), window_state = FormWindowState.Maximized, dock_layout = new byte[] { 1, 2, 3 } };
            var stream = new MemoryStream();
            // open_studies is itself a separate BinaryFormatter stream of a StudyID list, nested
            // inside the settings blob, so it is encoded here and decoded again after the round
            // trip.
            new BinaryFormatter().Serialize(stream, new List<StudyID> { new StudyID("MyAvg", StudyType.Function) });
            data.open_studies = stream.ToArray();

            var store = new GuiSettingsStore();
            store.SetData(GuiSettingsStore.Serialize(data));
            store.Save();
            // A second store that only calls Load has to see what the first one saved, so the
            // check covers Save and Load and not just the first store's memory.
            var reread = new GuiSettingsStore();
            reread.Load();
            GUIData back = GuiSettingsStore.Deserialize(reread.GetData());

            Assert.Equal(data.main_form_rect, back.main_form_rect);
            Assert.Equal(FormWindowState.Maximized, back.window_state);
            Assert.Equal(new byte[] { 1, 2, 3 }, back.dock_layout);
            // The nested list is read with the same formatter that wrote it; Single also checks
            // that exactly one ID came back.
            var ids = (List<StudyID>)new BinaryFormatter().Deserialize(new MemoryStream(back.open_studies));
            Assert.Equal(new StudyID("MyAvg", StudyType.Function), ids.Single());
        }

        [Fact]
        public void EditorSettingsOfEachLanguageRoundTripAndOldSingleBlockGoesToPowerLanguage()
        {
            var settings = new EditorSettingsStorageColl(null);
            // Only the C# storage is changed; the values are set and saved into it before the
            // whole collection is serialized.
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
            // GetStorage gives one language's own block, which is not the per-language array, so
            // loading it alone takes the old single-block path.
            old.LoadAll(cs.GetStorage());
            Assert.Equal("Courier", old.GetStorage(StudyLanguage.PowerLanguage).FontName);
        }

        [Fact]
        public void NavigatorNodeKindsMapToStudyTypesAndFoldersHaveNone()
        {
            // Each of the three study kinds maps to a navigator node kind and back to itself; a
            // Folder node has no study kind and throws UnknownStudyTypeException.
            foreach (StudyType type in new[] { StudyType.Function, StudyType.Indicator, StudyType.Strategy })
                Assert.Equal(type, StudiesNode.ModelType2TechniqueType(StudiesNode.TechniqueType2ModelType(type)));
            Assert.Throws<UnknownStudyTypeException>(() => StudiesNode.ModelType2TechniqueType(StudiesNode.ModelType.Folder));
        }

        [Fact]
        public void RenamingAFunctionReplacesOnlyItsWholeName()
        {
            // MyAvgFast keeps its name because MyAvg is only part of a longer identifier, while
            // the name inside the string literal is replaced like any other whole occurrence.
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

            // With only the middle kind flag set, the cache holds two rows, the two indicators
            // among the four studies.
            cache.ReloadCache(false, true, false);
            Assert.Equal(2, cache.GetCacheSize());
            // Checking all marks the rows then cached; after reloading with all three flags the
            // checked count is still two, and the selected elements are the two indicators.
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
                // Sorting by column 0 orders the names A_Ind, B_Ind, Fn, Sig, so A_Ind comes
                // first.
                comparer.SetSortColumn(0);
                rows.Sort(comparer);
                Assert.Equal("A_Ind", rows[0].Text);
                // Setting the same column again reverses the order, so Sig, the last name
                // ascending, now comes first.
                comparer.SetSortColumn(0);
                rows.Sort(comparer);
                Assert.Equal("Sig", rows[0].Text);
            }
        }

        [Fact]
        public void MenuCommandsGoToTheMainFormOrTheActiveEditor()
        {
            // GuiManager holds the active document, which is where editor commands go; SetActive
            // below is what gives them a target.
            var documents = new GuiManager();
            var main = new MainFormCommands(null);
            var binder = new MenuCommandBinder(documents, main, new MenuStrip());
            var selectAll = new ToolStripMenuItem();
            var open = new ToolStripMenuItem();
            binder.Bind(selectAll, EditorCommand.SelectAll);
            binder.Bind(open, EditorCommand.OpenTechnique);

            // UpdateStates sets each bound item's Enabled from whoever handles its command at that
            // moment.
            binder.UpdateStates();
            Assert.False(selectAll.Enabled);   // no editor is active
            Assert.True(open.Enabled);         // the main form opens studies itself

            using (var editor = new AbcEditor(null, NewStudy("Ind1", StudyType.Indicator), null))
            {
                editor.SyntaxEditor.Document.Text = "abc";
                documents.SetActive(editor);
                binder.UpdateStates();
                Assert.True(selectAll.Enabled);
                // Select all and then delete: with all three characters selected, Delete leaves
                // the text empty, which shows that both commands reached the editor.
                binder.Run(EditorCommand.SelectAll);
                binder.Run(EditorCommand.Delete);
                Assert.Equal(string.Empty, editor.SyntaxEditor.Document.Text);
            }
        }
    

        [Fact]
        public void ConflictDialogKeepsOneCheckedCandidate()
        {
            // Both candidates carry the same study ID from different files, which is what puts
            // them into one conflict group.
            var group = new DiffImportPresenter.StudyGroup(new StudyID("Ind1", StudyType.Indicator));
            var first = new DiffImportPresenter.ImportCandidate(NewStudy("Ind1", StudyType.Indicator), null, "a.pln");
            var second = new DiffImportPresenter.ImportCandidate(NewStudy("Ind1", StudyType.Indicator), null, "b.pln");
            group.Add(first);
            group.Add(second);
            using (var form = new ConflictResolutionForm(group))
            {
                form.Show();
                ListView list = form.Controls.OfType<ListView>().Single();
                // The second row is checked first and then the first one; the later check clears
                // the earlier, so only row 0, the first candidate, stays checked.
                list.Items[1].Checked = true;
                list.Items[0].Checked = true;
                Assert.Same(first, form.GetCheckedItem());
                Assert.Equal(1, list.Items.Cast<ListViewItem>().Count(i => i.Checked));
            }
        }
    

        [Fact]
        public void OverwritingTwiceInTheCompareWindowImportsOneVersionAndGoesToTheNextStudy()
        {
            var presenter = new DiffImportPresenter(true);
            // The presenter's private groups list is read by reflection and filled with the two
            // groups built below.
            var groups = (List<DiffImportPresenter.StudyGroup>)typeof(DiffImportPresenter).GetField("groups", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(presenter);
            // Exists and ExistingText give each group a server version for the first overwrite to
            // compare against.
            var first = new DiffImportPresenter.StudyGroup(new StudyID("Ind1", StudyType.Indicator)) { Exists = true, ExistingText = "server 1" };
            var a = new DiffImportPresenter.ImportCandidate(NewStudy("Ind1", StudyType.Indicator), null, "a.pln");
            var b = new DiffImportPresenter.ImportCandidate(NewStudy("Ind1", StudyType.Indicator), null, "b.pln");
            first.Add(a);
            first.Add(b);
            var second = new DiffImportPresenter.StudyGroup(new StudyID("Ind2", StudyType.Indicator)) { Exists = true, ExistingText = "server 2" };
            second.Add(new DiffImportPresenter.ImportCandidate(NewStudy("Ind2", StudyType.Indicator), null, "c.pln"));
            groups.Add(first);
            groups.Add(second);
            using (var window = new PLImportDiffDialog.DiffWindow())
            {
                // The window is set as the presenter's private diffView, so UserAction shows its
                // comparisons in it.
                typeof(DiffImportPresenter).GetField("diffView", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(presenter, window);
                // Over the server's text, then over the first candidate: the second one is kept.
                presenter.UserAction(PLImportDiffDialog.EAction.OverwriteCompare);
                presenter.UserAction(PLImportDiffDialog.EAction.OverwriteCompare);
                var accepted = (List<DiffImportPresenter.ImportCandidate>)typeof(DiffImportPresenter).GetField("accepted", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(presenter);
                // Only b ends up accepted, even though a took part in the first overwrite; the
                // window's title has moved on to Ind2, the next group.
                Assert.Same(b, accepted.Single());
                Assert.Equal("Ind2", window.Text);
            }
        }

        [Fact]
        public void StudyEditorsShowAsTabsOfTheMainFormsDockPanel()
        {
            using (var form = new Form { Size = new Size(800, 600) })
            {
                // As MainForm.InitializeComponent makes its panel, and DefaultWindowsLayot and ShowStudyWindow show windows in it.
                var dockPanel = new DockPanel();
                dockPanel.Theme = new VS2005Theme();
                dockPanel.Dock = DockStyle.Fill;
                form.Controls.Add(dockPanel);
                form.Show();
                // An Output window docked at the bottom takes part of the panel, so the document
                // pane does not fill the whole form.
                new DockContent { Text = "Output" }.Show(dockPanel, DockState.DockBottom);
                var editors = new[] { NewStudy("Ind1", StudyType.Indicator), NewStudy("Sig1", StudyType.Strategy) }
                    .Select(study => new AbcEditor(null, study, null) { AllowEndUserDocking = false }).ToList();
                foreach (AbcEditor editor in editors) editor.Show(dockPanel, DockState.Document);
                // DoEvents lets the queued layout and paint messages run before sizes and pixels
                // are read.
                Application.DoEvents();

                AbcEditor shown = editors[1];
                // Both editors land in one document pane, and the last one shown is its active
                // content.
                Assert.Same(editors[0].Pane, shown.Pane);
                Assert.Same(shown, shown.Pane.ActiveContent);
                Control tabs = shown.Pane.TabStripControl;
                Assert.True(tabs.Height > 0);
                using (var image = new Bitmap(tabs.Width, tabs.Height))
                {
                    tabs.DrawToBitmap(image, new Rectangle(Point.Empty, tabs.Size));
                    // The reference colour is read one strip height in from the right end, at
                    // mid-height; a 600 by 24 strip, for example, is sampled at (575, 12).
                    Color background = image.GetPixel(tabs.Width - 1 - tabs.Height, tabs.Height / 2);
                    // Any of the first 80 pixels along that middle row that differs from it counts
                    // as ink; a strip drawn without tab text would give zero.
                    int ink = Enumerable.Range(0, 80).Count(x => image.GetPixel(x, tabs.Height / 2) != background);
                    Assert.True(ink > 0, "the tab texts are drawn");
                }
                // The editor's text box fills the editor below the tabs.
                Assert.Equal(shown.ClientSize, shown.SyntaxEditor.Controls[0].Size);
                Assert.Equal(tabs.Bottom, shown.Top);
            }
        }

        [Fact]
        public void TheCaretGoesToTheErrorsLineAndUndoneEditsAreRedone()
        {
            using (var editor = new AbcEditor(null, NewStudy("Ind1", StudyType.Indicator), null))
            {
                SyntaxEditor code = editor.SyntaxEditor;
                code.Document.Text = "line 1\nline 2\nline 3 has the error";
                var box = (TextBox)code.Controls[0];

                // As MainForm.ShowCompileError puts the caret on line 3, column 8 of the server's error.
                code.Caret.Offset = code.Document.PositionToOffset(new DocumentPosition(3 - 1, 8 - 1));
                // The text box shows each line break as \r\n, so the same caret sits at selection
                // start 23 there, two characters later than in the document.
                Assert.Equal("line 1\r\nline 2\r\nline 3 ", box.Text.Substring(0, box.SelectionStart));
                Assert.Equal(code.Document.Text.IndexOf("has"), code.Caret.Offset);

                // Typing into the box reaches the document and its undo history; a new edit leaves
                // nothing to redo.
                box.SelectedText = "X";
                Assert.Equal("line 1\nline 2\nline 3 Xhas the error", code.Document.Text);
                Assert.False(editor.CanExecute(EditorCommand.Redo));
                editor.Execute(EditorCommand.Undo);
                Assert.Equal("line 1\nline 2\nline 3 has the error", code.Document.Text);
                Assert.True(editor.CanExecute(EditorCommand.Redo));
                editor.Execute(EditorCommand.Redo);
                Assert.Equal("line 1\nline 2\nline 3 Xhas the error", code.Document.Text);
                // After the redo the history has no further step, so Redo is off again.
                Assert.False(editor.CanExecute(EditorCommand.Redo));
            }
        }

        [Fact]
        public void EachOfferedLanguageCreatesStudies()
        {
            // The indicator below is made with the editor's default language yet must come out in
            // the selected one, so choosing an item changes that default; the value is saved here
            // and put back in finally.
            StudyLanguage before = LanguageSettings.GetDefaultLanguage();
            try
            {
                using (var languages = new ComboBox())
                {
                    // The list is filled for functions; every item it offers must then work for
                    // both functions and indicators.
                    StudyLanguageItem.FillLanguages(languages, StudyType.Function);
                    Assert.NotEmpty(languages.Items);
                    foreach (object item in languages.Items)
                    {
                        languages.SelectedItem = item;
                        StudyLanguage language = StudyLanguageItem.GetSelectedLanguage(languages);
                        // As MainForm.CreateFunctionStudy and CreateStudy make them.
                        IStudy function = StudyFactory.Get(language).CreateF(language, new StudyID("Fn" + language, StudyType.Function), true, typeof(double));
                        IStudy indicator = StudyFactory.Get(EditorLanguage.GetDefault()).Create(new StudyID("Ind" + language, StudyType.Indicator));
                        Assert.Equal(language, function.Language);
                        Assert.Equal(language, indicator.Language);
                    }
                }
            }
            finally
            {
                LanguageSettings.SetDefaultLanguage(before);
            }
        }

        [Fact]
        public void OnlyTheImportDialogOffersToCompareTheSources()
        {
            var group = new ServerStudyGroup();
            group.Load(new[] { NewStudy("Ind1", StudyType.Indicator) }, false);
            using (var import = new ExchangeDialog<DiffImportPresenter.ImportCandidate>(new StudyListLoader()))
            using (var export = new ExchangeDialog<IStudy>(group))
            {
                import.Show();
                export.Show();
                // Find with true searches nested controls, since the checkbox can sit inside a
                // container of the form.
                var compare = (CheckBox)import.Controls.Find("checkCompareSource", true).Single();
                Assert.True(compare.Visible);
                compare.Checked = true;
                Assert.True(import.CompareSource);
                Assert.False(export.Controls.Find("checkCompareSource", true).Single().Visible);
            }
        }

        [Fact]
        public void AStudyChangedOnTheServerReloadsInItsOpenEditor()
        {
            // The main form as its constructor joins its editors, without the study server it can't reach here.
            var form = (MainForm)FormatterServices.GetUninitializedObject(typeof(MainForm));
            // An object made by GetUninitializedObject is still finalizable; suppressing that
            // keeps its finalizer from running later on a form whose constructor never ran.
            GC.SuppressFinalize(form);
            var editors = new EditorManager(form);
            SetField(form, "editors", editors);
            SetField(form, "editorSettings", new EditorSettingsStorageColl(editors));
            // The form's private StudyChanged method is bound as a TStudyChanged delegate, so the
            // test calls it as the server callback would.
            var handler = (TStudyChanged)Delegate.CreateDelegate(typeof(TStudyChanged), form, "StudyChanged");

            IStudy study = NewStudy("Ind1", StudyType.Indicator);
            using (var editor = new AbcEditor(null, study, null))
            {
                // The editor is registered with the manager that the form now holds, which is how
                // the handler reaches it.
                editors.OpenTechStudy(editor);
                // The clone keeps the study's ID, so the change is matched to the open editor.
                IStudy changed = study.Clone(study.ID);
                changed.Text = "// changed by another client";
                // What the server core sends for a change (ChangeStudies), and 003's proxy passes on.
                handler(new[] { changed }, EStudyChangeAttributes.ESCA_RECREATE_GRAPH_OBJECTS);
                Assert.Equal(changed.Text, editor.SyntaxEditor.Document.Text);

                // Unsaved edits are kept.
                editor.SyntaxEditor.Document.Text = "// my edit";
                handler(new[] { study }, EStudyChangeAttributes.ESCA_RECREATE_GRAPH_OBJECTS);
                Assert.Equal("// my edit", editor.SyntaxEditor.Document.Text);
            }
        }

        /// <summary>
        /// Sets a private instance field declared on the target's own runtime type; GetField does
        /// not return private fields of base classes this way.
        /// </summary>
        private static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        [Fact]
        public void OnlyAGuidArgumentNamesTheStartUpEvent()
        {
            var getHandle = typeof(Launcher).GetMethod("GetHandle", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            // A file name is not a GUID, so no event handle is made; an empty argument list gives
            // none either.
            Assert.Null(getHandle.Invoke(null, new object[] { new[] { "study.pln" } }));
            Assert.Null(getHandle.Invoke(null, new object[] { new string[0] }));
            // A new GUID is used each run; the returned handle is disposed by the using block.
            using (var handle = (System.Threading.EventWaitHandle)getHandle.Invoke(null, new object[] { new[] { Guid.NewGuid().ToString() } }))
                Assert.NotNull(handle);
        }
    }
}
