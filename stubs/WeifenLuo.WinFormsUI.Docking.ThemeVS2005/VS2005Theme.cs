// Stand-in for the dock panel's theme package (DockPanelSuite.ThemeVS2005). DockPanelSuite 3 shows no
// window while its panel has no theme; this one draws plainly in system colours: the tab strips of
// panes (tab texts, the active tab, a close button on document strips), the pane captions (text,
// auto-hide and close buttons), the auto-hide strips and the window a hidden tool window slides out in,
// the splitters, and while a window is dragged (DockPanelSuite allows that on Windows only) the docking
// guides and an outline of where it will go.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    public class VS2005Theme : ThemeBase
    {
        public VS2005Theme()
        {
            var parts = new PlainParts();
            Extender.DockPaneStripFactory = parts;
            Extender.DockPaneCaptionFactory = parts;
            Extender.AutoHideStripFactory = parts;
            Extender.AutoHideWindowFactory = parts;
            Extender.DockWindowFactory = parts;
            Extender.WindowSplitterControlFactory = parts;
            Extender.DockPaneSplitterControlFactory = parts;
            Extender.DockIndicatorFactory = parts;
            Extender.DockOutlineFactory = parts;
            Extender.PaneIndicatorFactory = parts;
            Extender.PanelIndicatorFactory = parts;
        }
    }

    internal sealed class PlainParts : DockPanelExtender.IDockPaneStripFactory, DockPanelExtender.IDockPaneCaptionFactory,
        DockPanelExtender.IAutoHideStripFactory, DockPanelExtender.IAutoHideWindowFactory, DockPanelExtender.IDockWindowFactory,
        DockPanelExtender.IWindowSplitterControlFactory, DockPanelExtender.IDockPaneSplitterControlFactory,
        DockPanelExtender.IDockIndicatorFactory, DockPanelExtender.IDockOutlineFactory,
        DockPanelExtender.IPaneIndicatorFactory, DockPanelExtender.IPanelIndicatorFactory
    {
        public DockPaneStripBase CreateDockPaneStrip(DockPane pane) { return new PlainPaneStrip(pane); }
        public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) { return new PlainCaption(pane); }
        public AutoHideStripBase CreateAutoHideStrip(DockPanel panel) { return new PlainAutoHideStrip(panel); }
        public DockPanel.AutoHideWindowControl CreateAutoHideWindow(DockPanel panel) { return new PlainAutoHideWindow(panel); }
        public DockWindow CreateDockWindow(DockPanel dockPanel, DockState dockState) { return new PlainDockWindow(dockPanel, dockState); }
        public SplitterBase CreateSplitterControl(ISplitterHost host) { return new PlainSplitter(host); }
        public DockPane.SplitterControlBase CreateSplitterControl(DockPane pane) { return new DockPane.SplitterControlBase(pane); }
        public DockPanel.DockDragHandler.DockIndicator CreateDockIndicator(DockPanel.DockDragHandler handler) { return new DockPanel.DockDragHandler.DockIndicator(handler); }
        public DockOutlineBase CreateDockOutline() { return new PlainOutline(); }
        public DockPanel.IPaneIndicator CreatePaneIndicator(ThemeBase theme) { return new PaneGuide(); }
        public DockPanel.IPanelIndicator CreatePanelIndicator(DockStyle style, ThemeBase theme) { return new PanelGuide(style); }

        internal const int Pad = 5;
        internal const TextFormatFlags Centered = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;

        internal static void DrawCross(Graphics g, Rectangle r, Color color)
        {
            using (var pen = new Pen(color, 2))
            {
                r.Inflate(-4, -4);
                g.DrawLine(pen, r.Left, r.Top, r.Right, r.Bottom);
                g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Top);
            }
        }
    }

    /// <summary>The tabs of a pane: documents above their pane, tool windows below it.</summary>
    internal sealed class PlainPaneStrip : DockPaneStripBase
    {
        private int offset;

        public PlainPaneStrip(DockPane pane) : base(pane)
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        private bool IsDocument { get { return Appearance == DockPane.AppearanceStyle.Document; } }

        /// <summary>
        /// Document panes get only a close button here, and tool windows get none; the library's
        /// VS2005 strip also has a button that lists the pane's windows, which this strip lacks.
        /// </summary>
        private Rectangle CloseButton
        {
            get { return IsDocument ? new Rectangle(Width - Height, 0, Height, Height) : Rectangle.Empty; }
        }

        protected override int MeasureHeight() { return Font.Height + 2 * PlainParts.Pad; }

        /// <summary>Places the tabs side by side, scrolled so that the active one is seen.</summary>
        private void LayoutTabs()
        {
            int x = 0, room = Width - CloseButton.Width, activeLeft = 0, activeRight = 0;
            foreach (Tab tab in Tabs)
            {
                int width = TextRenderer.MeasureText(tab.Content.DockHandler.TabText ?? string.Empty, Font).Width + 2 * PlainParts.Pad;
                if (tab.Content == DockPane.ActiveContent) { activeLeft = x; activeRight = x + width; }
                tab.Rectangle = new Rectangle(x, 0, width, Height);
                x += width;
            }
            if (activeRight - offset > room) offset = activeRight - room;
            if (activeLeft < offset) offset = activeLeft;
            if (x - offset < room) offset = System.Math.Max(0, x - room);
            foreach (Tab tab in Tabs)
            {
                Rectangle r = tab.Rectangle.Value;
                r.Offset(-offset, 0);
                tab.Rectangle = r;
            }
        }

        protected override Rectangle GetTabBounds(Tab tab)
        {
            LayoutTabs();
            return tab.Rectangle ?? Rectangle.Empty;
        }

        protected override int HitTest(Point point)
        {
            LayoutTabs();
            for (int i = 0; i < Tabs.Count; i++)
                if (Tabs[i].Rectangle.Value.Contains(point) && !CloseButton.Contains(point)) return i;
            return -1;
        }

        /// <summary>
        /// This only repaints, and the next layout scrolls to the active tab rather than to the
        /// given content; the library's VS2005 strip scrolls its tabs so that the given content's
        /// tab comes into view.
        /// </summary>
        protected override void EnsureTabVisible(IDockContent content) { Invalidate(); }

        public override GraphicsPath GetOutline(int index)
        {
            var path = new GraphicsPath();
            if (index >= 0 && index < Tabs.Count) path.AddRectangle(RectangleToScreen(GetTabBounds(Tabs[index])));
            path.AddRectangle(DockPane.RectangleToScreen(DockPane.DisplayingRectangle));
            return path;
        }

        protected override void OnRefreshChanges() { Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            LayoutTabs();
            Graphics g = e.Graphics;
            g.Clear(SystemColors.Control);
            foreach (Tab tab in Tabs)
            {
                Rectangle r = tab.Rectangle.Value;
                bool active = tab.Content == DockPane.ActiveContent;
                if (active)
                {
                    g.FillRectangle(SystemBrushes.Window, r);
                    g.FillRectangle(DockPane.IsActivated ? SystemBrushes.Highlight : SystemBrushes.ControlDark, r.X, IsDocument ? r.Y : r.Bottom - 3, r.Width, 3);
                }
                g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
                TextRenderer.DrawText(g, tab.Content.DockHandler.TabText, Font, r, SystemColors.ControlText, PlainParts.Centered);
            }
            if (IsDocument && Tabs.Count > 0)
            {
                g.FillRectangle(SystemBrushes.Control, CloseButton);
                PlainParts.DrawCross(g, CloseButton, SystemColors.ControlText);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!CloseButton.Contains(e.Location)) base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && CloseButton.Contains(e.Location) && DockPane.ActiveContent != null)
                DockPane.CloseActiveContent();
            else
                base.OnMouseUp(e);
        }
    }

    /// <summary>The title bar of a docked tool window: its text, an auto-hide and a close button.</summary>
    internal sealed class PlainCaption : DockPaneCaptionBase
    {
        public PlainCaption(DockPane pane) : base(pane)
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        protected override int MeasureHeight() { return Font.Height + 2 * PlainParts.Pad; }

        /// <summary>
        /// The caption has only close and auto-hide buttons; the library's VS2005 caption also has
        /// an options button, which this stub does not draw or handle.
        /// </summary>
        private Rectangle CloseButton
        {
            get
            {
                IDockContent content = DockPane.ActiveContent;
                return content != null && content.DockHandler.CloseButtonVisible ? new Rectangle(Width - Height, 0, Height, Height) : new Rectangle(Width, 0, 0, Height);
            }
        }

        private Rectangle AutoHideButton
        {
            get
            {
                bool can = !DockPane.IsFloat && DockPane.IsDockStateValid(DockHelper.ToggleAutoHideState(DockPane.DockState));
                return can ? new Rectangle(CloseButton.Left - Height, 0, Height, Height) : Rectangle.Empty;
            }
        }

        protected override void OnRefreshChanges() { Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            bool active = DockPane.IsActivated;
            Color text = active ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText;
            g.Clear(active ? SystemColors.ActiveCaption : SystemColors.InactiveCaption);
            var textBounds = new Rectangle(PlainParts.Pad, 0, System.Math.Max(0, (AutoHideButton.IsEmpty ? CloseButton.Left : AutoHideButton.Left) - PlainParts.Pad), Height);
            TextRenderer.DrawText(g, DockPane.CaptionText, Font, textBounds, text, TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            if (CloseButton.Width > 0) PlainParts.DrawCross(g, CloseButton, text);
            if (!AutoHideButton.IsEmpty)
            {
                // A pin: upright while the window stays, lying while it hides at the panel's edge.
                Rectangle r = AutoHideButton;
                r.Inflate(-5, -5);
                using (var pen = new Pen(text, 2))
                {
                    if (DockPane.IsAutoHide) { g.DrawRectangle(pen, r.X + r.Width / 3, r.Y + r.Height / 4, r.Width * 2 / 3, r.Height / 2); g.DrawLine(pen, r.X, r.Y + r.Height / 2, r.X + r.Width / 3, r.Y + r.Height / 2); }
                    else { g.DrawRectangle(pen, r.X + r.Width / 4, r.Y, r.Width / 2, r.Height * 2 / 3); g.DrawLine(pen, r.X + r.Width / 2, r.Y + r.Height * 2 / 3, r.X + r.Width / 2, r.Bottom); }
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!CloseButton.Contains(e.Location) && !AutoHideButton.Contains(e.Location)) base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && CloseButton.Contains(e.Location))
                DockPane.CloseActiveContent();
            else if (e.Button == MouseButtons.Left && AutoHideButton.Contains(e.Location))
                DockPane.DockState = DockHelper.ToggleAutoHideState(DockPane.DockState);
            else
                base.OnMouseUp(e);
        }
    }

    /// <summary>The tabs of the hidden tool windows along the panel's edges.</summary>
    internal sealed class PlainAutoHideStrip : AutoHideStripBase
    {
        private static readonly DockState[] States = { DockState.DockLeftAutoHide, DockState.DockRightAutoHide, DockState.DockTopAutoHide, DockState.DockBottomAutoHide };

        public PlainAutoHideStrip(DockPanel panel) : base(panel)
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        protected override int MeasureHeight() { return Font.Height + 2 * PlainParts.Pad; }

        /// <summary>The strip spans the whole panel and shows only its edges; behind the dock windows it
        /// hides none of them where a window system ignores its region.</summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (Parent != null && Parent.Controls.GetChildIndex(this) < Parent.Controls.Count - 1) SendToBack();
        }

        private static bool IsVertical(DockState state) { return state == DockState.DockLeftAutoHide || state == DockState.DockRightAutoHide; }

        /// <summary>Each tab with its place: one after another along its edge, a gap between panes.</summary>
        private IEnumerable<KeyValuePair<Tab, Rectangle>> PlacedTabs()
        {
            foreach (DockState state in States)
            {
                Rectangle strip = GetTabStripRectangle(state);
                int at = IsVertical(state) ? strip.Top : strip.Left;
                foreach (Pane pane in GetPanes(state))
                {
                    foreach (Tab tab in pane.AutoHideTabs)
                    {
                        int length = TextRenderer.MeasureText(tab.Content.DockHandler.TabText ?? string.Empty, Font).Width + 2 * PlainParts.Pad;
                        Rectangle r = IsVertical(state) ? new Rectangle(strip.Left, at, strip.Width, length) : new Rectangle(at, strip.Top, length, strip.Height);
                        at += length;
                        yield return new KeyValuePair<Tab, Rectangle>(tab, r);
                    }
                    at += PlainParts.Pad;
                }
            }
        }

        protected override Rectangle GetTabBounds(Tab tab)
        {
            foreach (KeyValuePair<Tab, Rectangle> placed in PlacedTabs())
                if (placed.Key.Content == tab.Content) return placed.Value;
            return Rectangle.Empty;
        }

        protected override IDockContent HitTest(Point point)
        {
            foreach (KeyValuePair<Tab, Rectangle> placed in PlacedTabs())
                if (placed.Value.Contains(point)) return placed.Key.Content;
            return null;
        }

        protected override void OnRefreshChanges() { Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(SystemColors.Control);
            using (var centered = new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                foreach (KeyValuePair<Tab, Rectangle> placed in PlacedTabs())
                {
                    Rectangle r = placed.Value;
                    g.FillRectangle(SystemBrushes.ControlLight, r);
                    g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
                    string text = placed.Key.Content.DockHandler.TabText;
                    if (r.Height <= r.Width)
                    {
                        TextRenderer.DrawText(g, text, Font, r, SystemColors.ControlText, PlainParts.Centered);
                        continue;
                    }
                    // Tabs at the sides read from top to bottom.
                    GraphicsState state = g.Save();
                    g.TranslateTransform(r.Right, r.Top);
                    g.RotateTransform(90);
                    g.DrawString(text, Font, SystemBrushes.ControlText, new RectangleF(0, 0, r.Height, r.Width), centered);
                    g.Restore(state);
                }
            }
        }
    }

    /// <summary>The window a hidden tool window slides out in: its pane, and the splitter on the side
    /// away from the panel's edge.</summary>
    internal sealed class PlainAutoHideWindow : DockPanel.AutoHideWindowControl
    {
        public PlainAutoHideWindow(DockPanel panel) : base(panel) { }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            switch (DockState)
            {
                case DockState.DockLeftAutoHide: m_splitter.Dock = DockStyle.Right; break;
                case DockState.DockRightAutoHide: m_splitter.Dock = DockStyle.Left; break;
                case DockState.DockTopAutoHide: m_splitter.Dock = DockStyle.Bottom; break;
                case DockState.DockBottomAutoHide: m_splitter.Dock = DockStyle.Top; break;
            }
            base.OnLayout(levent);
            if (ActivePane != null) ActivePane.Bounds = DisplayingRectangle;
        }
    }

    /// <summary>A docked area of the panel (sides, document area); its splitter comes from the theme.</summary>
    internal sealed class PlainDockWindow : DockWindow
    {
        public PlainDockWindow(DockPanel dockPanel, DockState dockState) : base(dockPanel, dockState) { }
    }

    /// <summary>The splitter between a dock window and the rest of the panel, drawn as a raised bar.</summary>
    internal sealed class PlainSplitter : SplitterBase
    {
        private readonly ISplitterHost host;

        public PlainSplitter(ISplitterHost host) { this.host = host; }

        protected override int SplitterSize { get { return host.DockPanel.Theme.Measures.SplitterSize; } }

        protected override void StartDrag() { host.DockPanel.BeginDrag(host, host.DragControl.RectangleToScreen(Bounds)); }

        protected override void OnPaint(PaintEventArgs e)
        {
            ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.RaisedInner);
        }
    }

    /// <summary>A see-through box over the place a dragged window will dock to.</summary>
    internal sealed class PlainOutline : DockOutlineBase
    {
        private readonly DragForm box = new DragForm { BackColor = SystemColors.Highlight, Opacity = 0.4 };

        protected override void OnShow()
        {
            Rectangle r;
            var pane = DockTo as DockPane;
            var panel = DockTo as DockPanel;
            if (pane != null)
            {
                r = pane.RectangleToScreen(pane.DisplayingRectangle);
                if (Dock != DockStyle.Fill && ContentIndex == -1) r = Part(r, Dock, 0.5);
            }
            else if (panel != null)
            {
                r = Part(panel.RectangleToScreen(panel.ClientRectangle), Dock, 0.25);
            }
            else
            {
                r = FloatWindowBounds;
            }
            box.Bounds = r;
            box.Show(false);
        }

        protected override void OnClose() { box.Hide(); }

        private static Rectangle Part(Rectangle r, DockStyle dock, double portion)
        {
            int w = (int)(r.Width * portion), h = (int)(r.Height * portion);
            switch (dock)
            {
                case DockStyle.Left: return new Rectangle(r.X, r.Y, w, r.Height);
                case DockStyle.Right: return new Rectangle(r.Right - w, r.Y, w, r.Height);
                case DockStyle.Top: return new Rectangle(r.X, r.Y, r.Width, h);
                case DockStyle.Bottom: return new Rectangle(r.X, r.Bottom - h, r.Width, h);
                default: return r;
            }
        }
    }

    /// <summary>A docking guide at an edge of the panel: dropping on it docks the window there.</summary>
    internal sealed class PanelGuide : Control, DockPanel.IPanelIndicator
    {
        private readonly DockStyle style;
        private DockStyle status;

        public PanelGuide(DockStyle style)
        {
            this.style = style;
            Size = new Size(28, 28);
        }

        public DockStyle Status
        {
            get { return status; }
            set { status = value; Invalidate(); }
        }

        public DockStyle HitTest(Point pt) { return Visible && ClientRectangle.Contains(PointToClient(pt)) ? style : DockStyle.None; }

        protected override void OnPaint(PaintEventArgs e)
        {
            PaneGuide.DrawGuide(e.Graphics, ClientRectangle, style, status == style);
        }
    }

    /// <summary>The cross of docking guides over a pane: its four sides and its middle (as a tab).</summary>
    internal sealed class PaneGuide : Control, DockPanel.IPaneIndicator
    {
        private const int Cell = 28;
        private static readonly DockStyle[] Styles = { DockStyle.Top, DockStyle.Left, DockStyle.Fill, DockStyle.Right, DockStyle.Bottom };
        private static readonly Point[] Cells = { new Point(1, 0), new Point(0, 1), new Point(1, 1), new Point(2, 1), new Point(1, 2) };
        private DockStyle status;

        public PaneGuide() { Size = new Size(3 * Cell, 3 * Cell); }

        public DockStyle Status
        {
            get { return status; }
            set { status = value; Invalidate(); }
        }

        public GraphicsPath DisplayingGraphicsPath
        {
            get
            {
                var path = new GraphicsPath();
                for (int i = 0; i < Styles.Length; i++) path.AddRectangle(CellBounds(i));
                return path;
            }
        }

        private static Rectangle CellBounds(int i) { return new Rectangle(Cells[i].X * Cell, Cells[i].Y * Cell, Cell, Cell); }

        public DockStyle HitTest(Point pt)
        {
            if (!Visible) return DockStyle.None;
            Point p = PointToClient(pt);
            for (int i = 0; i < Styles.Length; i++)
                if (CellBounds(i).Contains(p)) return Styles[i];
            return DockStyle.None;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            for (int i = 0; i < Styles.Length; i++) DrawGuide(e.Graphics, CellBounds(i), Styles[i], status == Styles[i]);
        }

        /// <summary>A square with a bar on the side it docks to (all round for the middle).</summary>
        internal static void DrawGuide(Graphics g, Rectangle r, DockStyle style, bool hot)
        {
            g.FillRectangle(hot ? SystemBrushes.Highlight : SystemBrushes.Control, r);
            g.DrawRectangle(SystemPens.ControlDarkDark, r.X, r.Y, r.Width - 1, r.Height - 1);
            Rectangle inner = Rectangle.Inflate(r, -6, -6);
            Brush bar = hot ? SystemBrushes.HighlightText : SystemBrushes.ControlDarkDark;
            switch (style)
            {
                case DockStyle.Left: g.FillRectangle(bar, inner.X, inner.Y, inner.Width / 3, inner.Height); break;
                case DockStyle.Right: g.FillRectangle(bar, inner.Right - inner.Width / 3, inner.Y, inner.Width / 3, inner.Height); break;
                case DockStyle.Top: g.FillRectangle(bar, inner.X, inner.Y, inner.Width, inner.Height / 3); break;
                case DockStyle.Bottom: g.FillRectangle(bar, inner.X, inner.Bottom - inner.Height / 3, inner.Width, inner.Height / 3); break;
                default: g.FillRectangle(bar, inner); break;
            }
        }
    }
}
