// Stand-in for the SyntaxEditor code-editor control: a text box over a Document that holds and
// edits the text, with caret offset, undo, clipboard, printing and the parser service switch.
// No syntax colouring, outlining or semantic parsing is done.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public enum OutliningMode { None, Manual, Automatic }

    public struct DocumentPosition
    {
        public DocumentPosition(int line, int character) { Line = line; Character = character; }
        public int Line { get; private set; }
        public int Character { get; private set; }
    }

    public class Outlining
    {
        public OutliningMode Mode { get; set; }
    }

    public class DocumentLineCollection
    {
        private readonly Document _doc;
        internal DocumentLineCollection(Document doc) { _doc = doc; }
        public int Count { get { return _doc.Text.Split('\n').Length; } }
    }

    public class Document
    {
        private string _text = string.Empty;

        public Document() { Lines = new DocumentLineCollection(this); Outlining = new Outlining(); }

        public event EventHandler TextChanged;

        public string Text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; Modified = true; TextChanged?.Invoke(this, EventArgs.Empty); }
        }

        public bool Modified { get; set; }
        public bool ReadOnly { get; set; }
        public DocumentLineCollection Lines { get; private set; }
        public Outlining Outlining { get; private set; }
        public bool SemanticParsingEnabled { get; set; }
        public bool LexicalParsingEnabled { get; set; }

        /// <summary>Offset in Text of a 0-based line and character.</summary>
        public int PositionToOffset(DocumentPosition position)
        {
            string[] lines = _text.Split('\n');
            int offset = 0;
            for (int i = 0; i < position.Line && i < lines.Length; i++) offset += lines[i].Length + 1;
            return Math.Min(offset + position.Character, _text.Length);
        }
    }

    /// <summary>The caret's offset in the document's text, whose lines end in "\n"; the text box's end in "\r\n".</summary>
    public class Caret
    {
        private readonly SyntaxEditor _editor;
        internal Caret(SyntaxEditor editor) { _editor = editor; }
        public int Offset
        {
            get
            {
                string box = _editor.Box.Text;
                int at = Math.Min(_editor.Box.SelectionStart, box.Length), returns = 0;
                for (int i = 0; i < at; i++) if (box[i] == '\r' && i + 1 < box.Length && box[i + 1] == '\n') returns++;
                return at - returns;
            }
            set
            {
                string text = _editor.Document.Text;
                int at = Math.Max(0, Math.Min(value, text.Length)), lines = 0;
                for (int i = 0; i < at; i++) if (text[i] == '\n') lines++;
                _editor.Box.SelectionStart = at + lines;
                _editor.Box.SelectionLength = 0;
                _editor.Box.ScrollToCaret();
            }
        }
    }

    public class SyntaxEditor : Control
    {
        internal readonly TextBox Box = new TextBox
        {
            Multiline = true, AcceptsTab = true, AcceptsReturn = true, WordWrap = false,
            ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 10f)
        };
        private Document _document;
        private bool _syncing;
        // The edits made in the box, as the texts before (undo) and after (redo) them.
        private readonly Stack<string> _undo = new Stack<string>(), _redo = new Stack<string>();
        private string _shown = string.Empty;

        public SyntaxEditor()
        {
            Caret = new Caret(this);
            Controls.Add(Box);
            Document = new Document();
            Box.TextChanged += (s, e) =>
            {
                if (_syncing) return;
                _undo.Push(_shown);
                _redo.Clear();
                _syncing = true;
                try { _document.Text = _shown = Box.Text.Replace("\r\n", "\n"); } finally { _syncing = false; }
            };
        }

        public Caret Caret { get; private set; }

        /// <summary>Lays the text box out again when shown: Mono skips the layout of a control resized while hidden.</summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible) PerformLayout();
        }

        public Document Document
        {
            get { return _document; }
            set
            {
                if (_document != null) _document.TextChanged -= OnDocumentChanged;
                _document = value ?? new Document();
                _document.TextChanged += OnDocumentChanged;
                OnDocumentChanged(this, EventArgs.Empty);
            }
        }

        private void OnDocumentChanged(object sender, EventArgs e)
        {
            Box.ReadOnly = _document.ReadOnly;
            if (_syncing) return;
            // Text set by the program starts a new history, as a text box's does.
            _undo.Clear();
            _redo.Clear();
            _shown = _document.Text;
            _syncing = true;
            try { Box.Text = _document.Text.Replace("\n", "\r\n"); } finally { _syncing = false; }
        }

        public bool CanUndo { get { return _undo.Count > 0; } }
        public bool CanRedo { get { return _redo.Count > 0; } }
        public void Undo() { if (CanUndo) Restore(_undo.Pop(), _redo); }
        public void Redo() { if (CanRedo) Restore(_redo.Pop(), _undo); }

        /// <summary>Shows an earlier or later text, keeps the current one for the way back, and puts the
        /// caret where the two differ.</summary>
        private void Restore(string text, Stack<string> wayBack)
        {
            wayBack.Push(_shown);
            int at = 0;
            while (at < text.Length && at < _shown.Length && text[at] == _shown[at]) at++;
            _syncing = true;
            try
            {
                Box.Text = text.Replace("\n", "\r\n");
                _document.Text = _shown = text;
            }
            finally { _syncing = false; }
            Caret.Offset = at;
        }
        public void Cut() { Box.Cut(); }
        public void Copy() { Box.Copy(); }
        public void Paste() { Box.Paste(); }
        public void Delete() { Box.SelectedText = string.Empty; }
        public void SelectAll() { Box.SelectAll(); }

        /// <summary>Finds text after the caret (wrapping once) and selects it.</summary>
        public bool FindNext(string text)
        {
            if (string.IsNullOrEmpty(text)) return false;
            int at = Box.Text.IndexOf(text, Box.SelectionStart + Box.SelectionLength, StringComparison.CurrentCultureIgnoreCase);
            if (at < 0) at = Box.Text.IndexOf(text, StringComparison.CurrentCultureIgnoreCase);
            if (at < 0) return false;
            Box.Select(at, text.Length);
            Box.ScrollToCaret();
            return true;
        }

        public PrintDocument PrintDocument
        {
            get
            {
                var doc = new PrintDocument();
                string[] lines = null;
                int next = 0;
                doc.BeginPrint += (s, e) => { lines = _document.Text.Split('\n'); next = 0; };
                doc.PrintPage += (s, e) =>
                {
                    float y = e.MarginBounds.Top, h = Box.Font.GetHeight(e.Graphics);
                    while (next < lines.Length && y + h <= e.MarginBounds.Bottom)
                    {
                        e.Graphics.DrawString(lines[next++].TrimEnd('\r'), Box.Font, Brushes.Black, e.MarginBounds.Left, y);
                        y += h;
                    }
                    e.HasMorePages = next < lines.Length;
                };
                return doc;
            }
        }

        public void Print(bool showDialog)
        {
            PrintDocument doc = PrintDocument;
            using (var dialog = new PrintDialog { Document = doc })
            {
                if (!showDialog || dialog.ShowDialog(this) == DialogResult.OK) doc.Print();
            }
        }

        public void PrintPreview()
        {
            using (var dialog = new PrintPreviewDialog { Document = PrintDocument }) dialog.ShowDialog(this);
        }

        public void ShowPageSetupForm()
        {
            using (var dialog = new PageSetupDialog { Document = PrintDocument }) dialog.ShowDialog(this);
        }
    }

    /// <summary>Switch of the background parser; nothing is parsed in this stand-in.</summary>
    public static class SemanticParserService
    {
        public static bool IsRunning { get; private set; }
        public static void Start() { IsRunning = true; }
        public static void Stop() { IsRunning = false; }
    }
}
