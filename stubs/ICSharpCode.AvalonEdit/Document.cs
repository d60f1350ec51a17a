// Stand-in for the text model of AvalonEdit (ICSharpCode.AvalonEdit.Document), a customised copy
// of which the history browser's text views were built on; no registry here serves it. Holds the
// text and finds its lines by number and by offset.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ICSharpCode.AvalonEdit.Document
{
    public interface ISegment
    {
        int Offset { get; }
        int Length { get; }
        int EndOffset { get; }
    }

    public class TextSegment : ISegment
    {
        public int StartOffset { get; set; }
        public int Length { get; set; }
        public int EndOffset { get { return StartOffset + Length; } }
        int ISegment.Offset { get { return StartOffset; } }
    }

    public class DocumentLine
    {
        public int LineNumber { get; internal set; }
        public int Offset { get; internal set; }
        public int Length { get; internal set; }
        public int EndOffset { get { return Offset + Length; } }
        public int TotalLength { get; internal set; }
    }

    public class TextDocument
    {
        private string _text = string.Empty;
        private List<DocumentLine> _lines;

        public TextDocument() { Split(); }
        public TextDocument(string text) { Text = text; }

        public event EventHandler TextChanged;

        public string Text
        {
            get { return _text; }
            // A null value becomes an empty text here, where AvalonEdit throws
            // ArgumentNullException.
            set { _text = value ?? string.Empty; Split(); TextChanged?.Invoke(this, EventArgs.Empty); }
        }

        public int TextLength { get { return _text.Length; } }
        public int LineCount { get { return _lines.Count; } }
        public IList<DocumentLine> Lines { get { return _lines; } }

        private void Split()
        {
            _lines = new List<DocumentLine>();
            int start = 0, number = 1;
            for (int i = 0; i <= _text.Length; i++)
            {
                // Only '\n' ends a line here, so a lone '\r' stays inside its line; AvalonEdit
                // also treats a lone '\r' as a line end.
                if (i < _text.Length && _text[i] != '\n') continue;
                int end = i;
                if (end > start && _text[end - 1] == '\r') end--;
                int total = (i < _text.Length ? i + 1 : i) - start;
                _lines.Add(new DocumentLine { LineNumber = number++, Offset = start, Length = end - start, TotalLength = total });
                start = i + 1;
            }
        }

        public DocumentLine GetLineByNumber(int number)
        {
            if (number < 1 || number > _lines.Count) throw new ArgumentOutOfRangeException("number");
            return _lines[number - 1];
        }

        public DocumentLine GetLineByOffset(int offset)
        {
            if (offset < 0 || offset > _text.Length) throw new ArgumentOutOfRangeException("offset");
            return _lines.Last(l => l.Offset <= offset);
        }

        public string GetText(int offset, int length)
        {
            return _text.Substring(offset, length);
        }
    }
}
