/*
 * Shows a slice of a larger log in an AvalonEdit editor (tEditor), with a line-number editor
 * (tEditorLines) and one extra editor per selected settings column in StackService, all kept
 * row-aligned. Positions are measured in LinePos units, where one log line is 0.01. Wheel,
 * keyboard and drag handlers scroll only by writing LinePos, and new text arrives only when
 * LogsLines is replaced, which makes FillDocument rewrite every editor. The selection is held in a
 * SelectionHelper in the same position units, so it outlives any one slice. Editor selection
 * events write into it, and CheckEditorCaretAndSelection maps it back onto whatever slice is
 * shown, clipping it at the slice edges.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using HistoryBrowserProxy.Converters;
using HistoryBrowserProxy.Model.Logs;
using HistoryBrowserProxy.ViewModel;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Rendering;
using BrineLia;

namespace HistoryBrowserProxy.ViewElements
{
    public partial class TextLogsControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Full list of column settings, both selected and unselected. Setting a new list refills
        /// the document and rebuilds the column editors through OnSettingsViewChanged.
        /// </summary>
        public static readonly DependencyProperty SettingsViewProperty =
            DependencyProperty.Register("SettingsView",
                typeof(ObservableCollection<SelectPropertyHelper>),
                typeof(TextLogsControl),
                new PropertyMetadata(OnSettingsViewChanged));

        public ObservableCollection<SelectPropertyHelper> SettingsView
        {
            get => (ObservableCollection<SelectPropertyHelper>)GetValue(SettingsViewProperty);
            set => SetValue(SettingsViewProperty, value);
        }

        /// <summary>
        /// Runs only for a non-null new list. It hooks the list's CollectionChanged, which handles
        /// reorders, and each item's PropertyChanged, which handles IsSelected toggles. It then
        /// rebuilds the column editors from scratch.
        /// </summary>
        private static void OnSettingsViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextLogsControl item = (TextLogsControl)d;
            if (item != null)
            {
                if (item.SettingsView != null)
                {
                    item.FillDocument();
                    // CollectionChanged fires for inserts and moves in the list. The per-item
                    // handlers below react only to IsSelected changes.
                    item.SettingsView.CollectionChanged += item.SettingsView_CollectionChanged;
                    foreach (SelectPropertyHelper settingsViewItem in item.SettingsView)
                    {
                        settingsViewItem.PropertyChanged += item.SettingsViewItem_PropertyChanged;
                    }

                    item.CheckServiceEditors();
                }
            }
        }

        /// <summary>
        /// The slice of log lines currently shown. Every assignment refills all editors and
        /// reapplies the selection to the new slice.
        /// </summary>
        public static readonly DependencyProperty LogsLinesProperty =
           DependencyProperty.Register("LogsLines",
               typeof(IEnumerable<LineInfo>),
               typeof(TextLogsControl),
               new PropertyMetadata(OnLogsLinesPropertyChanged));

        public IEnumerable<LineInfo> LogsLines
        {
            get => (IEnumerable<LineInfo>)GetValue(LogsLinesProperty);
            set => SetValue(LogsLinesProperty, value);
        }

        private static void OnLogsLinesPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextLogsControl item = (TextLogsControl)d;
            if (item != null)
            {
                item.FillDocument();
            }
        }

        /// <summary>
        /// The metadata default is a single instance shared by all controls, and the change
        /// callback does not run for a default value. OnUpdateSelection is therefore attached only
        /// once a value is actually set.
        /// </summary>
        public static readonly DependencyProperty SelectionProperty =
           DependencyProperty.Register("Selection",
               typeof(SelectionHelper),
               typeof(TextLogsControl),
               new PropertyMetadata(new SelectionHelper(), OnSelectionPropertyChanged));

        public SelectionHelper Selection
        {
            get => (SelectionHelper)GetValue(SelectionProperty);
            set => SetValue(SelectionProperty, value);
        }

        /// <summary>
        /// Moves the UpdateChangesHandle subscription from the old helper to the new one, so only
        /// the current helper drives the editor. It then shows the new selection at once.
        /// </summary>
        private static void OnSelectionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextLogsControl item = (TextLogsControl)d;
            if (item != null)
            {
                if (e.OldValue is SelectionHelper oheml)
                {
                    oheml.UpdateChangesHandle -= item.OnUpdateSelection;
                }
                if (e.NewValue is SelectionHelper nheml)
                {
                    nheml.UpdateChangesHandle += item.OnUpdateSelection;
                }
                item.CheckEditorCaretAndSelection();
            }
        }

        /// <summary>
        /// Number of whole lines that fit in the viewport, written by tEditor_SizeChanged from
        /// Lines. It sets the page size for PageUp/PageDown, for Ctrl+wheel and for the
        /// drag-to-scroll edge.
        /// </summary>
        public static readonly DependencyProperty CountViewLinesProperty =
           DependencyProperty.Register("CountViewLines",
               typeof(int),
               typeof(TextLogsControl),
               new PropertyMetadata(1));

        public int CountViewLines
        {
            get => (int)GetValue(CountViewLinesProperty);
            set => SetValue(CountViewLinesProperty, value);
        }

        /// <summary>
        /// Scroll position of the slice's top in LinePos units. Every writer in this control clamps
        /// it to the range 0 through CountLines.
        /// </summary>
        public static readonly DependencyProperty LinePosProperty =
          DependencyProperty.Register("LinePos",
              typeof(double),
              typeof(TextLogsControl),
              new PropertyMetadata((double)0));

        public double LinePos
        {
            get => (double)GetValue(LinePosProperty);
            set => SetValue(LinePosProperty, value);
        }

        /// <summary>
        /// Set to true only while MoveCaret or ExtendMouseMoveCaretToView writes LinePos. The
        /// finally blocks reset it to false even when the write throws.
        /// </summary>
        public static readonly DependencyProperty IsFillSyncProperty =
         DependencyProperty.Register("IsFillSync",
             typeof(bool),
             typeof(TextLogsControl));

        public bool IsFillSync
        {
            get => (bool)GetValue(IsFillSyncProperty);
            set => SetValue(IsFillSyncProperty, value);
        }

        /// <summary>
        /// Upper bound used when clamping LinePos, in the same 0.01-per-line units.
        /// </summary>
        public static readonly DependencyProperty CountLinesProperty =
           DependencyProperty.Register("CountLines",
               typeof(double),
               typeof(TextLogsControl),
               new PropertyMetadata((double)1));

        public double CountLines
        {
            get => (double)GetValue(CountLinesProperty);
            set => SetValue(CountLinesProperty, value);
        }

        /// <summary>
        /// Total number of lines in the whole log. CountEndLineByPos turns it into the position of
        /// the last line.
        /// </summary>
        public static readonly DependencyProperty CountLinesAllProperty =
           DependencyProperty.Register("CountLinesAll",
               typeof(decimal),
               typeof(TextLogsControl),
               new PropertyMetadata((decimal)1));

        public decimal CountLinesAll
        {
            get => (decimal)GetValue(CountLinesAllProperty);
            set => SetValue(CountLinesAllProperty, value);
        }

        /// <summary>
        /// Executed with the owning Window as its parameter, from the context menu.
        /// </summary>
        public static readonly DependencyProperty SaveToFileCommandProperty =
           DependencyProperty.Register("SaveToFileCommand",
               typeof(ICommand),
               typeof(TextLogsControl),
               new PropertyMetadata(null));

        public ICommand SaveToFileCommand
        {
            get => (ICommand)GetValue(SaveToFileCommandProperty);
            set => SetValue(SaveToFileCommandProperty, value);
        }

        public static readonly DependencyProperty ReSaveToFileFormatCommandProperty =
          DependencyProperty.Register("ReSaveToFileFormatCommand",
              typeof(ICommand),
              typeof(TextLogsControl),
              new PropertyMetadata(null));

        public ICommand ReSaveToFileFormatCommand
        {
            get => (ICommand)GetValue(ReSaveToFileFormatCommandProperty);
            set => SetValue(ReSaveToFileFormatCommandProperty, value);
        }

        /// <summary>
        /// Executed with CopyParameters. IsAll is false for the selection (the Copy menu item and
        /// Shift+copy) and true for Copy All.
        /// </summary>
        public static readonly DependencyProperty CopyToBufferCommandProperty =
           DependencyProperty.Register("CopyToBufferCommand",
               typeof(ICommand),
               typeof(TextLogsControl),
               new PropertyMetadata(null));

        public ICommand CopyToBufferCommand
        {
            get => (ICommand)GetValue(CopyToBufferCommandProperty);
            set => SetValue(CopyToBufferCommandProperty, value);
        }

        /// <summary>
        /// Provides the per-module view objects that FillDocument uses for line brushes and column
        /// text. When it is null, every line gets a white brush and a null module.
        /// </summary>
        public static readonly DependencyProperty BaseLogsVMProperty =
           DependencyProperty.Register("BaseLogsVM",
               typeof(Interface.IBaseLogs),
               typeof(TextLogsControl),
               new PropertyMetadata(null));

        public Interface.IBaseLogs BaseLogsVM
        {
            get => (Interface.IBaseLogs)GetValue(BaseLogsVMProperty);
            set => SetValue(BaseLogsVMProperty, value);
        }

        public static readonly DependencyProperty IsWaitLongOperationProperty =
           DependencyProperty.Register("IsWaitLongOperation",
               typeof(bool),
               typeof(TextLogsControl),
               new PropertyMetadata(false));

        public bool IsWaitLongOperation
        {
            get => (bool)GetValue(IsWaitLongOperationProperty);
            set => SetValue(IsWaitLongOperationProperty, value);
        }

        public static readonly DependencyProperty StatusBarProperty =
           DependencyProperty.Register("StatusBar",
               typeof(string),
               typeof(TextLogsControl),
               new PropertyMetadata(""));

        public string StatusBar
        {
            get => (string)GetValue(StatusBarProperty);
            set => SetValue(StatusBarProperty, value);
        }

        /// <summary>
        /// Receives the LineInfo under the pointer when any of the editors is double-clicked.
        /// </summary>
        public static readonly DependencyProperty GoToLineCommandProperty =
           DependencyProperty.Register("GoToLineCommand",
               typeof(ICommand),
               typeof(TextLogsControl),
               new PropertyMetadata(null));

        public ICommand GoToLineCommand
        {
            get => (ICommand)GetValue(GoToLineCommandProperty);
            set => SetValue(GoToLineCommandProperty, value);
        }

        /// <summary>
        /// Set to true whenever the control gets focus. Nothing in this control sets it back to
        /// false.
        /// </summary>
        public static readonly DependencyProperty IsViewActiveProperty =
           DependencyProperty.Register("IsViewActive",
               typeof(bool),
               typeof(TextLogsControl),
               new PropertyMetadata(false));

        public bool IsViewActive
        {
            get => (bool)GetValue(IsViewActiveProperty);
            set => SetValue(IsViewActiveProperty, value);
        }

        /// <summary>
        /// The selected subset of SettingsView, in display order. Each entry has one matching
        /// TextEditor in StackService with the same Tag. Inserting or moving a single entry here
        /// reorders SettingsView to match.
        /// </summary>
        public ObservableCollection<SelectPropertyHelper> SettingsViewColumns { get; private set; }

        /// <summary>
        /// Reads through BaseLogsVM, so BaseLogsVM must be set before this is used.
        /// </summary>
        public SearchInfo SelectedSearchInfo => BaseLogsVM.SelectedSearchInfo;

        /// <summary>
        /// Reads the physical key state at the moment of the call, not the modifiers recorded in a
        /// particular input event.
        /// </summary>
        public bool IsControlDown => Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);

        public bool IsShiftDown => Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);

        /// <summary>
        /// One highlight renderer is shared by every editor. The main editor gets the colorizer
        /// built with true, and the column editors later get the one built with false. Caret
        /// movement, copy, cut and select-all in tEditor are routed to this control's handlers.
        /// </summary>
        public TextLogsControl()
        {
            this.InitializeComponent();
            this.SettingsViewColumns = new ObservableCollection<SelectPropertyHelper>();
            this.SettingsViewColumns.CollectionChanged += this.SettingsViewColumns_CollectionChanged;
            this.hRender = new HighlightCurrentLineBackgroundRenderer(this);
            this.selectionRender = new LineSelectedColorizer(this, true);
            this.selectionOtherRender = new LineSelectedColorizer(this, false);
            this.GotFocus += this.TextLogControl_GotFocus;
            this.GotKeyboardFocus += this.TextLogControl_GotFocus;

            // Keeps the line-number editor as wide as its widest number.
            this.tEditorLines.LayoutUpdated += this.TEditorLines_LayoutUpdated;
            // Wheel and mouse-down on the line-number editor go through the same handlers as the
            // main editor, so clicks there act on tEditor.
            this.tEditorLines.PreviewMouseWheel += this.Editor_PreviewMouseWheel;
            this.tEditorLines.PreviewMouseDown += this.Editor_PreviewMouseDown;

            this.tEditor.TextArea.TextView.BackgroundRenderers.Add(this.hRender);
            this.tEditor.TextArea.TextView.LineTransformers.Add(this.selectionRender);

            this.tEditor.PreviewMouseWheel += this.Editor_PreviewMouseWheel;
            // These two events feed the SelectionHelper. The start event records an anchor, and
            // the end event records the end of the selection.
            this.tEditor.TextArea.SelectionStartChanged += this.TextArea_SelectionStartChanged;
            this.tEditor.TextArea.SelectionEndChanged += this.TextArea_SelectionEndChanged;
            this.tEditor.TextArea.CustomMoveCaret += this.MoveCaret;
            this.tEditor.TextArea.Caret.ExtendMouseMoveCaretToView += this.ExtendMouseMoveCaretToView;
            this.tEditor.TextArea.CustomCopy += this.OnCopy;
            // Cut is routed to the copy handler, so in this control it copies and removes no text.
            this.tEditor.TextArea.CustomCut += this.OnCopy;
            this.tEditor.TextArea.CustomSelectAll += this.OnSelectAll;
            // Loaded and Unloaded attach and detach the watcher on the horizontal scrollbar's
            // visibility.
            this.tEditor.TextArea.TextView.Loaded += this.tEditorTextView_Loaded;
            this.tEditor.TextArea.TextView.Unloaded += this.tEditorTextView_Unloaded;
            this.tEditor.PreviewMouseDown += this.Editor_PreviewMouseDown;

            // The external scrollbar shares the wheel handler, so the wheel scrolls the same way
            // wherever it is used.
            this.vScroll.PreviewMouseWheel += this.Editor_PreviewMouseWheel;

            ContextMenu cMenu = new ContextMenu();

            MenuItem menuCopySelect = new MenuItem { Header = "Copy" };
            menuCopySelect.Click += (a, b) =>
            {
                if (this.CopyToBufferCommand != null)
                {
                    this.CopyToBufferCommand.Execute(new CopyParameters { Owner = Window.GetWindow(this), IsAll = false });
                }
            };
            // Bound through this control rather than a fixed helper, so the enabled state follows
            // the Selection property even when the helper is replaced.
            menuCopySelect.SetBinding(MenuItem.IsEnabledProperty, new Binding("Selection.IsSelection") { Source = this });
            cMenu.Items.Add(menuCopySelect);

            MenuItem menuCopyAll = new MenuItem { Header = "Copy All" };
            menuCopyAll.Click += (a, b) =>
            {
                if (this.CopyToBufferCommand != null)
                {
                    this.CopyToBufferCommand.Execute(new CopyParameters { Owner = Window.GetWindow(this), IsAll = true });
                }
            };
            cMenu.Items.Add(menuCopyAll);

            cMenu.Items.Add(new Separator());

            MenuItem menuSaveToFile = new MenuItem { Header = "Save to File" };
            menuSaveToFile.Click += (a, b) =>
            {
                if (this.SaveToFileCommand != null)
                {
                    this.SaveToFileCommand.Execute(Window.GetWindow(this));
                }
            };
            cMenu.Items.Add(menuSaveToFile);

            MenuItem menuReSaveToFileFormat = new MenuItem { Header = "Save to Struct Format" };
            menuReSaveToFileFormat.Click += (a, b) =>
            {
                if (this.ReSaveToFileFormatCommand != null)
                {
                    this.ReSaveToFileFormatCommand.Execute(Window.GetWindow(this));
                }
            };
            cMenu.Items.Add(menuReSaveToFileFormat);

            // One menu instance is shared. CheckServiceEditors also gives it to every column
            // editor, so all editors offer the same commands.
            this.tEditorLines.ContextMenu = this.tEditor.ContextMenu = cMenu;
        }

        /// <summary>
        /// Rewrites every editor from LogsLines, joining the lines with "\r\n". The caret
        /// arithmetic elsewhere depends on that 2-character separator. It also rebuilds LColors and
        /// then restores the selection. A null LogsLines leaves everything unchanged.
        /// </summary>
        protected void FillDocument()
        {
            if (this.LogsLines != null)
            {
                this.LColors = new Brush[this.LogsLines.Count()];
                // itd numbers runs of consecutive lines from the same module, where Module is
                // compared as an object reference. Example: modules A, A, B, A give itd values 0,
                // 0, 1, 2. The converter receives the module brush together with this run number.
                int itd = -1;
                Object module = null;
                for (int i = 0; i < this.LColors.Length; i++)
                {
                    LineInfo line = this.LogsLines.ElementAt(i);
                    var color = this.BaseLogsVM != null ? this.BaseLogsVM.GetViewModule(line.Module).LogsBrush : Brushes.White;
                    if (module != line.Module)
                    {
                        itd++;
                    }
                    module = line.Module;
                    this.LColors[i] = (Brush)this._rColorMConverter.Convert(new object[] { color, itd }, null, true, null);
                }
                // Line i of the document is LogsLines element i. Offsets are computed later as the
                // sum of (length + 2) over the preceding lines.
                this.tEditor.Text = string.Join("\r\n", this.LogsLines.Select(m => m.MessageLine));
                // Shows each line's own LinePos as a 1-based number. For example, a LinePos of
                // 0.37 gives 37 + 1 = 38.
                this.tEditorLines.Text = string.Join("\r\n", this.LogsLines.Select(m => decimal.Round((decimal)m.LinePos * 100, 0) + 1));
                // Each column editor's Tag selects which text GetServiseLine produces for every
                // line. Editors created since the last fill start empty until this loop runs.
                foreach (var item in this.StackService.Children)
                {
                    var aEdit = item as TextEditor;
                    if (aEdit != null)
                    {
                        aEdit.Text = string.Join("\r\n", this.LogsLines.Select(m =>
                           m.GetServiseLine(this.BaseLogsVM != null ? this.BaseLogsVM.GetViewModule(m.Module) : null, (EnumTypes.TextViewType)aEdit.Tag)));
                    }
                }
                // Replacing Text discards AvalonEdit's selection, so the stored selection is
                // mapped onto the new text here.
                this.CheckEditorCaretAndSelection();
            }
        }

        /// <summary>
        /// Horizontal scrollbar visibility as it was at the previous size change.
        /// </summary>
        private Visibility _tEditorHScrollVisibilityBySizeChanged = Visibility.Collapsed;
        /// <summary>
        /// Recounts the visible lines only when the horizontal scrollbar's visibility matches what
        /// it was at the previous size change. Lines returns 0 until a line height has been
        /// measured, so an early call can set CountViewLines to 0.
        /// </summary>
        private void tEditor_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this._tEditorHScrollVisibility == this._tEditorHScrollVisibilityBySizeChanged && this.CountViewLines != this.Lines)
            {
                this.CountViewLines = this.Lines;
            }
            this._tEditorHScrollVisibilityBySizeChanged = this._tEditorHScrollVisibility;
        }

        /// <summary>
        /// Turns the caret into a position the helper stores: the line's LinePosScroll, the column
        /// within that line, the desired X and whether the caret sits at the line end. These are
        /// passed to the four-argument UpdateChanges.
        /// </summary>
        private void SelectionStartOrClearChanged()
        {
            DocumentLine line = this.tEditor.Document.GetLineByOffset(this.tEditor.CaretOffset);
            // An empty LogsLines still leaves a one-line empty document, so the caret line is
            // checked against the slice.
            if (this.LogsLines != null && this.LogsLines.Count() > 0 && this.LogsLines.Count() >= line.LineNumber)
            {
                LineInfo lineInfo = this.LogsLines.ElementAt(line.LineNumber - 1);
                // Detached during the write so that, if UpdateChanges raises UpdateChangesHandle,
                // OnUpdateSelection does not push the selection back into the editor while it is
                // still reporting a change.
                this.Selection.UpdateChangesHandle -= this.OnUpdateSelection;
                // Column = caret offset − line start offset. It equals MessageLine.Length exactly
                // when the caret is at the end of the line.
                int symbolStart = this.tEditor.CaretOffset - line.Offset;
                this.Selection.UpdateChanges(lineInfo.LinePosScroll,
                    symbolStart,
                    this.tEditor.TextArea.Caret.DesiredXPos,
                    symbolStart == lineInfo.MessageLine.Length);
                this.Selection.UpdateChangesHandle += this.OnUpdateSelection;
                this.tEditor.TextArea.TextView.Redraw();
            }
        }

        /// <summary>
        /// Keeps the stored start and replaces the end with the caret's line and column. It then
        /// reapplies the whole selection, so the editor shows exactly what the helper holds.
        /// </summary>
        private void SelectionEndChanged()
        {
            DocumentLine line = this.tEditor.Document.GetLineByOffset(this.tEditor.CaretOffset);
            if (this.LogsLines != null && this.LogsLines.Count() > 0 && this.LogsLines.Count() >= line.LineNumber)
            {
                LineInfo lineInfo = this.LogsLines.ElementAt(line.LineNumber - 1);
                this.Selection.UpdateChangesHandle -= this.OnUpdateSelection;
                int symbolEnd = this.tEditor.CaretOffset - line.Offset;
                // The last argument is the selected text only when the selection stays on its
                // start line and contains no space. For example, selecting the single word Timeout
                // passes "Timeout", while "disk full" passes "". The line check uses exact double
                // equality.
                this.Selection.UpdateChanges(this.Selection.LineStart,
                    lineInfo.LinePosScroll,
                    this.Selection.SymbolStart,
                    symbolEnd,
                    this.tEditor.TextArea.Caret.DesiredXPos,
                    symbolEnd == lineInfo.MessageLine.Length,
                    this.Selection.LineStart == lineInfo.LinePosScroll && !this.tEditor.SelectedText.Contains(" ") ? this.tEditor.SelectedText : "");
                this.Selection.UpdateChangesHandle += this.OnUpdateSelection;
                this.tEditor.TextArea.TextView.Redraw();
                this.CheckEditorCaretAndSelection();
            }
        }

        /// <summary>
        /// Maps the stored selection onto the current slice. A selection that overlaps the slice is
        /// drawn, clipped at the slice edges. Any other selection becomes a plain caret at the
        /// stored end, or at the nearest slice edge. LinePosScroll must be unique within the slice,
        /// because SingleOrDefault throws on duplicates.
        /// </summary>
        private void CheckEditorCaretAndSelection()
        {
            if (this.LogsLines == null)
            {
                return;
            }
            if (this.LogsLines.Any() && (!this.Selection.LineStart.Equals(this.Selection.LineEnd) || !this.Selection.SymbolStart.Equals(this.Selection.SymbolEnd)))
            {
                // ltgt is true for a forward selection, one whose start is at or before its end.
                // Both directions are tested for overlap with the slice range minpos through
                // maxpos.
                bool ltgt = this.Selection.LineStart <= this.Selection.LineEnd;
                double minpos = this.LogsLines.First().LinePosScroll;
                double maxpos = this.LogsLines.Last().LinePosScroll;

                if ((ltgt && this.Selection.LineStart <= maxpos && this.Selection.LineEnd >= minpos) ||
                    (!ltgt && this.Selection.LineStart >= minpos && this.Selection.LineEnd <= maxpos))
                {
                    int startLineSelection = 0;
                    int startSymbolSelection = 0;
                    int endLineSelection = 0;
                    int endSymbolSelection = 0;
                    LineInfo findLine = this.LogsLines.SingleOrDefault(l => l.LinePosScroll.Equals(this.Selection.LineStart));
                    startLineSelection = findLine != null ? this.LogsLines.ToList().IndexOf(findLine) + 1 : (ltgt ? 1 : this.LogsLines.Count());
                    startSymbolSelection = (findLine != null ? this.Selection.SymbolStart : (ltgt ? 0 : this.LogsLines.Last().MessageLine.Length)) + 1;
                    findLine = this.LogsLines.SingleOrDefault(l => l.LinePosScroll.Equals(this.Selection.LineEnd));
                    // An end outside the slice is clipped the same way. A forward selection ends
                    // at the end of the last line, and a backward one ends at column 0 of the
                    // first line.
                    endLineSelection = (findLine != null ? this.LogsLines.ToList().IndexOf(findLine) : (ltgt ? this.LogsLines.Count() - 1 : 0)) + 1;
                    endSymbolSelection = (findLine != null ? this.Selection.SymbolEnd : (ltgt ? this.LogsLines.Last().MessageLine.Length : 0)) + 1;

                    this.tEditor.CaretOffset = this.LogsLines.Where((l, i) => i < endLineSelection - 1).Sum(l => l.MessageLine.Length + 2) + endSymbolSelection - 1;
                    this.tEditor.TextArea.Selection = ICSharpCode.AvalonEdit.Editing.Selection.Create(this.tEditor.TextArea,
                        new TextViewPosition(startLineSelection, startSymbolSelection),
                        new TextViewPosition(endLineSelection, endSymbolSelection));
                    return;
                }
            }
            // An empty or out-of-slice selection shows no highlight, only a caret.
            if (!this.tEditor.TextArea.Selection.IsEmpty)
            {
                this.tEditor.TextArea.ClearSelection();
            }
            if (this.LogsLines.Any())
            {
                // Here ltgt means the stored end lies above the slice. In that case the caret goes
                // to the start of the first line. Otherwise a missing end line puts it at the end
                // of the last line.
                var ltgt = this.LogsLines.First().LinePosScroll > this.Selection.LineEnd;
                LineInfo findLine = this.LogsLines.SingleOrDefault(l => l.LinePosScroll.Equals(this.Selection.LineEnd));
                int endLineSelection = (findLine != null ? this.LogsLines.ToList().IndexOf(findLine) : (ltgt ? 0 : this.LogsLines.Count() - 1)) + 1;
                int endSymbolSelection = (findLine != null ? this.Selection.SymbolEnd : (ltgt ? 0 : this.LogsLines.Last().MessageLine.Length)) + 1;
                this.tEditor.CaretOffset = this.LogsLines.Where((l, i) => i < endLineSelection - 1).Sum(l => l.MessageLine.Length + 2) + endSymbolSelection - 1;
                // Restores the stored desired X so that later Up and Down moves keep the column
                // the user started from.
                this.tEditor.TextArea.Caret.DesiredXPos = this.Selection.DesiredXPos;
            }
        }

        /// <summary>
        /// Brings StackService in line with the selected items of SettingsView. With isNew set, it
        /// unhooks and discards the old editors and creates one new editor per selected item.
        /// Without isNew, it only reorders the existing editors, and Single throws if a selected
        /// Tag has no editor.
        /// </summary>
        private void CheckServiceEditors(bool isNew = true)
        {
            if (this.SettingsView != null)
            {
                // Detached during the rebuild so that refilling SettingsViewColumns does not run
                // the reorder logic in SettingsViewColumns_CollectionChanged.
                this.SettingsViewColumns.CollectionChanged -= this.SettingsViewColumns_CollectionChanged;
                if (isNew)
                {
                    // Every child of StackService is expected to be a TextEditor. The Cast throws
                    // otherwise.
                    this.StackService.Children.Cast<TextEditor>().ForEach(aEdit =>
                    {
                        aEdit.PreviewMouseWheel -= this.Editor_PreviewMouseWheel;
                        aEdit.PreviewMouseDown -= this.Editor_PreviewMouseDown;
                    });

                    this.StackService.Children.Clear();
                    this.SettingsViewColumns.Clear();
                    this.SettingsView.ForEach((s) =>
                    {
                        if (s.IsSelected)
                        {
                            this.SettingsViewColumns.Add(s);
                            // Scrollbars stay hidden because scrolling is driven by LinePos, and
                            // word wrap is off so each row matches a row of tEditor.
                            TextEditor aEdit = new TextEditor
                            {
                                Tag = s.Tag,
                                HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden,
                                VerticalScrollBarVisibility = ScrollBarVisibility.Disabled,
                                WordWrap = false
                            };
                            // One-way binding, so the editor's width follows the setting's Width
                            // without writing back to it.
                            aEdit.SetBinding(FrameworkElement.WidthProperty, new Binding("Width")
                            {
                                Source = s,
                                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                                Mode = BindingMode.OneWay
                            });
                            aEdit.TextArea.TextView.BackgroundRenderers.Add(this.hRender);
                            aEdit.TextArea.TextView.LineTransformers.Add(this.selectionOtherRender);
                            aEdit.PreviewMouseWheel += this.Editor_PreviewMouseWheel;
                            aEdit.PreviewMouseDown += this.Editor_PreviewMouseDown;
                            aEdit.ContextMenu = this.tEditor.ContextMenu;
                            // Lets the setting ask for the editor's content width. Unselected
                            // settings get null below.
                            s.ActualAutoWidth = () => aEdit != null ? aEdit.ExtentWidth : 0;
                            this.StackService.Children.Add(aEdit);
                        }
                        else
                        {
                            s.ActualAutoWidth = null;
                        }
                    });
                }
                else
                {
                    var logsEditors = this.StackService.Children.Cast<TextEditor>().ToArray();
                    this.StackService.Children.Clear();
                    this.SettingsViewColumns.Clear();
                    this.SettingsView.ForEach((s) =>
                    {
                        if (s.IsSelected)
                        {
                            this.SettingsViewColumns.Add(s);
                        }
                        else
                        {
                            s.ActualAutoWidth = null;
                        }
                    });
                    foreach (var item in this.SettingsViewColumns)
                    {
                        this.StackService.Children.Add(logsEditors.Single(s => s.Tag.Equals(item.Tag)));
                    }
                }
                this.SettingsViewColumns.CollectionChanged += this.SettingsViewColumns_CollectionChanged;
            }
        }

        /// <summary>
        /// Handles caret moves that reach the edge of the slice by scrolling through LinePos
        /// instead of moving inside the text. A move inside the slice leaves LinePos unchanged. The
        /// method returns true only for PageUp and PageDown, and only then restores the desired X
        /// saved before the move.
        /// </summary>
        private bool MoveCaret(CaretMovementType direction)
        {
            bool view = false;
            var textArea = this.tEditor.TextArea;
            var textView = textArea.TextView;
            var pos = textArea.Caret.Position;
            var documentLine = textView.Document.GetLineByNumber(pos.Line);
            var visualLine = textView.GetOrConstructVisualLine(documentLine);
            var textLine = visualLine.GetTextLine(pos.VisualColumn, pos.IsAtEndOfLine);
            double xPos = visualLine.GetTextLineVisualXPosition(textLine, pos.VisualColumn);
            double dPos = textArea.Caret.DesiredXPos;
            // Positions are the line index divided by 100 and rounded to 2 decimals, so one line
            // is 0.01 of LinePos. Example: a window of 40 lines gives CountViewLinesByPos 0.40.
            // With no lines loaded the move is left to the editor.
            if (this.LogsLines == null || !this.LogsLines.Any())
            {
                return false;
            }
            double minpos = this.LogsLines.First().LinePosScroll;
            double maxpos = this.LogsLines.Last().LinePosScroll;
            double tmpline = Math.Round(this.LinePos, 2);

            // When the stored selection end is outside the slice, the window is first re-based on
            // it. A selection end above the slice becomes the top line. A selection end below the
            // slice sits near the bottom: with an end of 5.00 and 40 visible lines, 5.00 − 0.40 +
            // 0.03 = 4.63.
            if (this.Selection.LineEnd < minpos)
            {
                tmpline = minpos = Math.Round(this.Selection.LineEnd, 2);
                maxpos = Math.Round(tmpline + this.CountViewLinesByPos);
            }
            else if (this.Selection.LineEnd > maxpos)
            {
                tmpline = Math.Round(this.Selection.LineEnd - this.CountViewLinesByPos + 0.03, 2);
                maxpos = Math.Round(tmpline + this.CountViewLinesByPos);
            }

            try
            {
                double incLine = double.NaN;
                switch (direction)
                {
                    case CaretMovementType.DocumentStart:
                        {
                            tmpline = 0;
                        }
                        break;
                    case CaretMovementType.DocumentEnd:
                        {
                            tmpline = this.CountLines;
                        }
                        break;
                    case CaretMovementType.CharLeft:
                    case CaretMovementType.WordLeft:
                        {
                            // Left at column 0 of the first visible line scrolls up one line.
                            // Anywhere else the editor moves the caret by itself.
                            if (this.DRoundEquals(this.Selection.LineEnd, minpos) && this.Selection.SymbolEnd == 0)
                            {
                                tmpline -= 0.01;
                            }
                        }
                        break;
                    case CaretMovementType.CharRight:
                    case CaretMovementType.WordRight:
                        {
                            // Right at the end of the last visible line scrolls down one line.
                            // This relies on the end-of-line flag stored with the selection.
                            if (this.DRoundEquals(this.Selection.LineEnd, maxpos) && this.Selection.IsLineEndOffset.HasValue && this.Selection.IsLineEndOffset.Value)
                            {
                                tmpline += 0.01;
                            }
                        }
                        break;
                    case CaretMovementType.LineUp:
                        {
                            if (this.DRoundEquals(this.Selection.LineEnd, minpos))
                            {
                                tmpline -= 0.01;
                            }
                        }
                        break;
                    case CaretMovementType.LineDown:
                        {
                            if (this.DRoundEquals(this.Selection.LineEnd, maxpos))
                            {
                                tmpline += 0.01;
                            }
                        }
                        break;
                    case CaretMovementType.PageUp:
                        {
                            // A page is the visible line count minus 2. For example, 40 visible
                            // lines give a step of 0.38, which is 38 lines.
                            incLine = Math.Round((this.CountViewLinesByPos - 0.02) * -1, 2);
                            tmpline += incLine;
                            view = true;
                        }
                        break;
                    case CaretMovementType.PageDown:
                        {
                            incLine = Math.Round((this.CountViewLinesByPos - 0.02), 2);
                            tmpline += incLine;
                            view = true;
                        }
                        break;
                }

                // Rounding removes float drift before the value is clamped to the range 0 through
                // CountLines.
                tmpline = Math.Round(tmpline, 2);
                if (tmpline < 0)
                {
                    tmpline = 0;
                }
                else if (tmpline > this.CountLines)
                {
                    tmpline = this.CountLines;
                }

                // LinePos is written only when the value actually changes, with IsFillSync set for
                // the duration of the write.
                if (!this.DRoundEquals(tmpline, this.LinePos))
                {
                    this.IsFillSync = true;
                    this.LinePos = tmpline;
                }

                // Page moves also shift the selection end by the same step, clamped to the last
                // line of the log. The line is looked up in LogsLines as it stands after the
                // LinePos write. If that line is not present, the caret is left where it is.
                if (!double.IsNaN(incLine))
                {
                    double newLineEnd = Math.Round((this.Selection.LineEnd + incLine), 2);
                    if (newLineEnd < 0)
                    {
                        newLineEnd = 0;
                    }
                    else if (newLineEnd > this.CountEndLineByPos)
                    {
                        newLineEnd = this.CountEndLineByPos;
                    }
                    LineInfo findLine = this.LogsLines.SingleOrDefault(l => l.LinePosScroll.Equals(newLineEnd));
                    if (findLine != null)
                    {
                        int endLineSelection = this.LogsLines.ToList().IndexOf(findLine);
                        // The column is clamped to the new line's length. This uses a 0-based
                        // index, so no ±1 adjustment is needed.
                        int endSymbolSelection = findLine.MessageLine.Length > this.Selection.SymbolEnd ? this.Selection.SymbolEnd : findLine.MessageLine.Length;
                        this.tEditor.CaretOffset = this.LogsLines.Where((l, i) => i < endLineSelection).Sum(l => l.MessageLine.Length + 2) + endSymbolSelection;
                    }

                }
            }
            catch (Exception e)
            {
                Trace.TraceError(e.Message);
            }
            finally
            {
                this.IsFillSync = false;
            }
            if (view)
            {
                textArea.Caret.DesiredXPos = dPos;
            }
            return view;
        }

        /// <summary>
        /// Compares the two values at two decimals, so float drift does not break the tests. For
        /// example, 0.1 + 0.2 (0.30000000000000004) equals 0.3 here.
        /// </summary>
        private bool DRoundEquals(double val1, double val2)
        {
            return Math.Round(val1, 2).Equals(Math.Round(val2, 2));
        }

        private void TextLogControl_GotFocus(object sender, RoutedEventArgs e)
        {
            // SetCurrentValue keeps any binding on IsViewActive in place.
            this.SetCurrentValue(IsViewActiveProperty, true);
        }

        /// <summary>
        /// Makes the line-number and column editors act as extensions of tEditor. A single left
        /// click is replayed as a mouse-down on tEditor's text area. A double-click selects the
        /// whole line under the pointer and raises GoToLineCommand. These editors never keep the
        /// event or the focus.
        /// </summary>
        private void Editor_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (e.ClickCount == 1 && !Equals(sender, this.tEditor))
                {
                    // Built from the same mouse device, so tEditor computes the pointer position
                    // itself and starts its normal click handling there.
                    var newargs = new MouseButtonEventArgs(e.MouseDevice, e.Timestamp, e.ChangedButton);
                    newargs.RoutedEvent = UIElement.MouseLeftButtonDownEvent;
                    newargs.Source = this.tEditor.TextArea;
                    this.tEditor.TextArea.RaiseEvent(newargs);
                    e.Handled = true;
                }
                else if (e.ClickCount == 2)
                {
                    if (!Equals(sender, this.tEditor))
                    {
                        TextEditor aEdit = sender as TextEditor;
                        if (aEdit != null && this.LogsLines != null)
                        {
                            var position = aEdit.TextArea.TextView.GetPosition(Mouse.GetPosition(aEdit.TextArea.TextView));
                            if (position.HasValue)
                            {
                                if (this.LogsLines.Count() >= position.Value.Line)
                                {
                                    LineInfo findLine = this.LogsLines.ElementAt(position.Value.Line - 1);
                                    this.Selection.UpdateChangesHandle -= this.OnUpdateSelection;
                                    // The whole line is selected, from column 0 to its length, on
                                    // that line's own position. The current desired X is kept.
                                    this.Selection.UpdateChanges(findLine.LinePosScroll,
                                        findLine.LinePosScroll,
                                        0,
                                        findLine.MessageLine.Length,
                                        this.Selection.DesiredXPos,
                                        true);
                                    this.Selection.UpdateChangesHandle += this.OnUpdateSelection;
                                    this.CheckEditorCaretAndSelection();
                                }
                            }
                        }
                        e.Handled = true;
                    }
                    // Runs for double-clicks on any editor, tEditor included, and passes the
                    // LineInfo under the pointer.
                    if (this.GoToLineCommand != null)
                    {
                        TextEditor aEdit = sender as TextEditor;
                        if (aEdit != null && this.LogsLines != null)
                        {
                            var position = aEdit.TextArea.TextView.GetPosition(e.GetPosition(this.tEditor.TextArea.TextView));
                            if (position.HasValue)
                            {
                                if (this.LogsLines.Count() >= position.Value.Line)
                                {
                                    this.GoToLineCommand.Execute(this.LogsLines.ElementAt(position.Value.Line - 1));
                                }
                            }
                        }
                    }
                }
            }
            // Clicks on other editors are always marked handled. Focus moves to tEditor only if
            // nothing else handled the click.
            if (!Equals(sender, this.tEditor))
            {
                if (!e.Handled)
                {
                    this.tEditor.Focus();
                }
                e.Handled = true;
            }
        }

        private void tEditorTextView_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs once per load: the scroll owner exists only after load, and the handler tracks when the
            // horizontal scrollbar appears or disappears, which tEditor_SizeChanged uses.
            this.tEditor.TextArea.TextView.Loaded -= this.tEditorTextView_Loaded;
            DependencyPropertyDescriptor descr = DependencyPropertyDescriptor.FromProperty(ScrollViewer.ComputedHorizontalScrollBarVisibilityProperty, typeof(ScrollViewer));
            // The TextView's ScrollOwner is the ScrollViewer whose computed horizontal scrollbar
            // visibility is watched.
            this._tEditorScrollOwner = ((IScrollInfo)this.tEditor.TextArea.TextView).ScrollOwner;
            descr.AddValueChanged(this._tEditorScrollOwner, this.tEditorHorizontalScrollBarIsChanged);
        }

        private ScrollViewer _tEditorScrollOwner;
        /// <summary>
        /// AddValueChanged holds a reference to the handler until it is removed, so the watcher is
        /// removed on unload. Loaded is re-armed so the watcher is attached again the next time the
        /// view loads.
        /// </summary>
        private void tEditorTextView_Unloaded(object sender, RoutedEventArgs e)
        {
            if (this._tEditorScrollOwner != null)
            {
                DependencyPropertyDescriptor descr = DependencyPropertyDescriptor.FromProperty(ScrollViewer.ComputedHorizontalScrollBarVisibilityProperty, typeof(ScrollViewer));
                descr.RemoveValueChanged(this._tEditorScrollOwner, this.tEditorHorizontalScrollBarIsChanged);
                this._tEditorScrollOwner = null;
                this.tEditor.TextArea.TextView.Loaded += this.tEditorTextView_Loaded;
            }
        }

        private Visibility _tEditorHScrollVisibility = Visibility.Collapsed;
        /// <summary>
        /// Records the latest computed visibility, which tEditor_SizeChanged compares against.
        /// </summary>
        private void tEditorHorizontalScrollBarIsChanged(object sender, EventArgs e)
        {
            var scrollViewer = sender as ScrollViewer;
            this._tEditorHScrollVisibility = scrollViewer.ComputedHorizontalScrollBarVisibility;
        }

        /// <summary>
        /// Selects the whole log, from position 0 to the last line (CountEndLineByPos), not just
        /// the slice. CheckEditorCaretAndSelection then clips the highlight to the lines shown. It
        /// always returns true.
        /// </summary>
        private bool OnSelectAll()
        {
            this.Selection.UpdateChangesHandle -= this.OnUpdateSelection;
            this.Selection.UpdateChanges(0,
                this.CountEndLineByPos,
                0,
                0,
                this.Selection.DesiredXPos,
                true);
            this.Selection.UpdateChangesHandle += this.OnUpdateSelection;
            this.CheckEditorCaretAndSelection();
            return true;
        }

        /// <summary>
        /// Copies through the command only when Shift is held, a selection exists and the command
        /// is set, for example on Ctrl+Shift+C. In every other case it returns false. Cut uses this
        /// path as well.
        /// </summary>
        private bool OnCopy()
        {
            if (this.CopyToBufferCommand != null && this.Selection.IsSelection && Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
            {
                this.CopyToBufferCommand.Execute(new CopyParameters { Owner = Window.GetWindow(this), IsAll = false });
                return true;
            }
            return false;
        }

        /// <summary>
        /// While a mouse selection is dragged past the top or bottom of the viewport, scrolls by
        /// one line per call. It then extends the selection end to the first or last line of the
        /// slice, at the column under the pointer. It returns true only when it scrolled.
        /// </summary>
        private bool ExtendMouseMoveCaretToView(MouseSelectionMode mode, MouseEventArgs e, double border, Rect rectangle)
        {
            if (rectangle.IsEmpty) return false;

            var textView = this.tEditor.TextArea.TextView;

            Vector scrollOffset = textView.ScrollOffset;
            Size ViewPortSize = textView.ScrollViewport;
            Rect ViewPortRect = new Rect(scrollOffset.X, scrollOffset.Y, ViewPortSize.Width, ViewPortSize.Height);
            Point position = e.GetPosition(textView);
            bool view = false;

            try
            {
                double tmpline = Math.Round(this.LinePos, 2);
                double incline = double.NaN;
                // A pointer above the view scrolls up 0.01, one line. A pointer below it scrolls
                // down one line. A pointer inside the viewport does nothing.
                if (position.Y < 0)
                {
                    incline = -0.01;
                }
                else if (position.Y > ViewPortSize.Height)
                {
                    incline = 0.01;
                }
                if (!double.IsNaN(incline))
                {
                    tmpline = Math.Round(tmpline + incline, 2);
                    if (tmpline < 0)
                    {
                        tmpline = 0;
                    }
                    else if (tmpline > this.CountLines)
                    {
                        tmpline = this.CountLines;
                    }

                    if (!this.DRoundEquals(tmpline, this.LinePos))
                    {
                        this.IsFillSync = true;
                        this.LinePos = tmpline;
                        view = true;
                        DocumentLine documentLine = textView.Document.GetLineByNumber(incline < 0 ? 1 : this.LogsLines.Count());
                        VisualLine visualLine = textView.GetOrConstructVisualLine(documentLine);
                        // The pointer's column is read from the edge line. Its 1-based Column
                        // becomes a 0-based column, with 0 as the floor.
                        TextViewPosition positionEnd = visualLine.GetTextViewPosition(position, textView.Options.EnableVirtualSpace);
                        LineInfo findLine = incline < 0 ? this.LogsLines.First() : this.LogsLines.Last();
                        this.Selection.UpdateChangesHandle -= this.OnUpdateSelection;
                        this.Selection.UpdateChanges(this.Selection.LineStart,
                            findLine.LinePosScroll,
                            this.Selection.SymbolStart,
                            positionEnd.Column > 0 ? positionEnd.Column - 1 : 0,
                            this.Selection.DesiredXPos,
                            this.Selection.IsLineEndOffset,
                            this.Selection.MessageLight);
                        this.Selection.UpdateChangesHandle += this.OnUpdateSelection;
                        this.CheckEditorCaretAndSelection();
                    }
                }
            }
            catch (Exception e1)
            {
                Trace.TraceError(e1.Message);
            }
            finally
            {
                this.IsFillSync = false;
            }
            return view;
        }

        /// <summary>
        /// When one item is inserted or moved in SettingsViewColumns, moves the same item in
        /// SettingsView to sit right after its new left neighbour, or before its right neighbour
        /// when it is first. It then reorders the editors to match.
        /// </summary>
        private void SettingsViewColumns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null && e.NewItems.Count == 1)
            {
                this.SettingsView.CollectionChanged -= this.SettingsView_CollectionChanged;
                SelectPropertyHelper item = e.NewItems[0] as SelectPropertyHelper;
                int idxView = this.SettingsViewColumns.IndexOf(item);
                int idxViewAll = this.SettingsView.IndexOf(item);
                int idxViewAllDest = 0;
                if (idxView > 0)
                {
                    var prevItem = this.SettingsViewColumns[idxView - 1];
                    idxViewAllDest = this.SettingsView.IndexOf(prevItem) + 1;
                    // Removing the item first shifts later indexes left by one. Example: list
                    // [A,B,C,D], with A moved after C in the columns. C is at 2, so the target is
                    // 3, reduced to 2. Removing A gives [B,C,D], and inserting A gives [B,C,A,D].
                    if (idxViewAll < idxViewAllDest)
                    {
                        idxViewAllDest--;
                    }
                }
                else if (idxView < SettingsViewColumns.Count - 1)
                {
                    var nextItem = this.SettingsViewColumns[idxView + 1];
                    idxViewAllDest = this.SettingsView.IndexOf(nextItem) - 1;
                }
                this.SettingsView.RemoveAt(idxViewAll);
                // Clamped to the valid range for the list after the removal. A target of −1
                // becomes 0.
                if (idxViewAllDest > SettingsView.Count - 1)
                {
                    idxViewAllDest = SettingsView.Count - 1;
                }
                else if (idxViewAllDest < 0)
                {
                    idxViewAllDest = 0;
                }
                this.SettingsView.Insert(idxViewAllDest, item);
                // The handler was detached while the item moved, so this internal move does not
                // trigger a second reorder and refill.
                this.SettingsView.CollectionChanged += this.SettingsView_CollectionChanged;

                var logsEditors = this.StackService.Children.Cast<TextEditor>().ToArray();
                this.StackService.Children.Clear();
                foreach (var updView in this.SettingsViewColumns)
                {
                    this.StackService.Children.Add(logsEditors.Single(s => s.Tag.Equals(updView.Tag)));
                }
            }
        }

        /// <summary>
        /// Any change that carries new items, such as an insert, move or replace, reorders the
        /// existing column editors and refills them. Removals alone change nothing here.
        /// </summary>
        private void SettingsView_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null && e.NewItems.Count > 0)
            {
                this.CheckServiceEditors(false);
                this.FillDocument();
            }
        }

        /// <summary>
        /// Toggling IsSelected on any setting rebuilds all column editors, then fills them with
        /// text.
        /// </summary>
        private void SettingsViewItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SelectPropertyHelper vm = sender as SelectPropertyHelper;
            if (vm != null && e.PropertyName == Notify.GetPropertyName(() => vm.IsSelected))
            {
                this.CheckServiceEditors();
                this.FillDocument();
            }
        }

        /// <summary>
        /// One brush per line of LogsLines, at the same index, rebuilt on every FillDocument.
        /// </summary>
        public System.Windows.Media.Brush[] LColors;

        HighlightCurrentLineBackgroundRenderer hRender;
        LineSelectedColorizer selectionRender, selectionOtherRender;
        /// <summary>
        /// Line height in pixels, cached after the first successful measure and then reused.
        /// </summary>
        private double? _lineHeight;
        /// <summary>
        /// Number of whole lines in tEditor's viewport, for example floor(410 / 16) = 25. The first
        /// call only measures and caches the line height, and it returns 0 even when the measure
        /// succeeds. Measuring failures are swallowed.
        /// </summary>
        private int Lines
        {
            get
            {
                if (this._lineHeight.HasValue)
                {
                    return (int)Math.Floor(this.tEditor.TextArea.TextView.ScrollViewport.Height / this._lineHeight.Value);
                }
                var segmentForLine = new TextSegment { StartOffset = 0 };
                var bounds = BackgroundGeometryBuilder.GetRectsForSegment(this.tEditor.TextArea.TextView, segmentForLine, false);
                if (bounds != null)
                {
                    try
                    {
                        Rect firstBounds = bounds.FirstOrDefault();
                        if (firstBounds.Height > 0)
                        {
                            this._lineHeight = firstBounds.Height;
                        }
                    }
                    catch (Exception e)
                    {
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// The visible line count in position units, for example 40 lines → 0.40.
        /// </summary>
        private double CountViewLinesByPos
        {
            get
            {
                return Math.Round(this.CountViewLines / 100.0, 2);
            }
        }

        /// <summary>
        /// Position of the last line of the whole log, for example 250 lines → 2.49.
        /// </summary>
        private double CountEndLineByPos
        {
            get
            {
                return Math.Round((double)(this.CountLinesAll - 1) / 100.0, 2);
            }
        }

        private HistoryBrowserProxy.Converters.RowColoringMultiConverter _rColorMConverter = new HistoryBrowserProxy.Converters.RowColoringMultiConverter();

        private void TEditorLines_LayoutUpdated(object sender, EventArgs e)
        {
            // Content width rounded up, plus a 3-pixel margin.
            double width = Math.Ceiling(tEditorLines.ExtentWidth) + 3;
            // Width is set only when it differs. Each set causes another layout pass, and
            // therefore another LayoutUpdated.
            if (this.tEditorLines.Width != width)
            {
                this.tEditorLines.Width = width;
            }
        }

        /// <summary>
        /// While dragging a selection in tEditor, the current caret is recorded as the selection
        /// end before scrolling. The step is WheelScrollLines lines, or one page minus a line with
        /// Ctrl held, or a single line when at most one line fits. Wheel-up moves toward 0, and the
        /// result is clamped to the range 0 through CountLines.
        /// </summary>
        private void Editor_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (Mouse.LeftButton == MouseButtonState.Pressed && Equals(sender, this.tEditor))
            {
                this.SelectionEndChanged();
            }
            var tline = this.LinePos + (this.IsControlDown ?
                         (this.CountViewLines > 1 ? (this.CountViewLines - 1) / 100.0 : 0.01) :
                         SystemParameters.WheelScrollLines / 100.0) * (e.Delta > 0 ? -1 : 1);
            if (tline > this.CountLines)
            {
                tline = this.CountLines;
            }
            else if (tline < 0)
            {
                tline = 0;
            }
            if (this.LinePos != tline)
            {
                this.LinePos = tline;
            }
        }

        private void TextArea_SelectionStartChanged(object sender, EventArgs e)
        {
            this.SelectionStartOrClearChanged();
        }

        private void TextArea_SelectionEndChanged(object sender, EventArgs e)
        {
            this.SelectionEndChanged();
        }

        /// <summary>
        /// Called when the Selection helper raises UpdateChangesHandle. It redraws the stored
        /// selection in the editor.
        /// </summary>
        protected void OnUpdateSelection(object sender, EventArgs e)
        {
            this.CheckEditorCaretAndSelection();
        }
    }
}
