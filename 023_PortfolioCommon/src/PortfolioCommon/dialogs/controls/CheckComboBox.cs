/*
 * Drop-down list whose entries are drawn as check boxes and toggle when picked. CheckComboBoxItem
 * carries an item's text and check state. The control owner-draws each entry as a check-box glyph
 * followed by the text, and draws other item types as plain strings. When the user commits a
 * selection while the list is open, that item's state flips and CheckStateChanged is raised with
 * the item as sender.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace PortfolioCommon.dialogs.controls
{
    public class CheckComboBoxItem
    {
        private bool _checkState;
        private string _text = "";

        public CheckComboBoxItem(string text, bool initialCheckState)
        {
            _checkState = initialCheckState;
            _text = text;
        }

        public bool CheckState
        {
            get
            {
                return _checkState;
            }
            set
            {
                _checkState = value;
            }
        }

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
            }
        }
        /// <summary>
        /// The combo box shows items through ToString wherever it does not owner-draw, so every
        /// item shows this same caption there instead of its Text.
        /// </summary>
        public override string ToString()
        {
            return "Select Options";
        }
    }

    public class CheckComboBox : ComboBox
    {
        public event EventHandler CheckStateChanged;

        public CheckComboBox()
        {
            // OwnerDrawFixed sends all entry painting to DrawItem, with one fixed height for every
            // entry.
            DrawMode = DrawMode.OwnerDrawFixed;
            DrawItem += new DrawItemEventHandler(OnDrawItem);
            // SelectionChangeCommitted fires only for user selections, not when SelectedIndex is
            // set from code, so setting the selection in code never toggles a check.
            SelectionChangeCommitted += new EventHandler(OnSelectedIndexChanged);
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            CheckComboBoxItem item = SelectedItem as CheckComboBoxItem;
            // Toggles only while the list is dropped down; a commit with the list closed, for
            // example from the keyboard, leaves the state unchanged.
            if (item == null || !DroppedDown)
                return;
            item.CheckState = !item.CheckState;

            // The sender is the toggled item, not the combo box.
            if (CheckStateChanged != null)
                CheckStateChanged(item, e);
        }

        /// <summary>
        /// Moves the text area right by the width of the check-box glyph and narrows it by the same
        /// amount. For example, bounds X=0, Width=120 with a 13-pixel glyph become X=13, Width=107.
        /// </summary>
        private Rectangle TextRectangle(Rectangle textRectangleValue)
        {
            using (Graphics g = this.CreateGraphics())
            {
                textRectangleValue.X = textRectangleValue.X + CheckBoxRenderer.GetGlyphSize(g, System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal).Width;
                textRectangleValue.Y = textRectangleValue.Y; ;
                textRectangleValue.Width = textRectangleValue.Width - CheckBoxRenderer.GetGlyphSize(g, System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal).Width;
                textRectangleValue.Height = textRectangleValue.Height;
            }
            return textRectangleValue;
        }

        private void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            // Index -1 is drawn for the closed edit area when nothing is selected; it is left
            // blank.
            if (e.Index == -1)
                return;
            // Each entry is painted over white, so selection highlighting is not shown.
            e.Graphics.FillRectangle(Brushes.White, e.Bounds);
            if (!(this.Items[e.Index] is CheckComboBoxItem))
            {
                e.Graphics.DrawString(this.Items[e.Index].ToString(), Font, Brushes.Black, new Point(e.Bounds.X, e.Bounds.Y));
                return;
            }

            CheckComboBoxItem item = (CheckComboBoxItem)Items[e.Index];

            // Draws with visual styles only when the application has them enabled.
            CheckBoxRenderer.RenderMatchingApplicationState = true;
            // Glyph goes at the top-left of the entry, the focus rectangle follows
            // DrawItemState.Focus, and the glyph state follows item.CheckState.
            CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(e.Bounds.X, e.Bounds.Y), 
                                                                       TextRectangle(e.Bounds), 
                                                                       item.Text, 
                                                                       Font, 
                                                                       TextFormatFlags.Default, 
                                                                       0 != (e.State & DrawItemState.Focus), 
                                                                       (item.CheckState) ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal : 
                                                                                           System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal
            );
            
        }
    }
}
