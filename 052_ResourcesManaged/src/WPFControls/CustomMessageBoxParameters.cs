using System.Collections.Generic;

namespace WPFControls
{
    using System.Windows;
    using System.Windows.Media;


    /// <summary>
    /// Plain settings bag for the custom dialog box: it holds text, buttons, icon, owner, sizes,
    /// paddings, colours and extra content, and performs no validation itself. Owner and OwnerHwnd
    /// are separate members that both describe the owner, and this class lets both be set at once.
    /// </summary>
    public sealed class CustomMessageBoxParameters
    {
        /// <summary>
        /// Message text.
        /// 消息文本.
        /// </summary>
        public string MessageBoxText { get; set; }

        /// <summary>
        /// Window title.
        /// Window 标题.
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// Buttons location.
        /// 按钮位置.
        /// </summary>
        public CustomMessageBoxButtons Buttons { get; set; }

        /// <summary>
        /// Window icon.
        /// Window 图标.
        /// </summary>
        public CustomMessageBoxImage Icon { get; set; }

        /// <summary>
        /// Default action result.
        /// 操作结果默认值.
        /// </summary>
        public CustomMessageBoxResult DefaultResult { get; set; }

        /// <summary>
        /// Window owner, if possible. The same effect could be obtained by using OwnerHwnd property.
        /// Window 主持程序, if possible. 用 OwnerHwnd 属性也可以得到同样的效果.
        /// </summary>
        public Window Owner { get; set; }

        /// <summary>
        /// Window owner HWND. Just when possible was not set Owner property, right?!
        /// Window 主程序的句柄. 用 Owner 属性设置属性时不必再使用该属性, right?!
        /// </summary>
        public long OwnerHwnd { get; set; }

        /// <summary>
        /// Max window width.
        /// Window 能设置的最大的宽度.
        /// </summary>
        public double MaxWindowWidth { get; set; }

        /// <summary>
        /// Max window height.
        /// Window 能设置的最大的高度.
        /// </summary>
        public double MaxWindowHeight { get; set; }

        /// <summary>
        /// Min window width.
        /// Window 能设置的最小的宽度.
        /// </summary>
        public double MinWindowWidth { get; set; }

        /// <summary>
        /// Min window height.
        /// Window 能设置的最小的高度.
        /// </summary>
        public double MinWindowHeight { get; set; }

        /// <summary>
        /// How to resize a window to match the content’s size. A window can resize itself around the content if its height or width is NaN.
        /// This property is useful for a MessageBox with a custom view. MessageBox size is based on content size.
        /// Window 窗口如何恰到好处的适应 content 的大小. 当 Window 的高度或者宽度设置为 NaN 时, Window 将会围绕高度及宽度自动调整大小.
        /// 该属性在 CustomView 属性使用的时候非常有用. MessageBox 的大小是建立在 content 那一部分的基础上的.
        /// </summary>
        public SizeToContent? SizeToContent { get; set; }

        /// <summary>
        /// Where the custom view will be positioned (above or below the MessageBox text).
        /// 自定义视图被放置的位置 (在 MessageBox 文本的上方或者小方).
        /// </summary>
        public CustomMessageBoxCustomViewPosition CustomViewPosition { get; set; }

        /// <summary>
        /// Custom content showed between message text and message buttons.
        /// 自定义视图展现在 消息文本 和 消息按钮 中间.
        /// </summary>
        public FrameworkElement CustomView { get; set; }

        /// <summary>
        /// Max scroll content height. If such height is overdrowed, then will displayed a vertical scroll.
        /// 滚动区域最大高度. 当超出该高度后, 它将会显示一个竖直方向的滚动条.
        /// </summary>
        public double MaxScrollContentHeight { get; set; }

        /// <summary>
        /// Window style.
        /// Window 的样式.
        /// </summary>
        public Style WindowStyle { get; set; }

        /// <summary>
        /// Window background.
        /// Window 的背景色.
        /// </summary>
        public Brush Background { get; set; }

        /// <summary>
        /// Window content background.
        /// Window 中间 content 区域的背景色.
        /// </summary>
        public Brush BackgroundContent { get; set; }

        /// <summary>
        /// Paggin on all entire controll.
        /// 在完全控制内距，(四个参数：x=left，y=top，z=right，w=down)
        /// </summary>
        public Thickness? Padding { get; set; }

        /// <summary>
        /// Paggin on content’s region which is between window title and window buttons.
        /// 在 window title and window buttons 区域内填充 contents 的内距: (左, 上, 右, 下)
        /// </summary>
        public Thickness? PaddingContent { get; set; }

        /// <summary>
        /// Paggin on buttons’s region which is under window content.
        /// 在 window title and window buttons 区域内填充 butttons 的内距: (左, 上, 右, 下)
        /// </summary>
        public Thickness? PaddingButtons { get; set; }

        /// <summary>
        /// The content is a user interface (UI) for presenting information. Can contain a string, image or UI element.
        /// <remarks>if define both Message and content in dictionary, Message will be hidden.</remarks>
        /// </summary>
        public Dictionary<CustomMessageBoxContent, string> Contents { get; set; }

        /// <inheritdoc cref="Window.Topmost"/>
        public bool IsTopmost { get; set; }

        /// <inheritdoc cref="Window.ShowInTaskbar"/>
        public bool ShowInTaskbar { get; set; }

        /// <summary>
        /// when owner is different with main window, window can not be dragged.
        /// <para>启用ShowOnOwnerThread后 子窗口没有被主窗口更新,防止不更新的情况</para>
        /// </summary>
        public bool ShowOnOwnerThread { get; set; }

        /// <summary>
        /// Sets defaults only; every property stays writable, so values assigned after construction
        /// replace these.
        /// </summary>
        public CustomMessageBoxParameters()
        {
            // Only these three members get non-default values here; MinWindowWidth,
            // MinWindowHeight and MaxWindowHeight stay 0, the nullable SizeToContent and paddings
            // stay null, and Contents stays null rather than an empty dictionary, so readers of
            // this object must treat null and 0 as unset.
            this.MaxScrollContentHeight = 500;
            // Caps the dialog width at 400 unless the caller overrides it after construction; the
            // height cap stays 0, so a width limit is set by default and a height limit is not.
            this.MaxWindowWidth = 400;
            // Defaults to true, so a caller who wants the dialog shown off the owner's thread has
            // to turn it off explicitly.
            this.ShowOnOwnerThread = true;
        }
    }
}
