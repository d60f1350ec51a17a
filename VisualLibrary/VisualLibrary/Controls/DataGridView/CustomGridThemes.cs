/*
 * Fixed grid colour schemes, each a class that passes its identity and colours to a single base
 * constructor. The base stores them in read-only properties that serve IThemeDataGridView, so a
 * theme cannot change once built, and its Name is what ToString shows. The Blue, Green and Brown
 * gradient themes share header, selection, row and grid colours with their flat namesakes and
 * differ only in the alternating row colour and IsGradient.
 */
using System;
using System.Drawing;
using BrineLia.SimplesWinForms;

namespace VisualLibrary.Controls.DataGridView
{
    /// <summary>A grid colour scheme given by its colours.</summary>
    public abstract class CustomGridThemeBase : IThemeDataGridView
    {
        /// <summary>
        /// Parameters come in this order: header back and fore, row, alternating row, text,
        /// selection back and fore, grid lines, then the gradient flag. Swapping two Color
        /// arguments still compiles and mixes up a theme without any error.
        /// </summary>
        protected CustomGridThemeBase(string id, string name, Color header, Color headerFore, Color row, Color alternating,
            Color fore, Color selection, Color selectionFore, Color grid, bool isGradient)
        {
            // The text must be a valid Guid or construction throws; each theme has its own,
            // differing only in the last digits.
            ID = new Guid(id);
            Name = name;
            HeaderBackColor = header;
            HeaderForeColor = headerFore;
            RowBackColor = row;
            AlternatingRowBackColor = alternating;
            ForeColor = fore;
            SelectionBackColor = selection;
            SelectionForeColor = selectionFore;
            GridColor = grid;
            IsGradient = isGradient;
        }

        public Guid ID { get; }
        public string Name { get; }
        public Color HeaderBackColor { get; }
        public Color HeaderForeColor { get; }
        public Color RowBackColor { get; }
        public Color AlternatingRowBackColor { get; }
        public Color ForeColor { get; }
        public Color SelectionBackColor { get; }
        public Color SelectionForeColor { get; }
        public Color GridColor { get; }
        public bool IsGradient { get; }

        public override string ToString() => Name;
    }

    public class CustomGridBlueGradientTheme : CustomGridThemeBase
    {
        /// <summary>
        /// Dark blue header, with rows that alternate between two light blues; the flat Blue theme
        /// uses a paler alternating row.
        /// </summary>
        public CustomGridBlueGradientTheme() : base("0f2c7c61-6d0e-4a55-9a77-1d3c2b0a0001", "Blue gradient",
            Color.FromArgb(54, 96, 146), Color.White, Color.FromArgb(235, 242, 250), Color.FromArgb(205, 222, 242),
            Color.Black, Color.FromArgb(84, 141, 212), Color.White, Color.FromArgb(170, 190, 215), true) { }
    }

    public class CustomGridBrownGradientTheme : CustomGridThemeBase
    {
        /// <summary>
        /// Brown header on cream rows, striped with a darker tan than the flat Brown theme uses.
        /// </summary>
        public CustomGridBrownGradientTheme() : base("0f2c7c61-6d0e-4a55-9a77-1d3c2b0a0002", "Brown gradient",
            Color.FromArgb(120, 82, 50), Color.White, Color.FromArgb(248, 240, 230), Color.FromArgb(232, 214, 192),
            Color.Black, Color.FromArgb(166, 124, 82), Color.White, Color.FromArgb(200, 180, 155), true) { }
    }

    public class CustomGridGreenGradientTheme : CustomGridThemeBase
    {
        /// <summary>
        /// Green header and selection, with rows that alternate light greens; the second green is
        /// stronger than in the flat Green theme.
        /// </summary>
        public CustomGridGreenGradientTheme() : base("0f2c7c61-6d0e-4a55-9a77-1d3c2b0a0003", "Green gradient",
            Color.FromArgb(56, 118, 29), Color.White, Color.FromArgb(236, 246, 232), Color.FromArgb(210, 234, 200),
            Color.Black, Color.FromArgb(106, 168, 79), Color.White, Color.FromArgb(170, 205, 160), true) { }
    }

    public class CustomGridTealGradientTheme : CustomGridThemeBase
    {
        /// <summary>
        /// Teal header over rows that alternate between two pale teals; no flat Teal theme is
        /// defined.
        /// </summary>
        public CustomGridTealGradientTheme() : base("0f2c7c61-6d0e-4a55-9a77-1d3c2b0a0004", "Teal gradient",
            Color.FromArgb(0, 105, 105), Color.White, Color.FromArgb(230, 245, 245), Color.FromArgb(200, 230, 230),
            Color.Black, Color.FromArgb(0, 150, 150), Color.White, Color.FromArgb(160, 205, 205), true) { }
    }

    public class CustomGridWhiteGradientTheme : CustomGridThemeBase
    {
        /// <summary>
        /// Light grey header with black header text, white rows striped pale grey, and a grey
        /// selection shown in black text.
        /// </summary>
        public CustomGridWhiteGradientTheme() : base("0f2c7c61-6d0e-4a55-9a77-1d3c2b0a0005", "White gradient",
            Color.FromArgb(240, 240, 240), Color.Black, Color.White, Color.FromArgb(235, 235, 235),
            Color.Black, Color.FromArgb(200, 200, 200), Color.Black, Color.FromArgb(210, 210, 210), true) { }
    }

    public class CustomGridBlackTheme : CustomGridThemeBase
    {
        /// <summary>
        /// The only dark scheme: near-black rows with Gainsboro text and a mid grey selection,
        /// drawn flat.
        /// </summary>
        public CustomGridBlackTheme() : base("0f2c7c61-6d0e-4a55-9a77-1d3c2b0a0006", "Black",
            Color.FromArgb(30, 30, 30), Color.White, Color.FromArgb(45, 45, 45), Color.FromArgb(55, 55, 55),
            Color.Gainsboro, Color.FromArgb(90, 90, 90), Color.White, Color.FromArgb(70, 70, 70), false) { }
    }

    public class CustomGridWhiteTheme : CustomGridThemeBase
    {
        /// <summary>
        /// Row and alternating colours are both white, so rows show no striping; the selection is a
        /// pale blue with black text.
        /// </summary>
        public CustomGridWhiteTheme() : base("0f2c7c61-6d0e-4a55-9a77-1d3c2b0a0007", "White",
            Color.FromArgb(245, 245, 245), Color.Black, Color.White, Color.White,
            Color.Black, Color.FromArgb(205, 220, 240), Color.Black, Color.FromArgb(220, 220, 220), false) { }
    }

    public class CustomGridBlueTheme : CustomGridThemeBase
    {
        public CustomGridBlueTheme() : base("0f2c7c61-6d0e-4a55-9a77-1d3c2b0a0008", "Blue",
            Color.FromArgb(54, 96, 146), Color.White, Color.FromArgb(235, 242, 250), Color.FromArgb(220, 232, 246),
            Color.Black, Color.FromArgb(84, 141, 212), Color.White, Color.FromArgb(170, 190, 215), false) { }
    }

    public class CustomGridGreenTheme : CustomGridThemeBase
    {
        public CustomGridGreenTheme() : base("0f2c7c61-6d0e-4a55-9a77-1d3c2b0a0009", "Green",
            Color.FromArgb(56, 118, 29), Color.White, Color.FromArgb(236, 246, 232), Color.FromArgb(222, 240, 215),
            Color.Black, Color.FromArgb(106, 168, 79), Color.White, Color.FromArgb(170, 205, 160), false) { }
    }

    public class CustomGridBrownTheme : CustomGridThemeBase
    {
        public CustomGridBrownTheme() : base("0f2c7c61-6d0e-4a55-9a77-1d3c2b0a000a", "Brown",
            Color.FromArgb(120, 82, 50), Color.White, Color.FromArgb(248, 240, 230), Color.FromArgb(240, 228, 212),
            Color.Black, Color.FromArgb(166, 124, 82), Color.White, Color.FromArgb(200, 180, 155), false) { }
    }

    /// <summary>
    /// Dark slate header and selection over rows that alternate light grey and a darker grey, drawn
    /// flat.
    /// </summary>
    public class CustomGridWetAsphaltStripesTheme : CustomGridThemeBase
    {
        public CustomGridWetAsphaltStripesTheme() : base("0f2c7c61-6d0e-4a55-9a77-1d3c2b0a000b", "Wet asphalt stripes",
            Color.FromArgb(44, 62, 80), Color.White, Color.FromArgb(236, 240, 241), Color.FromArgb(189, 195, 199),
            Color.Black, Color.FromArgb(52, 73, 94), Color.White, Color.FromArgb(149, 165, 166), false) { }
    }
}
