/*
 * Serializable label appearance, white and visible by default.
 */
using System.Drawing;

namespace PowerLanguage.Common
{
    [System.Serializable]
    public class LabelStyle
    {
        public LabelStyle()
        {
            Color = Color.White;
            Visible = true;
        }

        public Color Color { get; set; }

        public bool Visible { get; set; }
    }
}
