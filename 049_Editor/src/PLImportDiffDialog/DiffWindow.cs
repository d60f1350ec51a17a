// The side-by-side compare window of the import (in-house assembly PLImportDiffDialog, which no part
// holds): shows the existing and the imported text of a study and hands the user's choice back.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PLImportDiffDialog
{
    /// <summary>The user's choices; Start only asks for the first comparison.</summary>
    public enum EAction { Start = -1, OverwriteCompare, OverwriteAll, ImportCompare, ImportAll, SkipAll }

    public interface IDiffWindowCallback
    {
        void UserAction(EAction e);
    }

    public interface IDiffWindow
    {
        void Create(IDiffWindowCallback callback, IntPtr owner);
        void Compare(string name, string left, string right);
        void Close();
    }

    public sealed class DiffWindow : Form, IDiffWindow
    {
        private readonly TextBox left = NewBox(), right = NewBox();
        private IDiffWindowCallback callback;
        private bool done;

        private static TextBox NewBox()
        {
            return new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill };
        }

        public DiffWindow()
        {
            Size = new Size(900, 600);
            StartPosition = FormStartPosition.CenterParent;
            var split = new SplitContainer { Dock = DockStyle.Fill };
            split.Panel1.Controls.Add(left);
            split.Panel2.Controls.Add(right);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            foreach (EAction action in Enum.GetValues(typeof(EAction)))
            {
                EAction a = action;
                if (a == EAction.Start) continue;
                var button = new Button { Text = a.ToString(), AutoSize = true };
                button.Click += (s, e) =>
                {
                    callback.UserAction(a);
                    if (a == EAction.SkipAll) ((IDiffWindow)this).Close();
                };
                buttons.Controls.Add(button);
            }
            Controls.Add(split);
            Controls.Add(buttons);
            // Closing the window by its frame skips the rest.
            FormClosing += (s, e) => { if (!done) callback.UserAction(EAction.SkipAll); };
        }

        /// <summary>Shows the first comparison, modally over the owner, until the callback closes the window.</summary>
        public void Create(IDiffWindowCallback callback, IntPtr owner)
        {
            this.callback = callback;
            done = false;
            callback.UserAction(EAction.Start);
            if (!done) ShowDialog(Control.FromHandle(owner));
        }

        public void Compare(string name, string leftText, string rightText)
        {
            Text = name;
            left.Text = (leftText ?? string.Empty).Replace("\r\n", "\n").Replace("\n", "\r\n");
            right.Text = (rightText ?? string.Empty).Replace("\r\n", "\n").Replace("\n", "\r\n");
        }

        void IDiffWindow.Close()
        {
            done = true;
            if (Visible) Close();
        }
    }
}
