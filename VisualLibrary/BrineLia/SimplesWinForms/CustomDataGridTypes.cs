using System;
using System.Drawing;

namespace BrineLia.SimplesWinForms
{
    /// <summary>The text size of a grid: Main is the grid's own font, the others fixed point sizes.</summary>
    public enum ETypeTextSize
    {
        Main,
        S,
        M,
        L,
        XL,
    }

    /// <summary>Four values, one per side of a cell.</summary>
    public class Thickness<T>
    {
        public T Top { get; set; }
        public T Left { get; set; }
        public T Right { get; set; }
        public T Bottom { get; set; }

        public Thickness(T top, T left, T right, T bottom)
        {
            Top = top;
            Left = left;
            Right = right;
            Bottom = bottom;
        }

        public Thickness(T all) : this(all, all, all, all)
        {
        }
    }

    /// <summary>What a grid's owner decides about the look of its cells.</summary>
    public interface ICustomDataGridView
    {
        void GetCellStyle(CustomDataGridView sender, Rectangle cellBounds, string columnName, object value, int colIndex,
            int rowIndex, bool isSelected, out Color foreColor, out Brush backBrush, out Font font, Color defaultForeColor,
            Brush defaultBackBrush, Font defaultFont, ETypeTextSize typeTextSize, bool isTemplateApplied);

        Brush GetRowBackBrush(CustomDataGridView sender, int rowIndex, bool isSelected, Brush defaultBrush, bool isTemplateApplied);

        Thickness<Pen> GetBorderLine(CustomDataGridView sender, string columnName, int colIndex, int rowIndex, bool isSelected,
            Thickness<Brush> defaultBrush, Thickness<float> defaultWidth, bool isTemplateApplied);
    }

    /// <summary>A colour scheme for a grid.</summary>
    public interface IThemeDataGridView
    {
        Guid ID { get; }
        string Name { get; }
        Color HeaderBackColor { get; }
        Color HeaderForeColor { get; }
        Color RowBackColor { get; }
        Color AlternatingRowBackColor { get; }
        Color ForeColor { get; }
        Color SelectionBackColor { get; }
        Color SelectionForeColor { get; }
        Color GridColor { get; }
        /// <summary>Whether the row background is drawn as a vertical gradient towards the alternating colour.</summary>
        bool IsGradient { get; }
    }
}
