// Stand-in for the rendering layer of AvalonEdit (ICSharpCode.AvalonEdit.Rendering); no registry
// here serves it. The view keeps the document and its scroll position and draws the lines in view:
// the background renderers that callers add, the selection, the text with the runs that the
// colorizers restyle (foreground, background, weight), and the caret. One visual line per document
// line, holding one text line that the WPF text formatter sets in the view's font; no wrapping and
// no virtual space. Columns under a point, and a column's x, come from that text line.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;

namespace ICSharpCode.AvalonEdit.Rendering
{
    /// <summary>
    /// Colorizers run once per line, when GetOrConstructVisualLine first builds it, and only record
    /// ranges that OnRender then paints over a freshly formatted line. A built line is reused until
    /// the text changes or Redraw clears the cache. Hit testing and the caret's x use a separately
    /// formatted TextLine, while drawing uses FormattedText in the same font.
    /// </summary>
    public enum KnownLayer
    {
        Background, Selection, Text, Caret
    }

    public interface IBackgroundRenderer
    {
        KnownLayer Layer { get; }
        void Draw(TextView textView, DrawingContext drawingContext);
    }

    public interface IVisualLineTransformer
    {
        void Transform(VisualLine line);
    }

    public class TextEditorOptions
    {
        public bool EnableVirtualSpace { get; set; }
    }

    public struct TextViewPosition
    {
        public TextViewPosition(int line, int column) : this(line, column, -1) { }

        public TextViewPosition(int line, int column, int visualColumn)
        {
            Line = line;
            Column = column;
            VisualColumn = visualColumn;
            IsAtEndOfLine = false;
        }

        public int Line { get; set; }
        public int Column { get; set; }
        public int VisualColumn { get; set; }
        public bool IsAtEndOfLine { get; set; }
    }

    public class VisualLineElementTextRunProperties
    {
        public Brush ForegroundBrush { get; private set; }
        public Brush BackgroundBrush { get; private set; }
        /// <summary>
        /// Defaults to Consolas whatever the view's font is, and OnRender applies only its Weight;
        /// in AvalonEdit the run's typeface starts from the view's font, and a set typeface changes
        /// the whole face.
        /// </summary>
        public Typeface Typeface { get; private set; } = new Typeface("Consolas");

        public void SetForegroundBrush(Brush brush) { ForegroundBrush = brush; }
        public void SetBackgroundBrush(Brush brush) { BackgroundBrush = brush; }
        public void SetTypeface(Typeface typeface) { Typeface = typeface; }
    }

    /// <summary>A run of a visual line, from one offset of the document to another.</summary>
    public class VisualLineElement
    {
        public VisualLineElement(int relativeStart, int length)
        {
            RelativeTextOffset = relativeStart;
            DocumentLength = length;
            TextRunProperties = new VisualLineElementTextRunProperties();
        }

        public int RelativeTextOffset { get; private set; }
        public int DocumentLength { get; private set; }
        public VisualLineElementTextRunProperties TextRunProperties { get; private set; }
    }

    public class VisualLine
    {
        private readonly TextView _textView;
        private TextLine _textLine;

        internal VisualLine(TextView textView, DocumentLine line)
        {
            _textView = textView;
            FirstDocumentLine = line;
            Elements = new List<VisualLineElement>();
        }

        public DocumentLine FirstDocumentLine { get; private set; }
        public int StartOffset { get { return FirstDocumentLine.Offset; } }
        public List<VisualLineElement> Elements { get; private set; }
        public double VisualTop { get; internal set; }
        public double Height { get; internal set; }

        /// <summary>The text line holding a column: the line's only one, as nothing wraps.</summary>
        public TextLine GetTextLine(int visualColumn, bool isAtEndOfLine = false)
        {
            return _textLine ?? (_textLine = _textView.FormatLine(FirstDocumentLine));
        }

        /// <summary>The x of a column's left edge, from the line's start.</summary>
        public double GetTextLineVisualXPosition(TextLine textLine, int visualColumn)
        {
            if (textLine == null) throw new ArgumentNullException("textLine");
            return textLine.GetDistanceFromCharacterHit(new CharacterHit(Math.Max(0, Math.Min(visualColumn, FirstDocumentLine.Length)), 0));
        }

        /// <summary>The column whose edge is nearest to x (from the line's start, scroll included); 1-based Column.</summary>
        public TextViewPosition GetTextViewPosition(Point visualPosition, bool allowVirtualSpace)
        {
            var hit = GetTextLine(0).GetCharacterHitFromDistance(visualPosition.X);
            int column = Math.Max(0, Math.Min(hit.FirstCharacterIndex + hit.TrailingLength, FirstDocumentLine.Length));
            return new TextViewPosition(FirstDocumentLine.LineNumber, column + 1, column);
        }
    }

    /// <summary>A colorizer: callers override ColorizeLine and call ChangeLinePart for the runs to restyle.</summary>
    public abstract class DocumentColorizingTransformer : IVisualLineTransformer
    {
        private VisualLine _line;

        protected abstract void ColorizeLine(DocumentLine line);

        public void Transform(VisualLine line)
        {
            _line = line;
            ColorizeLine(line.FirstDocumentLine);
            _line = null;
        }

        /// <summary>
        /// Offsets outside the current line are not checked here, and OnRender clamps them later;
        /// AvalonEdit throws ArgumentOutOfRangeException instead. Each call also adds a new,
        /// possibly overlapping element rather than splitting the existing ones.
        /// </summary>
        protected void ChangeLinePart(int startOffset, int endOffset, Action<VisualLineElement> action)
        {
            if (_line == null || endOffset < startOffset) return;
            var element = new VisualLineElement(startOffset - _line.StartOffset, endOffset - startOffset);
            _line.Elements.Add(element);
            action(element);
        }
    }

    public static class BackgroundGeometryBuilder
    {
        /// <summary>The rectangles a segment of the document covers in the view, one per line it spans.</summary>
        public static IEnumerable<Rect> GetRectsForSegment(TextView textView, ISegment segment, bool extendToFullWidthAtLineEnd = false)
        {
            if (textView.Document == null || textView.Document.LineCount == 0) yield break;
            var first = textView.Document.GetLineByOffset(Math.Min(segment.Offset, textView.Document.TextLength));
            var last = textView.Document.GetLineByOffset(Math.Min(segment.EndOffset, textView.Document.TextLength));
            for (int n = first.LineNumber; n <= last.LineNumber; n++)
            {
                var top = (n - 1) * textView.DefaultLineHeight - textView.VerticalOffset;
                yield return new Rect(0, top, Math.Max(textView.ActualWidth, 0), textView.DefaultLineHeight);
            }
        }
    }

    public class TextView : FrameworkElement, IScrollInfo
    {
        private TextDocument _document;
        private readonly Dictionary<DocumentLine, VisualLine> _visualLines = new Dictionary<DocumentLine, VisualLine>();
        private Vector _offset;
        private Size _extent, _viewport;
        private double _textWidth = double.NaN;
        private TextFormatter _formatter;

        public TextView()
        {
            LineTransformers = new ObservableCollection<IVisualLineTransformer>();
            BackgroundRenderers = new ObservableCollection<IBackgroundRenderer>();
            Options = new TextEditorOptions();
        }

        /// <summary>The text area that shows this view (its caret and selection are drawn here).</summary>
        internal TextArea TextArea { get; set; }

        public TextDocument Document
        {
            get { return _document; }
            set
            {
                if (_document != null) _document.TextChanged -= Document_TextChanged;
                _document = value;
                if (_document != null) _document.TextChanged += Document_TextChanged;
                Document_TextChanged(this, EventArgs.Empty);
            }
        }

        private void Document_TextChanged(object sender, EventArgs e)
        {
            _textWidth = double.NaN;
            _visualLines.Clear();
            InvalidateMeasure();
            InvalidateVisual();
        }

        public ObservableCollection<IVisualLineTransformer> LineTransformers { get; private set; }
        public ObservableCollection<IBackgroundRenderer> BackgroundRenderers { get; private set; }
        public TextEditorOptions Options { get; private set; }

        private Typeface Typeface
        {
            get { return new Typeface(TextElement.GetFontFamily(this), TextElement.GetFontStyle(this), TextElement.GetFontWeight(this), TextElement.GetFontStretch(this)); }
        }

        private double FontSize { get { return TextElement.GetFontSize(this); } }

        public double DefaultLineHeight { get { return Math.Ceiling(FontSize * TextElement.GetFontFamily(this).LineSpacing); } }

        private FormattedText Format(string text)
        {
            var foreground = TextElement.GetForeground(this) ?? Brushes.Black;
            return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, Typeface, FontSize, foreground,
                VisualTreeHelper.GetDpi(this).PixelsPerDip);
        }

        private string LineText(DocumentLine line) { return _document.GetText(line.Offset, line.Length); }

        public Vector ScrollOffset { get { return _offset; } }
        public Size ScrollViewport { get { return _viewport; } }
        public event EventHandler ScrollOffsetChanged;
        public event EventHandler VisualLinesChanged;

        /// <summary>
        /// Gives whatever lines have been built, sorted by offset, possibly including lines out of
        /// view, and never throws; AvalonEdit throws VisualLinesInvalidException when its lines are
        /// not valid.
        /// </summary>
        public ReadOnlyCollection<VisualLine> VisualLines
        {
            get { return new ReadOnlyCollection<VisualLine>(_visualLines.Values.OrderBy(v => v.StartOffset).ToList()); }
        }

        public VisualLine GetOrConstructVisualLine(DocumentLine line)
        {
            VisualLine visual;
            if (!_visualLines.TryGetValue(line, out visual))
            {
                visual = new VisualLine(this, line) { VisualTop = (line.LineNumber - 1) * DefaultLineHeight, Height = DefaultLineHeight };
                foreach (var t in LineTransformers) t.Transform(visual);
                _visualLines[line] = visual;
            }
            return visual;
        }

        private int FirstLineInView { get { return (int)(_offset.Y / DefaultLineHeight) + 1; } }
        private int LastLineInView { get { return Math.Min(_document.LineCount, FirstLineInView + (int)Math.Ceiling(Math.Max(_viewport.Height, DefaultLineHeight) / DefaultLineHeight)); } }

        /// <summary>Builds the visual lines of the lines in view.</summary>
        public void EnsureVisualLines()
        {
            if (_document == null) return;
            for (int n = FirstLineInView; n <= LastLineInView; n++)
                GetOrConstructVisualLine(_document.GetLineByNumber(n));
        }

        /// <summary>Drops the visual lines so that the colorizers run again.</summary>
        public void Redraw()
        {
            _visualLines.Clear();
            InvalidateVisual();
            VisualLinesChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The line and column (1-based) under a point of the view; null for an empty document.</summary>
        public TextViewPosition? GetPosition(Point visualPosition)
        {
            if (_document == null || _document.LineCount == 0) return null;
            int number = Math.Max(1, Math.Min(_document.LineCount, (int)((visualPosition.Y + _offset.Y) / DefaultLineHeight) + 1));
            return GetOrConstructVisualLine(_document.GetLineByNumber(number)).GetTextViewPosition(visualPosition + _offset, Options.EnableVirtualSpace);
        }

        /// <summary>A line's text set by the WPF text formatter in the view's font, as it is drawn.</summary>
        internal TextLine FormatLine(DocumentLine line)
        {
            double pixelsPerDip = VisualTreeHelper.GetDpi(this).PixelsPerDip;
            var run = new LineRunProperties(Typeface, FontSize) { PixelsPerDip = pixelsPerDip };
            var source = new LineSource(LineText(line), run) { PixelsPerDip = pixelsPerDip };
            // The formatter takes no infinite width; lines don't wrap.
            return (_formatter ?? (_formatter = TextFormatter.Create())).FormatLine(source, 0, 32000, new LineParagraphProperties(run), null);
        }

        private sealed class LineSource : TextSource
        {
            private readonly string _text;
            private readonly TextRunProperties _run;

            public LineSource(string text, TextRunProperties run) { _text = text; _run = run; }

            public override TextRun GetTextRun(int textSourceCharacterIndex)
            {
                if (textSourceCharacterIndex < _text.Length)
                    return new TextCharacters(_text, textSourceCharacterIndex, _text.Length - textSourceCharacterIndex, _run);
                return new TextEndOfParagraph(1);
            }

            public override TextSpan<CultureSpecificCharacterBufferRange> GetPrecedingText(int textSourceCharacterIndexLimit)
            {
                int length = Math.Min(textSourceCharacterIndexLimit, _text.Length);
                return new TextSpan<CultureSpecificCharacterBufferRange>(length,
                    new CultureSpecificCharacterBufferRange(CultureInfo.CurrentCulture, new CharacterBufferRange(_text, 0, length)));
            }

            public override int GetTextEffectCharacterIndexFromTextSourceCharacterIndex(int textSourceCharacterIndex) { return textSourceCharacterIndex; }
        }

        private sealed class LineRunProperties : TextRunProperties
        {
            private readonly Typeface _typeface;
            private readonly double _size;

            public LineRunProperties(Typeface typeface, double size) { _typeface = typeface; _size = size; }

            public override Typeface Typeface { get { return _typeface; } }
            public override double FontRenderingEmSize { get { return _size; } }
            public override double FontHintingEmSize { get { return _size; } }
            public override TextDecorationCollection TextDecorations { get { return null; } }
            public override Brush ForegroundBrush { get { return Brushes.Black; } }
            public override Brush BackgroundBrush { get { return null; } }
            public override CultureInfo CultureInfo { get { return CultureInfo.CurrentCulture; } }
            public override TextEffectCollection TextEffects { get { return null; } }
        }

        private sealed class LineParagraphProperties : TextParagraphProperties
        {
            private readonly TextRunProperties _run;

            public LineParagraphProperties(TextRunProperties run) { _run = run; }

            public override FlowDirection FlowDirection { get { return FlowDirection.LeftToRight; } }
            public override TextAlignment TextAlignment { get { return TextAlignment.Left; } }
            public override double LineHeight { get { return double.NaN; } }
            public override bool FirstLineInParagraph { get { return true; } }
            public override TextRunProperties DefaultTextRunProperties { get { return _run; } }
            public override TextWrapping TextWrapping { get { return TextWrapping.NoWrap; } }
            public override TextMarkerProperties TextMarkerProperties { get { return null; } }
            public override double Indent { get { return 0; } }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            // The widest line, measured again only when the text changes.
            if (double.IsNaN(_textWidth))
                _textWidth = _document == null ? 0 : _document.Lines.Select(l => Format(LineText(l)).WidthIncludingTrailingWhitespace).DefaultIfEmpty(0).Max();
            _extent = new Size(Math.Ceiling(_textWidth) + 2, _document == null ? 0 : _document.LineCount * DefaultLineHeight);
            _viewport = new Size(double.IsInfinity(availableSize.Width) ? _extent.Width : availableSize.Width,
                                 double.IsInfinity(availableSize.Height) ? _extent.Height : availableSize.Height);
            ScrollOwner?.InvalidateScrollInfo();
            return new Size(Math.Min(_viewport.Width, _extent.Width), Math.Min(_viewport.Height, _extent.Height));
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            if (finalSize != _viewport)
            {
                _viewport = finalSize;
                ScrollOwner?.InvalidateScrollInfo();
            }
            SetOffset(_offset.X, _offset.Y);
            return finalSize;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // A transparent ground, so that the whole view takes the mouse.
            drawingContext.DrawRectangle(Brushes.Transparent, null, new Rect(RenderSize));
            if (_document == null) return;
            drawingContext.PushClip(new RectangleGeometry(new Rect(RenderSize)));
            foreach (var renderer in BackgroundRenderers.Where(r => r.Layer == KnownLayer.Background || r.Layer == KnownLayer.Selection))
                renderer.Draw(this, drawingContext);
            var selection = TextArea != null ? TextArea.Selection : null;
            for (int n = FirstLineInView; n <= LastLineInView; n++)
            {
                var line = _document.GetLineByNumber(n);
                var visual = GetOrConstructVisualLine(line);
                var origin = new Point(-_offset.X, visual.VisualTop - _offset.Y);
                var text = Format(LineText(line));
                if (selection != null && !selection.IsEmpty && selection.StartOffset <= line.EndOffset && selection.EndOffset >= line.Offset)
                {
                    int start = Math.Max(selection.StartOffset, line.Offset) - line.Offset, end = Math.Min(selection.EndOffset, line.EndOffset) - line.Offset;
                    var geometry = text.BuildHighlightGeometry(origin, start, end - start);
                    if (geometry != null) drawingContext.DrawGeometry(SystemColors.HighlightBrush, null, geometry);
                    text.SetForegroundBrush(SystemColors.HighlightTextBrush, start, end - start);
                }
                foreach (var element in visual.Elements)
                {
                    int start = Math.Max(0, element.RelativeTextOffset), length = Math.Min(line.Length, element.RelativeTextOffset + element.DocumentLength) - start;
                    if (length <= 0) continue;
                    var run = element.TextRunProperties;
                    if (run.BackgroundBrush != null)
                    {
                        var geometry = text.BuildHighlightGeometry(origin, start, length);
                        if (geometry != null) drawingContext.DrawGeometry(run.BackgroundBrush, null, geometry);
                    }
                    if (run.ForegroundBrush != null) text.SetForegroundBrush(run.ForegroundBrush, start, length);
                    text.SetFontWeight(run.Typeface.Weight, start, length);
                }
                drawingContext.DrawText(text, origin);
                if (TextArea != null && TextArea.IsKeyboardFocused && TextArea.Caret.Offset >= line.Offset && TextArea.Caret.Offset <= line.EndOffset)
                {
                    int column = TextArea.Caret.Offset - line.Offset;
                    double x = origin.X + visual.GetTextLineVisualXPosition(visual.GetTextLine(column), column);
                    drawingContext.DrawRectangle(TextElement.GetForeground(this) ?? Brushes.Black, null, new Rect(x, origin.Y, 1, DefaultLineHeight));
                }
            }
            foreach (var renderer in BackgroundRenderers.Where(r => r.Layer == KnownLayer.Text || r.Layer == KnownLayer.Caret))
                renderer.Draw(this, drawingContext);
            drawingContext.Pop();
        }

        private void SetOffset(double x, double y)
        {
            var offset = new Vector(Math.Max(0, Math.Min(x, _extent.Width - _viewport.Width)), Math.Max(0, Math.Min(y, _extent.Height - _viewport.Height)));
            if (offset == _offset) return;
            _offset = offset;
            ScrollOwner?.InvalidateScrollInfo();
            InvalidateVisual();
            ScrollOffsetChanged?.Invoke(this, EventArgs.Empty);
        }

        // IScrollInfo
        public bool CanVerticallyScroll { get; set; }
        public bool CanHorizontallyScroll { get; set; }
        public double ExtentWidth { get { return _extent.Width; } }
        public double ExtentHeight { get { return _extent.Height; } }
        public double ViewportWidth { get { return _viewport.Width; } }
        public double ViewportHeight { get { return _viewport.Height; } }
        public double HorizontalOffset { get { return _offset.X; } }
        public double VerticalOffset { get { return _offset.Y; } }
        public ScrollViewer ScrollOwner { get; set; }
        public void LineUp() { SetVerticalOffset(VerticalOffset - DefaultLineHeight); }
        public void LineDown() { SetVerticalOffset(VerticalOffset + DefaultLineHeight); }
        public void LineLeft() { SetHorizontalOffset(HorizontalOffset - DefaultLineHeight); }
        public void LineRight() { SetHorizontalOffset(HorizontalOffset + DefaultLineHeight); }
        public void PageUp() { SetVerticalOffset(VerticalOffset - ViewportHeight); }
        public void PageDown() { SetVerticalOffset(VerticalOffset + ViewportHeight); }
        public void PageLeft() { SetHorizontalOffset(HorizontalOffset - ViewportWidth); }
        public void PageRight() { SetHorizontalOffset(HorizontalOffset + ViewportWidth); }
        public void MouseWheelUp() { SetVerticalOffset(VerticalOffset - SystemParameters.WheelScrollLines * DefaultLineHeight); }
        public void MouseWheelDown() { SetVerticalOffset(VerticalOffset + SystemParameters.WheelScrollLines * DefaultLineHeight); }
        public void MouseWheelLeft() { LineLeft(); }
        public void MouseWheelRight() { LineRight(); }
        public void SetVerticalOffset(double offset) { SetOffset(_offset.X, offset); }
        public void SetHorizontalOffset(double offset) { SetOffset(offset, _offset.Y); }
        /// <summary>
        /// Returns the rectangle without scrolling; AvalonEdit scrolls the rectangle into view.
        /// </summary>
        public Rect MakeVisible(Visual visual, Rect rectangle) { return rectangle; }
    }
}
