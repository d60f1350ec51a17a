// Stand-in for the rendering layer of AvalonEdit (ICSharpCode.AvalonEdit.Rendering); no registry
// here serves it. The view keeps the document, its scroll position and the colorizers and
// background renderers that callers add; it builds one visual line per document line and does not
// draw text.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using ICSharpCode.AvalonEdit.Document;

namespace ICSharpCode.AvalonEdit.Rendering
{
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
        internal VisualLine(DocumentLine line)
        {
            FirstDocumentLine = line;
            Elements = new List<VisualLineElement>();
        }

        public DocumentLine FirstDocumentLine { get; private set; }
        public int StartOffset { get { return FirstDocumentLine.Offset; } }
        public List<VisualLineElement> Elements { get; private set; }
        public double VisualTop { get; internal set; }
        public double Height { get; internal set; }

        public TextLine GetTextLine(int visualColumn, bool isAtEndOfLine = false) { return null; }

        public double GetTextLineVisualXPosition(TextLine textLine, int visualColumn) { return 0; }

        public TextViewPosition GetTextViewPosition(Point visualPosition, bool allowVirtualSpace)
        {
            return new TextViewPosition(FirstDocumentLine.LineNumber, 1, 0);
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

        public TextView()
        {
            LineTransformers = new ObservableCollection<IVisualLineTransformer>();
            BackgroundRenderers = new ObservableCollection<IBackgroundRenderer>();
            Options = new TextEditorOptions();
        }

        public TextDocument Document
        {
            get { return _document; }
            set { _document = value; _visualLines.Clear(); }
        }

        public ObservableCollection<IVisualLineTransformer> LineTransformers { get; private set; }
        public ObservableCollection<IBackgroundRenderer> BackgroundRenderers { get; private set; }
        public TextEditorOptions Options { get; private set; }
        public double DefaultLineHeight { get { return 16; } }

        public Vector ScrollOffset { get { return _offset; } }
        public Size ScrollViewport { get { return new Size(ActualWidth, ActualHeight); } }
        public event EventHandler ScrollOffsetChanged;
        public event EventHandler VisualLinesChanged;

        public ReadOnlyCollection<VisualLine> VisualLines
        {
            get { return new ReadOnlyCollection<VisualLine>(_visualLines.Values.OrderBy(v => v.StartOffset).ToList()); }
        }

        public VisualLine GetOrConstructVisualLine(DocumentLine line)
        {
            VisualLine visual;
            if (!_visualLines.TryGetValue(line, out visual))
            {
                visual = new VisualLine(line) { VisualTop = (line.LineNumber - 1) * DefaultLineHeight, Height = DefaultLineHeight };
                foreach (var t in LineTransformers) t.Transform(visual);
                _visualLines[line] = visual;
            }
            return visual;
        }

        /// <summary>Builds the visual lines of the lines in view.</summary>
        public void EnsureVisualLines()
        {
            if (_document == null) return;
            int first = (int)(_offset.Y / DefaultLineHeight) + 1;
            int count = (int)Math.Ceiling(Math.Max(ActualHeight, DefaultLineHeight) / DefaultLineHeight);
            for (int n = first; n <= Math.Min(_document.LineCount, first + count); n++)
                GetOrConstructVisualLine(_document.GetLineByNumber(n));
        }

        /// <summary>Drops the visual lines so that the colorizers run again.</summary>
        public void Redraw()
        {
            _visualLines.Clear();
            InvalidateVisual();
            VisualLinesChanged?.Invoke(this, EventArgs.Empty);
        }

        public TextViewPosition? GetPosition(Point visualPosition)
        {
            if (_document == null || _document.LineCount == 0) return null;
            int line = (int)((visualPosition.Y + _offset.Y) / DefaultLineHeight) + 1;
            return new TextViewPosition(Math.Max(1, Math.Min(_document.LineCount, line)), 1, 0);
        }

        internal void SetVerticalOffset(double offset) { _offset.Y = offset; ScrollOffsetChanged?.Invoke(this, EventArgs.Empty); }
        internal void SetHorizontalOffset(double offset) { _offset.X = offset; ScrollOffsetChanged?.Invoke(this, EventArgs.Empty); }

        // IScrollInfo
        public bool CanVerticallyScroll { get; set; }
        public bool CanHorizontallyScroll { get; set; }
        public double ExtentWidth { get { return ActualWidth; } }
        public double ExtentHeight { get { return _document == null ? 0 : _document.LineCount * DefaultLineHeight; } }
        public double ViewportWidth { get { return ActualWidth; } }
        public double ViewportHeight { get { return ActualHeight; } }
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
        public void MouseWheelUp() { LineUp(); }
        public void MouseWheelDown() { LineDown(); }
        public void MouseWheelLeft() { LineLeft(); }
        public void MouseWheelRight() { LineRight(); }
        public void SetVerticalOffset(double offset, bool notify = true) { SetVerticalOffset(offset); }
        public void SetHorizontalOffset(double offset, bool notify = true) { SetHorizontalOffset(offset); }
        void IScrollInfo.SetVerticalOffset(double offset) { SetVerticalOffset(offset); }
        void IScrollInfo.SetHorizontalOffset(double offset) { SetHorizontalOffset(offset); }
        public Rect MakeVisible(Visual visual, Rect rectangle) { return rectangle; }
    }
}
