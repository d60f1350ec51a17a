// Stand-in for the editor control of AvalonEdit (ICSharpCode.AvalonEdit.TextEditor with its text
// area, caret, selection and text view), as customised for the history browser (the Custom*
// hooks); no registry here serves it. A plain control: it keeps the document, the caret and the
// selection and raises the hooks, but draws no text and lays out no visual lines.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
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
        public TextEditor()
        {
            TextArea = new TextArea();
            Document = new TextDocument();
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
            set { Document.Text = value; CaretOffset = 0; }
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

        public bool IsReadOnly { get; set; }
        public ScrollBarVisibility HorizontalScrollBarVisibility { get; set; }
        public ScrollBarVisibility VerticalScrollBarVisibility { get; set; }
        public bool WordWrap { get; set; }
        public bool ShowLineNumbers { get; set; }

        public double VerticalOffset { get { return TextArea.TextView.VerticalOffset; } }
        public double HorizontalOffset { get { return TextArea.TextView.HorizontalOffset; } }
        public double ExtentWidth { get { return TextArea.TextView.ExtentWidth; } }
        public double ExtentHeight { get { return TextArea.TextView.ExtentHeight; } }

        public event ScrollChangedEventHandler ScrollChanged;

        public void ScrollToVerticalOffset(double offset)
        {
            TextArea.TextView.SetVerticalOffset(offset);
            ScrollChanged?.Invoke(this, null);
        }

        public void ScrollToHorizontalOffset(double offset)
        {
            TextArea.TextView.SetHorizontalOffset(offset);
            ScrollChanged?.Invoke(this, null);
        }

        public void ScrollToLine(int line) { }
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
        private int _offset;
        public int Offset
        {
            get { return _offset; }
            set { _offset = value; PositionChanged?.Invoke(this, EventArgs.Empty); }
        }
        public int Line { get; set; }
        public int Column { get; set; }
        public TextViewPosition Position
        {
            get { return new TextViewPosition(Line, Column); }
            set { Line = value.Line; Column = value.Column; }
        }
        public double DesiredXPos { get; set; }
        public event EventHandler PositionChanged;

        /// <summary>Hook of the customised editor: moves the caret while the mouse drags a selection past the view.</summary>
        public event Func<MouseSelectionMode, MouseEventArgs, double, Rect, bool> ExtendMouseMoveCaretToView;

        public void BringCaretToView() { }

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
            var doc = textArea.Document;
            Func<TextViewPosition, int> offset = p => doc.GetLineByNumber(Math.Max(1, Math.Min(doc.LineCount, p.Line))).Offset + Math.Max(0, p.Column - 1);
            return Create(textArea, offset(start), offset(end));
        }

        public string GetText(TextDocument document)
        {
            return IsEmpty ? string.Empty : document.GetText(StartOffset, Length);
        }
    }

    public class TextArea : Control
    {
        private Selection _selection = Selection.Create(null, 0, 0);

        public TextArea()
        {
            Caret = new Caret();
            TextView = new TextView();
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

        /// <summary>Runs the hook for a caret move; false when no hook took it.</summary>
        public bool MoveCaret(CaretMovementType direction)
        {
            return CustomMoveCaret != null && CustomMoveCaret(direction);
        }

        public bool Copy() { return CustomCopy != null && CustomCopy(); }
        public bool Cut() { return CustomCut != null && CustomCut(); }
        public bool SelectAll() { return CustomSelectAll != null && CustomSelectAll(); }
    }
}
