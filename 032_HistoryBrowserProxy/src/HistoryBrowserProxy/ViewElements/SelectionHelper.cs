/*
 * Holds the current caret or selection position in a text box as start and end line and character
 * values, plus a horizontal position, an offset flag and a hint text. Every UpdateChanges overload
 * feeds the full one, which sets all values, raises a change notification for IsSelection and then
 * calls UpdateChangesHandle. Clear resets everything to zero. The four position properties notify
 * only when their value actually changes.
 */
using System;

namespace HistoryBrowserProxy.ViewElements
{
    /// <summary>
    /// Позноляет распознавать выделение текста в textBox
    /// </summary>
    public class SelectionHelper : BrineLia.Notify
    {
        /// <summary>
        /// Ищэмая строка, окончательный результат
        /// </summary>
        /// <remarks>View - first</remarks>
        public double LineStart
        {
            get { return _lineStart; }
            // Only the class changes it, through UpdateChanges or Clear; assigning the same value
            // raises no notification.
            private set
            {
                if (_lineStart != value)
                {
                    _lineStart = value;
                    OnPropertyChanged(() => LineStart);
                }
            }
        }
        private double _lineStart;
        /// <summary>
        /// Не равно LineStart, только в случае идущего выделения
        /// </summary>
        /// <remarks>View - second</remarks>
        public double LineEnd
        {
            get { return _lineEnd; }
            private set
            {
                if (_lineEnd != value)
                {
                    _lineEnd = value;
                    OnPropertyChanged(() => LineEnd);
                }
            }
        }
        private double _lineEnd;
        /// <summary>
        /// Ищэмый символ, окончательный результат
        /// </summary>
        /// <remarks>View - first</remarks>
        public int SymbolStart
        {
            get { return _symbolStart; }
            private set
            {
                if (_symbolStart != value)
                {
                    _symbolStart = value;
                    OnPropertyChanged(() => SymbolStart);
                }
            }
        }
        private int _symbolStart;
        /// <summary>
        /// Не равно SymbolStart, только в случае идущего выделения
        /// </summary>
        /// <remarks>View - second</remarks>
        public int SymbolEnd
        {
            get { return _symbolEndt; }
            private set
            {
                if (_symbolEndt != value)
                {
                    _symbolEndt = value;
                    OnPropertyChanged(() => SymbolEnd);
                }
            }
        }
        private int _symbolEndt;
        /// <summary>
        /// Область подсветки в xml
        /// </summary>
        public double DesiredXPos { get; private set; }
        /// <summary>
        /// Смещение курсора
        /// </summary>
        public bool? IsLineEndOffset { get; private set; }
        /// <summary>
        /// Подсказка для комментариев
        /// </summary>
        public string MessageLight { get; private set; }
        /// <summary>
        /// Признак идущего выделения
        /// </summary>
        public bool IsSelection
        {
            get
            {
                if (LineStart.Equals(LineEnd))
                    return !SymbolStart.Equals(SymbolEnd);
                return true;
            }
        }

        /// <summary>
        /// Called with this helper and null event arguments after each full update and each Clear.
        /// </summary>
        public EventHandler UpdateChangesHandle { get; set; }
        public EventHandler SelectionChangeHandle { get; set; }


        public SelectionHelper()
        {
            // Runs before any handler can be attached, so no UpdateChangesHandle call happens from
            // here.
            Clear();
        }

        public void UpdateChanges(double lineStartEnd, int symbolStartEnd)
        {
            // A caret move without a selection: start and end get the same line and character, and
            // the current horizontal position, offset flag and hint are kept.
            UpdateChanges(lineStartEnd, lineStartEnd, symbolStartEnd, symbolStartEnd, DesiredXPos, IsLineEndOffset, MessageLight);
        }

        public void UpdateChanges(double lineStartEnd, int symbolStartEnd, double desiredXPos, bool? isLineEndOffset, string messageLight = null)
        {
            // Also collapses the selection to one point but replaces the other values; leaving out
            // messageLight sets the hint to null.
            UpdateChanges(lineStartEnd, lineStartEnd, symbolStartEnd, symbolStartEnd, desiredXPos, isLineEndOffset, messageLight);
        }

        public void UpdateChanges(double lineStart, double lineEnd, int symbolStart, int symbolEnd, double desiredXPos, bool? isLineEndOffset, string messageLight = null)
        {
            LineStart = lineStart;
            LineEnd = lineEnd;
            SymbolStart = symbolStart;
            SymbolEnd = symbolEnd;
            // These three have no change notification of their own; listeners learn of them
            // through UpdateChangesHandle.
            DesiredXPos = desiredXPos;
            IsLineEndOffset = isLineEndOffset;
            MessageLight = messageLight;

            // IsSelection is computed, so it is announced here after its inputs change.
            OnPropertyChanged(() => IsSelection);

            if (UpdateChangesHandle != null)
                UpdateChangesHandle(this, null);
        }
        public void Clear()
        {
            IsLineEndOffset = null;
            // With start and end both back at zero, IsSelection reads false afterwards.
            LineStart = LineEnd = DesiredXPos = 0;
            SymbolStart = SymbolEnd = 0;
            // The hint is reset to an empty string here, while UpdateChanges with no message sets
            // it to null.
            MessageLight = string.Empty;
            if (UpdateChangesHandle != null)
                UpdateChangesHandle(this, null);
        }
    }
}
