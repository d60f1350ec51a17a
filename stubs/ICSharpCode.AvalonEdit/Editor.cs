// Stand-in for the editor control of AvalonEdit (ICSharpCode.AvalonEdit.TextEditor with its text
// area, caret, selection and text view), as customised for the history browser (the Custom*
// hooks); no registry here serves it. A read-only view: the editor's template is a scroll viewer
// around the text area, which shows the text view (the document's lines, see Rendering.cs), places
// the caret and the selection with the mouse and the keys, and lets the Custom* hooks take the
// caret moves, copy, cut and select-all first.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Rendering;

[assembly: XmlnsDefinition("http://icsharpcode.net/sharpdevelop/avalonedit", "ICSharpCode.AvalonEdit")]

namespace ICSharpCode.AvalonEdit
{
    public class TextEditor : Control
    {
        static TextEditor()
        {
            // The default template: the text area in a scroll viewer that it scrolls itself (IScrollInfo).
            Func<string, Binding> fromEditor = path => new Binding(path) { RelativeSource = RelativeSource.TemplatedParent };
            var scroll = new FrameworkElementFactory(typeof(ScrollViewer));
            scroll.SetValue(ScrollViewer.CanContentScrollProperty, true);
            scroll.SetValue(UIElement.FocusableProperty, false);
            scroll.SetBinding(ContentControl.ContentProperty, fromEditor("TextArea"));
            scroll.SetBinding(ScrollViewer.HorizontalScrollBarVisibilityProperty, fromEditor("HorizontalScrollBarVisibility"));
            scroll.SetBinding(ScrollViewer.VerticalScrollBarVisibilityProperty, fromEditor("VerticalScrollBarVisibility"));
            var border = new FrameworkElementFactory(typeof(Border));
            border.SetBinding(Border.BackgroundProperty, fromEditor("Background"));
            border.SetBinding(Border.BorderBrushProperty, fromEditor("BorderBrush"));
            border.SetBinding(Border.BorderThicknessProperty, fromEditor("BorderThickness"));
            border.AppendChild(scroll);
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TextEditor), new FrameworkPropertyMetadata(typeof(TextEditor)));
            TemplateProperty.OverrideMetadata(typeof(TextEditor), new FrameworkPropertyMetadata(new ControlTemplate(typeof(TextEditor)) { VisualTree = border }));
        }

        /// <summary>Keyboard focus goes on to the text area, which takes the keys.</summary>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (e.NewFocus == this)
                e.Handled = TextArea.Focus();
        }

        public TextEditor()
        {
            TextArea = new TextArea();
            Document = new TextDocument();
            TextArea.TextView.ScrollOffsetChanged += (sender, e) => ScrollChanged?.Invoke(this, null);
        }

        public TextArea TextArea { get; private set; }

        public TextDocument Document
        {
            get { return TextArea.Document; }
            set { TextArea.Document = value; }
        }

        public string Text
        {
            get { return Document.Text; }
            set { Document.Text = value; TextArea.ResetSelection(); CaretOffset = 0; }
        }

        public int CaretOffset
        {
            get { return TextArea.Caret.Offset; }
            set { TextArea.Caret.Offset = value; }
        }

        public string SelectedText
        {
            get { return TextArea.Selection.GetText(Document); }
        }

        /// <summary>
        /// These are plain properties here, not dependency properties as in AvalonEdit, so they
        /// can't be binding targets or style setters. Nothing in this file reads IsReadOnly,
        /// WordWrap or ShowLineNumbers.
        /// </summary>
        public bool IsReadOnly { get; set; }
        public ScrollBarVisibility HorizontalScrollBarVisibility { get; set; } = ScrollBarVisibility.Auto;
        public ScrollBarVisibility VerticalScrollBarVisibility { get; set; } = ScrollBarVisibility.Auto;
        public bool WordWrap { get; set; }
        public bool ShowLineNumbers { get; set; }

        public double VerticalOffset { get { return TextArea.TextView.VerticalOffset; } }
        public double HorizontalOffset { get { return TextArea.TextView.HorizontalOffset; } }
        public double ExtentWidth { get { return TextArea.TextView.ExtentWidth; } }
        public double ExtentHeight { get { return TextArea.TextView.ExtentHeight; } }

        public event ScrollChangedEventHandler ScrollChanged;

        public void ScrollToVerticalOffset(double offset) { TextArea.TextView.SetVerticalOffset(offset); }
        public void ScrollToHorizontalOffset(double offset) { TextArea.TextView.SetHorizontalOffset(offset); }

        /// <summary>Scrolls the line (1-based) into view when it is outside it.</summary>
        public void ScrollToLine(int line)
        {
            var view = TextArea.TextView;
            double top = (line - 1) * view.DefaultLineHeight;
            if (top < view.VerticalOffset || top + view.DefaultLineHeight > view.VerticalOffset + view.ViewportHeight)
                view.SetVerticalOffset(top);
        }

        public void Select(int start, int length) { TextArea.Selection = Selection.Create(TextArea, start, start + length); }
        public void SelectAll() { Select(0, Document.TextLength); }
    }
}

namespace ICSharpCode.AvalonEdit.Editing
{
    public enum CaretMovementType
    {
        None, CharLeft, CharRight, Backspace, WordLeft, WordRight, LineUp, LineDown, PageUp, PageDown,
        LineStart, LineEnd, DocumentStart, DocumentEnd
    }

    public enum MouseSelectionMode
    {
        None, Drag, Normal, WholeWord, WholeLine, Rectangular
    }

    public class Caret
    {
        private readonly TextArea _textArea;
        private int _offset;

        internal Caret(TextArea textArea) { _textArea = textArea; }

        public int Offset
        {
            get { return _offset; }
            set { _offset = Math.Max(0, Math.Min(value, _textArea.Document.TextLength)); PositionChanged?.Invoke(this, EventArgs.Empty); }
        }

        /// <summary>The line (1-based) of the caret's offset.</summary>
        public int Line { get { return _textArea.Document.GetLineByOffset(_offset).LineNumber; } set { Position = new TextViewPosition(value, Column); } }

        /// <summary>The column (1-based) of the caret's offset in its line.</summary>
        public int Column { get { return _offset - _textArea.Document.GetLineByOffset(_offset).Offset + 1; } set { Position = new TextViewPosition(Line, value); } }

        public TextViewPosition Position
        {
            get { return new TextViewPosition(Line, Column, Column - 1) { IsAtEndOfLine = _offset == _textArea.Document.GetLineByOffset(_offset).EndOffset }; }
            set { Offset = _textArea.OffsetOf(value); }
        }
        public double DesiredXPos { get; set; }
        public event EventHandler PositionChanged;

        /// <summary>Hook of the customised editor: moves the caret while the mouse drags a selection past the view.</summary>
        public event Func<MouseSelectionMode, MouseEventArgs, double, Rect, bool> ExtendMouseMoveCaretToView;

        /// <summary>Scrolls the caret's line into view.</summary>
        public void BringCaretToView()
        {
            // This only scrolls vertically; AvalonEdit's caret also scrolls horizontally to bring
            // a caret beyond the viewport's width into view.
            var view = _textArea.TextView;
            double top = (Line - 1) * view.DefaultLineHeight;
            if (top < view.VerticalOffset) view.SetVerticalOffset(top);
            else if (top + view.DefaultLineHeight > view.VerticalOffset + view.ViewportHeight) view.SetVerticalOffset(top + view.DefaultLineHeight - view.ViewportHeight);
        }

        internal bool RaiseExtendMouseMove(MouseSelectionMode mode, MouseEventArgs e, double border, Rect rect)
        {
            return ExtendMouseMoveCaretToView != null && ExtendMouseMoveCaretToView(mode, e, border, rect);
        }
    }

    public class Selection
    {
        public int StartOffset { get; private set; }
        public int EndOffset { get; private set; }
        public bool IsEmpty { get { return StartOffset == EndOffset; } }
        public int Length { get { return EndOffset - StartOffset; } }

        public static Selection Create(TextArea textArea, int startOffset, int endOffset)
        {
            return new Selection { StartOffset = Math.Min(startOffset, endOffset), EndOffset = Math.Max(startOffset, endOffset) };
        }

        /// <summary>A selection between two positions given as line and column (1-based) of the text area's document.</summary>
        public static Selection Create(TextArea textArea, TextViewPosition start, TextViewPosition end)
        {
            return Create(textArea, textArea.OffsetOf(start), textArea.OffsetOf(end));
        }

        public string GetText(TextDocument document)
        {
            return IsEmpty ? string.Empty : document.GetText(StartOffset, Length);
        }
    }

    /// <summary>
    /// The text area: hosts the text view, scrolls it for its scroll viewer, and places the caret and
    /// the selection (mouse, arrows, Home/End, Page keys, Shift to extend; Ctrl+C, Ctrl+X, Ctrl+A).
    /// </summary>
    public class TextArea : Control, IScrollInfo
    {
        static TextArea()
        {
            // No theme template: the text view is its one child.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TextArea), new FrameworkPropertyMetadata(typeof(TextArea)));
        }

        private Selection _selection = Selection.Create(null, 0, 0);
        private int _anchor;

        public TextArea()
        {
            Caret = new Caret(this);
            TextView = new TextView { TextArea = this, Document = new TextDocument() };
            AddVisualChild(TextView);
            Focusable = true;
            FocusVisualStyle = null;
            Caret.PositionChanged += (sender, e) => TextView.InvalidateVisual();
        }

        public Caret Caret { get; private set; }
        public TextView TextView { get; private set; }

        public TextDocument Document
        {
            get { return TextView.Document; }
            set { TextView.Document = value; }
        }

        public Selection Selection
        {
            get { return _selection; }
            set
            {
                var old = _selection;
                _selection = value ?? Selection.Create(this, 0, 0);
                if (old.StartOffset != _selection.StartOffset) SelectionStartChanged?.Invoke(this, EventArgs.Empty);
                if (old.EndOffset != _selection.EndOffset) SelectionEndChanged?.Invoke(this, EventArgs.Empty);
                SelectionChanged?.Invoke(this, EventArgs.Empty);
                TextView.InvalidateVisual();
            }
        }

        public event EventHandler SelectionChanged;
        public event EventHandler SelectionStartChanged;
        public event EventHandler SelectionEndChanged;

        /// <summary>Hooks of the customised editor that replace its own caret moves, copy, cut and select-all.</summary>
        public event Func<CaretMovementType, bool> CustomMoveCaret;
        public event Func<bool> CustomCopy;
        public event Func<bool> CustomCut;
        public event Func<bool> CustomSelectAll;

        public void ClearSelection() { Selection = Selection.Create(this, Caret.Offset, Caret.Offset); }

        /// <summary>A new text drops the selection, as replacing a document's whole text does.</summary>
        internal void ResetSelection() { _selection = Selection.Create(this, 0, 0); _anchor = 0; }

        /// <summary>Runs the hook for a caret move; false when no hook took it.</summary>
        public bool MoveCaret(CaretMovementType direction)
        {
            return CustomMoveCaret != null && CustomMoveCaret(direction);
        }

        public bool Copy() { return CustomCopy != null && CustomCopy(); }
        public bool Cut() { return CustomCut != null && CustomCut(); }
        public bool SelectAll() { return CustomSelectAll != null && CustomSelectAll(); }

        /// <summary>The offset of a line and column (both 1-based), kept inside the document.</summary>
        internal int OffsetOf(TextViewPosition position)
        {
            var line = Document.GetLineByNumber(Math.Max(1, Math.Min(Document.LineCount, position.Line)));
            return line.Offset + Math.Min(line.Length, Math.Max(0, position.Column - 1));
        }

        private void MoveTo(int offset, bool extend)
        {
            if (!extend) _anchor = offset;
            Caret.Offset = offset;
            Selection = Selection.Create(this, _anchor, Caret.Offset);
            Caret.BringCaretToView();
        }

        /// <summary>
        /// Every click only places the caret, with Shift extending from the anchor; unlike
        /// AvalonEdit, a double click doesn't select a word and a triple click doesn't select a
        /// line.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            Focus();
            var position = TextView.GetPosition(Mouse.GetPosition(TextView));
            if (position.HasValue)
                MoveTo(OffsetOf(position.Value), Keyboard.Modifiers.HasFlag(ModifierKeys.Shift));
            CaptureMouse();
            e.Handled = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!IsMouseCaptured || e.LeftButton != MouseButtonState.Pressed) return;
            Point point = e.GetPosition(TextView);
            if ((point.Y < 0 || point.Y > TextView.ViewportHeight)
                && Caret.RaiseExtendMouseMove(MouseSelectionMode.Normal, e, 0, new Rect(TextView.RenderSize)))
                return;
            var position = TextView.GetPosition(point);
            if (position.HasValue)
                MoveTo(OffsetOf(position.Value), true);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            ReleaseMouseCapture();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            bool ctrl = Keyboard.Modifiers.HasFlag(ModifierKeys.Control), shift = Keyboard.Modifiers.HasFlag(ModifierKeys.Shift);
            if (ctrl && (e.Key == Key.C || e.Key == Key.Insert || e.Key == Key.X))
            {
                // Without a CustomCut hook, Ctrl+X only copies the selection and leaves the text
                // in place, where AvalonEdit's cut also removes the selected text from a writable
                // document.
                if (!(e.Key == Key.X ? Cut() : Copy()) && !Selection.IsEmpty)
                    Clipboard.SetText(Selection.GetText(Document));
                e.Handled = true;
                return;
            }
            if (ctrl && e.Key == Key.A)
            {
                if (!SelectAll()) { MoveTo(0, false); MoveTo(Document.TextLength, true); }
                e.Handled = true;
                return;
            }
            CaretMovementType move;
            switch (e.Key)
            {
                case Key.Left: move = ctrl ? CaretMovementType.WordLeft : CaretMovementType.CharLeft; break;
                case Key.Right: move = ctrl ? CaretMovementType.WordRight : CaretMovementType.CharRight; break;
                case Key.Up: move = CaretMovementType.LineUp; break;
                case Key.Down: move = CaretMovementType.LineDown; break;
                case Key.PageUp: move = CaretMovementType.PageUp; break;
                case Key.PageDown: move = CaretMovementType.PageDown; break;
                case Key.Home: move = ctrl ? CaretMovementType.DocumentStart : CaretMovementType.LineStart; break;
                case Key.End: move = ctrl ? CaretMovementType.DocumentEnd : CaretMovementType.LineEnd; break;
                default: return;
            }
            e.Handled = true;
            if (MoveCaret(move))
                return;
            var line = Document.GetLineByOffset(Caret.Offset);
            int lines = Math.Max(1, (int)(TextView.ViewportHeight / TextView.DefaultLineHeight));
            switch (move)
            {
                // Ctrl+Left and Ctrl+Right move one character like the plain arrows here, not to
                // the previous or next word as in AvalonEdit. At a line start the step back
                // crosses the whole line break (2 offsets for \r\n) to the previous line's end,
                // and at offset 0 it stays put.
                case CaretMovementType.CharLeft: case CaretMovementType.WordLeft: MoveTo(Math.Max(0, Caret.Offset - (Caret.Offset > line.Offset ? 1 : line.Offset - (line.LineNumber > 1 ? Document.GetLineByNumber(line.LineNumber - 1).EndOffset : 0))), shift); break;
                case CaretMovementType.CharRight: case CaretMovementType.WordRight: MoveTo(Caret.Offset < line.EndOffset ? Caret.Offset + 1 : Math.Min(Document.TextLength, line.Offset + line.TotalLength), shift); break;
                // Up, Down and the Page keys keep the caret's column number and clamp it to the
                // target line's length. AvalonEdit instead uses DesiredXPos to keep the visual x
                // position; DesiredXPos is never read here.
                case CaretMovementType.LineUp: MoveTo(OffsetOf(new TextViewPosition(line.LineNumber - 1, Caret.Column)), shift); break;
                case CaretMovementType.LineDown: MoveTo(OffsetOf(new TextViewPosition(line.LineNumber + 1, Caret.Column)), shift); break;
                case CaretMovementType.PageUp: MoveTo(OffsetOf(new TextViewPosition(line.LineNumber - lines, Caret.Column)), shift); break;
                case CaretMovementType.PageDown: MoveTo(OffsetOf(new TextViewPosition(line.LineNumber + lines, Caret.Column)), shift); break;
                case CaretMovementType.LineStart: MoveTo(line.Offset, shift); break;
                case CaretMovementType.LineEnd: MoveTo(line.EndOffset, shift); break;
                case CaretMovementType.DocumentStart: MoveTo(0, shift); break;
                case CaretMovementType.DocumentEnd: MoveTo(Document.TextLength, shift); break;
            }
        }

        // The text view is the one child.
        protected override int VisualChildrenCount { get { return 1; } }
        protected override Visual GetVisualChild(int index) { return TextView; }
        protected override Size MeasureOverride(Size constraint) { TextView.Measure(constraint); return TextView.DesiredSize; }
        protected override Size ArrangeOverride(Size arrangeBounds) { TextView.Arrange(new Rect(arrangeBounds)); return arrangeBounds; }

        // IScrollInfo, for the editor's scroll viewer: the text view's.
        IScrollInfo View { get { return TextView; } }
        public bool CanVerticallyScroll { get { return View.CanVerticallyScroll; } set { View.CanVerticallyScroll = value; } }
        public bool CanHorizontallyScroll { get { return View.CanHorizontallyScroll; } set { View.CanHorizontallyScroll = value; } }
        public double ExtentWidth { get { return View.ExtentWidth; } }
        public double ExtentHeight { get { return View.ExtentHeight; } }
        public double ViewportWidth { get { return View.ViewportWidth; } }
        public double ViewportHeight { get { return View.ViewportHeight; } }
        public double HorizontalOffset { get { return View.HorizontalOffset; } }
        public double VerticalOffset { get { return View.VerticalOffset; } }
        public ScrollViewer ScrollOwner { get { return View.ScrollOwner; } set { View.ScrollOwner = value; } }
        public void LineUp() { View.LineUp(); }
        public void LineDown() { View.LineDown(); }
        public void LineLeft() { View.LineLeft(); }
        public void LineRight() { View.LineRight(); }
        public void PageUp() { View.PageUp(); }
        public void PageDown() { View.PageDown(); }
        public void PageLeft() { View.PageLeft(); }
        public void PageRight() { View.PageRight(); }
        public void MouseWheelUp() { View.MouseWheelUp(); }
        public void MouseWheelDown() { View.MouseWheelDown(); }
        public void MouseWheelLeft() { View.MouseWheelLeft(); }
        public void MouseWheelRight() { View.MouseWheelRight(); }
        public void SetHorizontalOffset(double offset) { View.SetHorizontalOffset(offset); }
        public void SetVerticalOffset(double offset) { View.SetVerticalOffset(offset); }
        public Rect MakeVisible(Visual visual, Rect rectangle) { return View.MakeVisible(visual, rectangle); }
    }
}
