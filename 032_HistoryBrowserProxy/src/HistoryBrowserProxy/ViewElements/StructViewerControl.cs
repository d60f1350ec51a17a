/*
 * Paints the text editor of a StructViewerControl in two layers and reads that control's state on
 * every pass. StructViewerLineSelectedColorizer recolours text inside each line. It first marks
 * matches of the search pattern hierarchy, then every occurrence of the Selection.MessageLight
 * string. StructViewerHighlightCurrentLineBackgroundRenderer fills each visible line's full width
 * with the brush that LColors holds for that line. Neither class keeps state beyond its control
 * reference, so changes to the control show up on the next redraw.
 */
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Rendering;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace HistoryBrowserProxy.ViewElements
{
    internal class StructViewerLineSelectedColorizer : DocumentColorizingTransformer
    {
        private StructViewerControl _tControl;

        public StructViewerLineSelectedColorizer(StructViewerControl tControl)
        {
            this._tControl = tControl;
        }

        protected override void ColorizeLine(DocumentLine line)
        {
            // Search highlighting needs SelectedSearchInfo to be present with IsSearched set, and
            // light highlighting needs a non-empty MessageLight; with neither, the line is left
            // untouched.
            bool isSelectedByLight = !string.IsNullOrEmpty(_tControl.Selection.MessageLight);
            bool isSelectedBySearch = _tControl.SelectedSearchInfo != null && _tControl.SelectedSearchInfo.IsSearched;

            if (isSelectedByLight || isSelectedBySearch)
            {
                // EndOffset minus Offset leaves out the line break, so every index found below is
                // relative to the start of this line.
                string lineStr = _tControl.tEditor.Document.GetText(line.Offset, line.EndOffset - line.Offset);
                int idx = -1;

                if (isSelectedBySearch)
                {
                    Regex[] searchPatterns = _tControl.SelectedSearchInfo.SearchTextHierarchy.ToArray();

                    for (int i = 0; i < searchPatterns.Length; i++)
                    {
                        // first pattern - is last user requested search, others (if any) - is other search by parts text
                        Action<VisualLineElement> l_action = ApplySearchOther;

                        // Index 0 is painted dark green and every later pattern dark orange; later
                        // patterns are applied afterwards, so their colours win where ranges
                        // overlap.
                        if (i == 0)
                        {
                            l_action = ApplySearch;
                        }

                        var found = searchPatterns[i].Matches(lineStr);

                        foreach (Match item in found)
                        {
                            if (item.Success)
                            {
                                // Converts the in-line match index to a document offset: for a
                                // line starting at offset 120 with a match at index 5 of length 3,
                                // offsets 125 to 128 are recoloured.
                                var startOffset = line.Offset + item.Index;

                                ChangeLinePart(startOffset, startOffset + item.Length, l_action);
                            }
                        }
                    }
                }

                if (isSelectedByLight)
                {
                    idx = lineStr.IndexOf(_tControl.Selection.MessageLight);

                    // The search resumes at idx + 1 rather than past the match, so overlapping
                    // occurrences are all marked: "aa" in "aaa" is found at 0 and 1. This pass
                    // runs after the search pass, so its white-on-blue overrides the search
                    // colours on shared text.
                    while (idx > -1)
                    {
                        ChangeLinePart(line.Offset + idx, line.Offset + idx + _tControl.Selection.MessageLight.Length, ApplySelection);

                        idx = lineStr.IndexOf(_tControl.Selection.MessageLight, idx + 1);
                    }
                }
            }
        }

        private void ApplySelection(VisualLineElement element)
        {
            element.TextRunProperties.SetForegroundBrush(Brushes.White);
            element.TextRunProperties.SetBackgroundBrush(Brushes.Blue);
        }

        private void ApplySearch(VisualLineElement element)
        {
            element.TextRunProperties.SetForegroundBrush(Brushes.White);
            element.TextRunProperties.SetBackgroundBrush(Brushes.DarkGreen);
        }

        private void ApplySearchOther(VisualLineElement element)
        {
            element.TextRunProperties.SetForegroundBrush(Brushes.White);
            element.TextRunProperties.SetBackgroundBrush(Brushes.DarkOrange);
        }
    }
    
    public class StructViewerHighlightCurrentLineBackgroundRenderer : IBackgroundRenderer
    {
        StructViewerControl _tControl;

        public StructViewerHighlightCurrentLineBackgroundRenderer(StructViewerControl tControl)
        {
            this._tControl = tControl;
        }

        public KnownLayer Layer
        {
            get
            {
                return KnownLayer.Background;
            }
        }

        public void Draw(TextView textView, DrawingContext drawingContext)
        {
            if (this._tControl.tEditor.Document == null)
                return;
            // Makes VisualLines current before it is enumerated below.
            textView.EnsureVisualLines();
            if (_tControl.LColors != null)
            {
                foreach (VisualLine visualLine in textView.VisualLines)
                {
                    DocumentLine lineByOffset = textView.Document.GetLineByOffset(visualLine.StartOffset);

                    // LColors is indexed by the one-based line number minus one, so lines past the
                    // end of the array get no background.
                    if (lineByOffset.LineNumber <= _tControl.LColors.Length)
                    {
                        // A zero-length segment at the line start yields that line's rectangle,
                        // which is widened to the full view width and filled with no outline.
                        foreach (Rect r in BackgroundGeometryBuilder.GetRectsForSegment(textView, new TextSegment() { StartOffset = lineByOffset.Offset }))
                        {
                            drawingContext.DrawRectangle(
                            _tControl.LColors[lineByOffset.LineNumber - 1], null,
                            new Rect(0, r.Top, textView.ActualWidth, r.Height));
                        }
                    }
                }
            }
        }
    }
}
