/*
 * Builds a read-only text view of the log lines that fall inside the current selection range, with
 * a line-number column beside it. FillDocument filters LogsLines by LinePosScroll between
 * Selection.LineStart and Selection.LineEnd. For each entry it writes a tab-separated header plus
 * either the structured RData text or the message. It also fills LColors with one brush per
 * produced line, so a background renderer can tint rows by module group. Changes to LogsLines,
 * Selection, the two line-break flags, visibility or the selection's update event all rebuild the
 * text, and the number editor follows the main editor's scroll offset and viewport height. Two
 * rendering helpers for a TextLogsControl are also defined here: one colorizes the caret line and
 * text matches, the other paints per-line backgrounds.
 */
using HistoryBrowserProxy.Converters;
using HistoryBrowserProxy.EnumTypes;
using HistoryBrowserProxy.Interface;
using HistoryBrowserProxy.Model.Logs;
using HistoryBrowserProxy.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Rendering;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using System.ComponentModel;

namespace HistoryBrowserProxy.ViewElements
{
    /// <summary>
    /// Специализация столбца для подсветки выделенной строки.
    /// </summary>
    internal class LineSelectedColorizer : DocumentColorizingTransformer
    {
        /// <summary>
        /// Owner editor whose caret, Selection and SelectedSearchInfo drive every decision in
        /// ColorizeLine.
        /// </summary>
        private TextLogsControl _tControl;
        /// <summary>
        /// флаг главного текстового редактора или второстепенного не выделяющего строки.
        /// </summary>
        private bool _isMain = true;

        /// <summary>
        /// Pass isMain false for a companion editor; it then only emboldens the line whose number
        /// matches the caret line of the main editor in tControl.
        /// </summary>
        public LineSelectedColorizer(TextLogsControl tControl, bool isMain = true)
        {
            _tControl = tControl;
            _isMain = isMain;
        }

        /// <summary>
        /// Called for each document line being rendered. Later ChangeLinePart calls run over
        /// earlier ones, so selected-word colors override search colors where they overlap. The
        /// SemiBold current-line typeface is applied last, on top of whatever brushes were set.
        /// </summary>
        protected override void ColorizeLine(DocumentLine line)
        {
            bool isCurrentLine = false;

            //синхронизация подсветки
            if (_isMain)
            {
                // The caret counts as on this line from its first offset up to EndOffset
                // inclusive, so a caret just after the last character still marks the line.
                isCurrentLine = _tControl.tEditor.CaretOffset >= line.Offset && _tControl.tEditor.CaretOffset <= line.EndOffset;
                // Word highlighting needs a non-empty MessageLight in the owner's Selection.
                bool isSelectionWord = !String.IsNullOrEmpty(_tControl.Selection.MessageLight);
                // Search highlighting needs a SelectedSearchInfo whose IsSearched flag is set.
                bool isSelectionSearch = _tControl.SelectedSearchInfo != null && _tControl.SelectedSearchInfo.IsSearched;

                if (isSelectionWord || isSelectionSearch)
                {
                    // The text excludes the line delimiter; match indexes found in it are relative
                    // and are shifted by line.Offset before painting.
                    string tText = _tControl.tEditor.Document.GetText(line.Offset, line.EndOffset - line.Offset);
                    int pCaretSel = -1;
                    // поиск  по множественному поиску
                    if (isSelectionSearch)
                    {
                        // The first regex in the hierarchy gets the dark green highlight and each
                        // later one dark orange; every match of every regex is painted, and a
                        // later regex wins where matches overlap.
                        Regex[] arrFind = _tControl.SelectedSearchInfo.SearchTextHierarchy.ToArray();
                        for (int i = 0; i < arrFind.Length; i++)
                        {
                            Action<VisualLineElement> action = ApplySearchOther;
                            if (i == 0) action = ApplySearch;

                            var sm = arrFind[i].Matches(tText);
                            foreach (Match sel in sm)
                            {
                                if (sel.Success)
                                {
                                    int start = line.Offset + sel.Index;
                                    ChangeLinePart(start, start + sel.Length, action);
                                }
                            }
                        }
                    }

                    if (isSelectionWord)
                    {
                        // Finds every occurrence of the selected word; the search restarts one
                        // character after the previous hit, so overlapping occurrences are found
                        // too, e.g. "aa" in "aaa" at 0 and at 1.
                        pCaretSel = tText.IndexOf(_tControl.Selection.MessageLight);
                        while (pCaretSel > -1)
                        {
                            int start = line.Offset + pCaretSel;
                            int end = start + _tControl.Selection.MessageLight.Length;
                            // Only the occurrence under the caret on the caret line gets the
                            // strong blue, all others sky blue; both bounds are inclusive, so a
                            // caret right after the word still selects it.
                            if (isCurrentLine && _tControl.tEditor.CaretOffset >= start && _tControl.tEditor.CaretOffset <= end)
                            {
                                ChangeLinePart(start, end, ApplyCurentSelection);
                            }
                            else
                            {
                                ChangeLinePart(start, end, ApplySelection);
                            }
                            pCaretSel = tText.IndexOf(_tControl.Selection.MessageLight, pCaretSel + 1);
                        }
                    }
                }
            }
            else
            {
                // A companion editor looks up the main editor's line with the same number and
                // checks the main caret against it, which assumes both documents have the same
                // line layout.
                var lineMain = _tControl.tEditor.TextArea.TextView.Document.GetLineByNumber(line.LineNumber);
                isCurrentLine = _tControl.tEditor.CaretOffset >= lineMain.Offset && _tControl.tEditor.CaretOffset <= lineMain.EndOffset;
            }

            //подсветка текущей строки
            if (isCurrentLine)
            {
                // Covers the whole line including already highlighted words; only the font weight
                // changes, so earlier brushes remain.
                ChangeLinePart(line.Offset, line.EndOffset, ApplyCurrent);
            }

        }

        /// <summary>
        /// Подсветка текущей строки (жирный).
        /// </summary>
        /// <param name="element"></param>
        private void ApplyCurrent(VisualLineElement element)
        {
            // Keeps family, style and stretch and swaps only the weight to SemiBold.
            Typeface tp = element.TextRunProperties.Typeface;
            element.TextRunProperties.SetTypeface(new Typeface(tp.FontFamily, tp.Style, FontWeights.SemiBold, tp.Stretch));
        }

        /// <summary>
        /// Подсветка выделенного текста в текущей строке (белый текст на синем фоне).
        /// </summary>
        /// <param name="element"></param>
        private void ApplyCurentSelection(VisualLineElement element)
        {
            element.TextRunProperties.SetForegroundBrush(Brushes.White);
            element.TextRunProperties.SetBackgroundBrush(Brushes.Blue);
        }

        /// <summary>
        /// Подсветка выделенного текста (белый текст на голубом фоне).
        /// </summary>
        /// <param name="element"></param>
        private void ApplySelection(VisualLineElement element)
        {
            element.TextRunProperties.SetForegroundBrush(Brushes.White);
            element.TextRunProperties.SetBackgroundBrush(Brushes.SkyBlue);
        }

        /// <summary>
        /// Подсветка поискового слова (выделение зеленым)
        /// </summary>
        /// <param name="element"></param>
        private void ApplySearch(VisualLineElement element)
        {
            element.TextRunProperties.SetForegroundBrush(Brushes.White);
            element.TextRunProperties.SetBackgroundBrush(Brushes.DarkGreen);
        }

        /// <summary>
        /// Highlight for matches of the second and later search regexes (white text on dark
        /// orange).
        /// </summary>
        private void ApplySearchOther(VisualLineElement element)
        {
            element.TextRunProperties.SetForegroundBrush(Brushes.White);
            element.TextRunProperties.SetBackgroundBrush(Brushes.DarkOrange);
        }
    }

    /// <summary>
    /// Класс для фоновой отрисовки элементов текста
    /// </summary>
    public class HighlightCurrentLineBackgroundRenderer : IBackgroundRenderer
    {
        /// <summary>
        /// Owner control supplying the editor document and the LColors brush array.
        /// </summary>
        private TextLogsControl _tControl;

        public HighlightCurrentLineBackgroundRenderer(TextLogsControl tControl)
        {
            _tControl = tControl;
        }

        /// <summary>
        /// The Background layer places the painted bands beneath the text.
        /// </summary>
        public KnownLayer Layer
        {
            get
            {
                // выбирается уровень отрисовки строк
                return KnownLayer.Background;
            }
        }
        /// <summary>
        /// Paints one full-width band per visible line from LColors, where document line N uses
        /// LColors[N - 1]; nothing is drawn when LColors is null, and lines beyond the array length
        /// stay unpainted.
        /// </summary>
        public void Draw(TextView textView, DrawingContext drawingContext)
        {
            if (_tControl.tEditor.Document == null)
            {
                return;
            }

            //Прогоняем все видимые строки, полосивые выкрашивать фоном
            textView.EnsureVisualLines();

            if (_tControl.LColors != null)
            {
                foreach (var line in textView.VisualLines)
                {
                    // A visual line may span several document lines when folded; its start offset
                    // gives the first of them, whose number selects the brush.
                    var line2 = textView.Document.GetLineByOffset(line.StartOffset);

                    if (line2.LineNumber <= _tControl.LColors.Length)
                    {
                        // A zero-length segment at the line start yields that line's rectangle;
                        // only its Top and Height are kept, so the band runs from 0 to ActualWidth
                        // whatever the text length.
                        foreach (var rect in BackgroundGeometryBuilder.GetRectsForSegment(textView,
                            new TextSegment() { StartOffset = line2.Offset }, false))
                        {
                            // Index is the document line number minus one, matching the order in
                            // which the owner filled LColors.
                            drawingContext.DrawRectangle(_tControl.LColors[line2.LineNumber -1], null,
                                new Rect(0, rect.Top, textView.ActualWidth, rect.Height));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Логика взаимодействия для StructViewerControl.xaml
    /// </summary>
    public partial class StructViewerControl : UserControl
    {
        /// <summary>
        /// Source log lines; assigning a new value rebuilds the document through FillDocument.
        /// </summary>
        public IEnumerable<LineInfo> LogsLines
        {
            get { return (IEnumerable<LineInfo>)GetValue(LogsLinesProperty); }
            set { SetValue(LogsLinesProperty, value); }
        }
        public static readonly DependencyProperty LogsLinesProperty =
        DependencyProperty.Register("LogsLines", typeof(IEnumerable<LineInfo>),
          typeof(StructViewerControl), new PropertyMetadata(OnLogsLinesPropertyChanged));
        /// <summary>
        /// Shared by LogsLines and both line-break flags, so any of them changing rebuilds the
        /// document.
        /// </summary>
        private static void OnLogsLinesPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (StructViewerControl)d;
            if (control != null)
            {
                control.FillDocument();
            }
        }

        /// <summary>
        /// Selection range and highlight state. The default SelectionHelper in the metadata is one
        /// instance shared by every control, and since the callback runs only on a change, it is
        /// not subscribed while it remains the default.
        /// </summary>
        public SelectionHelper Selection
        {
            get { return (SelectionHelper)GetValue(SelectionProperty); }
            set { SetValue(SelectionProperty, value); }
        }
        public static readonly DependencyProperty SelectionProperty =
        DependencyProperty.Register("Selection", typeof(SelectionHelper),
          typeof(StructViewerControl), new PropertyMetadata(new SelectionHelper(), OnSelectionPropertyChanged));
        private static void OnSelectionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (StructViewerControl)d;
            if (control != null)
            {
                // Unsubscribing first keeps a replaced selection from still refilling this control
                // when it raises updates; the new one is then hooked and the text rebuilt at once.
                if (e.OldValue is SelectionHelper oldItem)
                {
                    oldItem.UpdateChangesHandle -= control.OnUpdateSelection;
                }
                if (e.NewValue is SelectionHelper newItem)
                {
                    newItem.UpdateChangesHandle += control.OnUpdateSelection;
                }
                control.FillDocument();
            }
        }

        /// <summary>
        /// Passed to RData.ToStringFormat as its first flag; toggling it rebuilds the text.
        /// </summary>
        public bool IsLineBreakCollections
        {
            get { return (bool)GetValue(IsLineBreakCollectionsProperty); }
            set { SetValue(IsLineBreakCollectionsProperty, value); }
        }
        public static readonly DependencyProperty IsLineBreakCollectionsProperty =
            DependencyProperty.Register("IsLineBreakCollections", typeof(bool), typeof(StructViewerControl),
            new PropertyMetadata(false, OnLogsLinesPropertyChanged));

        /// <summary>
        /// Passed to RData.ToStringFormat as its second flag; toggling it also rebuilds the text.
        /// </summary>
        public bool IsLineBreakFields
        {
            get { return (bool)GetValue(IsLineBreakFieldsProperty); }
            set { SetValue(IsLineBreakFieldsProperty, value); }
        }
        public static readonly DependencyProperty IsLineBreakFieldsProperty =
            DependencyProperty.Register("IsLineBreakFields", typeof(bool), typeof(StructViewerControl),
            new PropertyMetadata(false, OnLogsLinesPropertyChanged));

        /// <summary>
        /// Run by the "Save to File" menu item with the owning Window as parameter; the item does
        /// nothing while this is null.
        /// </summary>
        public System.Windows.Input.ICommand SaveToFileCommand
        {
            get { return (ICommand)GetValue(SaveToFileCommandProperty); }
            set { SetValue(SaveToFileCommandProperty, value); }
        }
        public static readonly DependencyProperty SaveToFileCommandProperty =
        DependencyProperty.Register("SaveToFileCommand", typeof(System.Windows.Input.ICommand),
          typeof(StructViewerControl), new PropertyMetadata(null));

        /// <summary>
        /// Run by the "Save to Struct Format" menu item with the owning Window as parameter.
        /// </summary>
        public System.Windows.Input.ICommand ReSaveToFileFormatCommand
        {
            get { return (ICommand)GetValue(ReSaveToFileFormatCommandProperty); }
            set { SetValue(ReSaveToFileFormatCommandProperty, value); }
        }
        public static readonly DependencyProperty ReSaveToFileFormatCommandProperty =
        DependencyProperty.Register("ReSaveToFileFormatCommand", typeof(System.Windows.Input.ICommand),
          typeof(StructViewerControl), new PropertyMetadata(null));

        /// <summary>
        /// Run with CopyParameters by the Copy and Copy All menu items, and by copy or cut in the
        /// editor while Shift is held.
        /// </summary>
        public System.Windows.Input.ICommand CopyToBufferCommand
        {
            get { return (ICommand)GetValue(CopyToBufferCommandProperty); }
            set { SetValue(CopyToBufferCommandProperty, value); }
        }
        public static readonly DependencyProperty CopyToBufferCommandProperty =
        DependencyProperty.Register("CopyToBufferCommand", typeof(System.Windows.Input.ICommand),
          typeof(StructViewerControl), new PropertyMetadata(null));

        /// <summary>
        /// Supplies module brushes during FillDocument (white is used when it is null) and the
        /// search state.
        /// </summary>
        public IBaseLogs BaseLogsVM
        {
            get { return (IBaseLogs)GetValue(BaseLogsVMProperty); }
            set { SetValue(BaseLogsVMProperty, value); }
        }
        public static readonly DependencyProperty BaseLogsVMProperty =
        DependencyProperty.Register("BaseLogsVM", typeof(IBaseLogs),
          typeof(StructViewerControl), new PropertyMetadata(null));

        public bool IsWaitLongOperation
        {
            get { return (bool)GetValue(IsWaitLongOperationProperty); }
            set { SetValue(IsWaitLongOperationProperty, value); }
        }
        public static readonly DependencyProperty IsWaitLongOperationProperty =
        DependencyProperty.Register("IsWaitLongOperation", typeof(bool),
          typeof(StructViewerControl), new PropertyMetadata(false));

        /// <summary>
        /// Удобное свойство доступа к поиску.
        /// </summary>
        public SearchInfo SelectedSearchInfo
        {
            get
            {
                // Reads through BaseLogsVM without a null check, so BaseLogsVM must be set before
                // this is used.
                return BaseLogsVM.SelectedSearchInfo;
            }
        }

        /// <summary>
        ///   Доступ к кнопке клавиатуры Ctrl.
        /// </summary>
        public bool IsControlDown
        {
            get
            {
                // Reads the live keyboard state at call time, not the state at the moment of any
                // earlier event.
                return Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
            }
        }

        public bool IsShiftDown
        {
            get
            {
                return Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);
            }
        }

        //Convertor раскрашивания
        private RowColoringMultiConverter _rColorMConverter = new RowColoringMultiConverter();

        //крашивалка разделения строк
        private StructViewerHighlightCurrentLineBackgroundRenderer hRender;
        //выделятель
        private StructViewerLineSelectedColorizer selectionRender;

        //дополнительная заливка
        public Brush[] LColors;

        public StructViewerControl()
        {
            InitializeComponent();

            hRender = new StructViewerHighlightCurrentLineBackgroundRenderer(this);
            selectionRender = new StructViewerLineSelectedColorizer(this);
            IsVisibleChanged += StructViewerControl_IsVisibleChanged;

            this.tEditorLines.LayoutUpdated += TEditorLines_LayoutUpdated;
            // Renderer and colorizer go only on the main editor's text view; the number column
            // receives no tinting or highlighting.
            this.tEditor.TextArea.TextView.BackgroundRenderers.Add(hRender);
            this.tEditor.TextArea.TextView.LineTransformers.Add(selectionRender);

            // Copy and cut both route to OnCopy; with Shift held and a selection present, either
            // one runs CopyToBufferCommand.
            tEditor.TextArea.CustomCopy += OnCopy;
            tEditor.TextArea.CustomCut += OnCopy;

            // Scroll synchronisation is wired on Loaded, where the text view's ScrollOwner is
            // read.
            this.tEditor.TextArea.TextView.Loaded += new RoutedEventHandler(tEditorTextView_Loaded);

            //контекстное меню
            var cm = new ContextMenu();

            var mCopy = new MenuItem()
            {
                Header = "Copy"
            };
            // Copy passes IsAll false and Copy All passes true; the rest of the parameters are the
            // same.
            mCopy.Click += (a, b) =>
            {
                if (CopyToBufferCommand != null)
                {
                    CopyToBufferCommand.Execute(new CopyParameters()
                    {
                        Owner = Window.GetWindow(this),
                        IsAll = false
                    });
                }
            };
            // Binding source is this control, so the enabled state follows the Selection property
            // even when that instance is replaced.
            mCopy.SetBinding(MenuItem.IsEnabledProperty, new Binding("Selection.IsSelection")
            {
                Source = this
            });
            cm.Items.Add(mCopy);

            var mCopyAll = new MenuItem()
            {
                Header = "Copy All"
            };
            mCopyAll.Click += (a, b) =>
            {
                if (CopyToBufferCommand != null)
                {
                    CopyToBufferCommand.Execute(new CopyParameters()
                    {
                        Owner = Window.GetWindow(this),
                        IsAll = true
                    });
                }
            };
            cm.Items.Add(mCopyAll);
            cm.Items.Add(new Separator());

            var mSaveToFile = new MenuItem()
            {
                Header = "Save to File"
            };
            mSaveToFile.Click += (a, b) =>
            {
                if (SaveToFileCommand != null)
                {
                    SaveToFileCommand.Execute(Window.GetWindow(this));
                }
            };
            cm.Items.Add(mSaveToFile);

            var mSaveToFileStruct = new MenuItem()
            {
                Header = "Save to Struct Format"
            };
            mSaveToFileStruct.Click += (a, b) =>
            {
                if (ReSaveToFileFormatCommand != null)
                {
                    ReSaveToFileFormatCommand.Execute(Window.GetWindow(this));
                }
            };
            cm.Items.Add(mSaveToFileStruct);

            // One menu instance is shared by both editors, so the numbers column offers the same
            // actions.
            this.tEditorLines.ContextMenu = this.tEditor.ContextMenu = cm;
        }

        /// <summary>
        /// Заполнить документ текстом.
        /// </summary>
        protected void FillDocument()
        {
            // Nothing is built while hidden, without lines, or without a Selection; the previous
            // text and LColors stay as they were, and IsVisibleChanged rebuilds once the control
            // is shown.
            if (this.IsVisible && LogsLines != null && LogsLines.Any() && Selection != null)
            {
                //выборка строк в диапазоне выделения
                LineInfo[] selItems = null;
                // LineStart and LineEnd may come in either order and both bounds are inclusive,
                // e.g. start 8 and end 5 keep lines with LinePosScroll 5 through 8.
                if (Selection.LineStart <= Selection.LineEnd)
                    selItems = LogsLines.Where(l => l.LinePosScroll >= Selection.LineStart && l.LinePosScroll <= Selection.LineEnd).ToArray();
                else
                    selItems = LogsLines.Where(l => l.LinePosScroll <= Selection.LineStart && l.LinePosScroll >= Selection.LineEnd).ToArray();

                // When no line falls in the range, one line is still shown: the first line if its
                // LinePosScroll lies above the lower bound, otherwise the last, e.g. range 5..8
                // with a first line at 10 shows that first line.
                if (!selItems.Any())
                {
                    if (LogsLines.First().LinePosScroll > Math.Min(Selection.LineStart, Selection.LineEnd))
                    {
                        selItems = new LineInfo[] { LogsLines.First() };
                    }
                    else
                    {
                        selItems = new LineInfo[] { LogsLines.Last() };
                    }
                }

                // Receives one brush per line written to tEditor, so index N - 1 matches document
                // line N for the background renderer.
                var rColors = new List<Brush>();
                // Starts at -1 and becomes 0 at the first entry with a non-null module, because
                // curModule starts null; it then rises each time the module differs from the
                // previous entry's, giving the converter a group index.
                int countLay = -1;
                object curModule = null;

                //вывод в текстовый документ
                var str = new StringBuilder();
                // Mirrors str line for line: each entry adds its number and a blank line (for the
                // header and first content line), then one empty line per extra content line. The
                // number is LinePos times 100, rounded, plus one, e.g. 0.12 shows 13.
                var numberb = new StringBuilder();
                for (int i = 0; i < selItems.Length; i++)
                {
                    //конвертируем входной объект в строки
                    var el = selItems.ElementAt(i);

                    //получение цвета элемента в LGV
                    var selBrush = BaseLogsVM != null ? BaseLogsVM.GetViewModule(el.Module).LogsBrush : Brushes.White;

                    //смена цвета начнем при каждой новой таске
                    if (curModule != el.Module)
                    {
                        // Modules are compared as object against the previous entry only, so
                        // returning to an earlier module starts a new group.
                        countLay++;
                    }
                    curModule = el.Module;

                    //номер строки в другом документе
                    numberb.AppendLine($"{(Math.Round((decimal)el.LinePos * 100, 0) + 1)}" + "\r\n");

                    //ЛГВтэшная приписка
                    str.AppendLine($"{el.GetServiseLine(null, TextViewType.Date)}\t" +
                        $"{el.GetServiseLine(null, TextViewType.Time)}\t" +
                        $"{el.GetServiseLine(null, TextViewType.ThreadId)}\t" +
                        $"{el.GetServiseLine(null, TextViewType.Code)}\t" +
                        $"{el.GetServiseLine(null, TextViewType.NameTypeCode)}");

                    // With RData the entry takes the header plus countSl lines; without it, the
                    // header plus MessageLine take two lines.
                    if (el.RData != null)
                    {
                        //если есть структура, то раскладываем по ней
                        string sfor = el.RData.ToStringFormat(IsLineBreakCollections, IsLineBreakFields, true);
                        // Counts '\n' separators plus one, e.g. "a\nb\nc" gives 3, so the entry
                        // spans 4 text lines.
                        int countSl = sfor.Split('\n').Length;

                        str.AppendLine(sfor);

                        // Joining countSl - 1 null strings yields countSl - 2 line breaks, and
                        // AppendLine adds one more. With countSl 3 that is two empty lines, which
                        // after the number and its blank line makes 4 lines, matching the 4 text
                        // lines.
                        if (countSl - 1 > 0)
                        {
                            numberb.AppendLine(String.Join("\r\n", new string[countSl - 1]));
                        }

                        // Every line of an entry gets the same brush, computed from the module
                        // brush and group index with parameter true; countSl + 1 covers the header
                        // line too.
                        rColors.AddRange(Enumerable.Repeat((Brush)_rColorMConverter.Convert(new object[] { selBrush, countLay },
                            null, true, null), countSl + 1));
                    }
                    else
                    {
                        str.AppendLine(el.MessageLine);
                        // Two brushes cover the header and the message line.
                        rColors.AddRange(Enumerable.Repeat((Brush)_rColorMConverter.Convert(new object[] { selBrush, countLay },
                            null, true, null), 2));
                    }
                }
                // LColors is replaced before the text, so any redraw caused by assigning Text
                // already finds brushes for the new lines.
                LColors = rColors.ToArray();
                tEditor.Text = str.ToString();
                tEditorLines.Text = numberb.ToString();
            }
        }

        /// <summary>
        /// Rebuilds on every visibility change; FillDocument itself does nothing while the control
        /// is hidden.
        /// </summary>
        private void StructViewerControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FillDocument();
        }

        /// <summary>
        /// Runs once: it removes itself, hooks both editors' ScrollChanged to one shared handler,
        /// and watches the main editor's ScrollViewer ViewportHeight. The direct call with a null
        /// argument applies the initial height.
        /// </summary>
        private void tEditorTextView_Loaded(object sender, RoutedEventArgs e)
        {
            // синхронизация скроллинга.
            this.tEditor.ScrollChanged += Editor_ScrollChanged;

            this.tEditorLines.ScrollChanged += Editor_ScrollChanged;

            // Removal works with a new delegate instance because delegates compare equal by target
            // and method.
            this.tEditor.TextArea.TextView.Loaded -= new RoutedEventHandler(tEditorTextView_Loaded);

            DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(
              ScrollViewer.ViewportHeightProperty, typeof(ScrollViewer));

            dpd.AddValueChanged(this.tEditor.TextArea.TextView.ScrollOwner, tEditorViewportHeightPropertyChanged);

            tEditorViewportHeightPropertyChanged(this.tEditor.TextArea.TextView.ScrollOwner, null);
        }

        /// <summary>
        /// Whichever editor scrolled becomes the source, and both editors are moved to its vertical
        /// offset. The inequality checks stop the echo: the follower's own ScrollChanged then sees
        /// equal offsets and changes nothing.
        /// </summary>
        private void Editor_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Senders that are not a TextEditor are ignored.
            var edi = sender as ICSharpCode.AvalonEdit.TextEditor;
            if (edi != null)
            {
                if (this.tEditor.VerticalOffset != edi.VerticalOffset)
                {
                    this.tEditor.ScrollToVerticalOffset(edi.VerticalOffset);
                }

                if (this.tEditorLines.VerticalOffset != edi.VerticalOffset)
                {
                    this.tEditorLines.ScrollToVerticalOffset(edi.VerticalOffset);
                }
            }
        }

        /// <summary>
        /// Same alignment as Editor_ScrollChanged, but driven by a TextView sender and comparing
        /// the text views' offsets.
        /// </summary>
        private void TextView_ScrollOffsetChanged(object sender, EventArgs e)
        {
            if (sender is ICSharpCode.AvalonEdit.Rendering.TextView txtView)
            {
                if (this.tEditor.TextArea.TextView.VerticalOffset != txtView.VerticalOffset)
                {
                    this.tEditor.ScrollToVerticalOffset(txtView.VerticalOffset);
                }

                if (this.tEditorLines.TextArea.TextView.VerticalOffset != txtView.VerticalOffset)
                {
                    this.tEditorLines.ScrollToVerticalOffset(txtView.VerticalOffset);
                }
            }
        }

        /// <summary>
        /// The numbers editor takes the main editor's viewport height, which excludes its scroll
        /// bars, so both visible areas have the same height.
        /// </summary>
        private void tEditorViewportHeightPropertyChanged(object sender, EventArgs e)
        {
            var scr = sender as ScrollViewer;
            if (scr != null)
            {
                this.tEditorLines.Height = scr.ViewportHeight;
            }
        }

        /// <summary>
        /// Runs CopyToBufferCommand with IsAll false only when a command is bound, the Selection
        /// reports a selection and Shift is held; it returns true exactly in that case and false
        /// otherwise, for both copy and cut.
        /// </summary>
        private bool OnCopy()
        {
            if (CopyToBufferCommand != null && Selection.IsSelection && Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
            {
                CopyToBufferCommand.Execute(new CopyParameters()
                {
                    Owner = Window.GetWindow(this),
                    IsAll = false
                });
                return true;
            }
            return false;
        }


        /// <summary>
        /// Sizes the numbers column to its content, e.g. ExtentWidth 27.4 gives 28 + 3 = 31. Width
        /// is assigned only when it differs, because each assignment causes another layout pass and
        /// another LayoutUpdated; the check lets this settle.
        /// </summary>
        private void TEditorLines_LayoutUpdated(object sender, EventArgs e)
        {
            double newWidth = Math.Ceiling(tEditorLines.ExtentWidth) + 3;
            if (tEditorLines.Width != newWidth)
            {
                tEditorLines.Width = newWidth;
            }
        }

        /// <summary>
        /// Attached to the current Selection's UpdateChangesHandle; any update it raises rebuilds
        /// the text.
        /// </summary>
        protected void OnUpdateSelection(object sender, EventArgs e)
        {
            FillDocument();
        }
    }
}
