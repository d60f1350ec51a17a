using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace WPFControls
{
    /// <summary>
    /// Settings for one custom message box; unset nullable values leave the box's own defaults in
    /// place.
    /// </summary>
    public sealed class CustomMessageBoxParameters
    {
        /// <summary>
        /// 获取或设置显示在WPF消息框中的文本内容
        /// </summary>
        public string MessageBoxText { get; set; }

        /// <summary>
        /// 获取或设置显示在WPF消息框中的标题文本
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// 获取或设置指示消息框中显示的按钮的消息框按钮
        /// </summary>
        public CustomMessageBoxButtons Buttons { get; set; }

        /// <summary>
        /// 获取或设置指示消息框中显示的图标的 WPF 消息框图标
        /// </summary>
        public CustomMessageBoxImage Icon { get; set; }

        /// <summary>
        /// 获取或设置注明消息框的默认结果
        /// </summary>
        public CustomMessageBoxResult DefaultResult { get; set; }

        /// <summary>
        /// 获取或设置显示的对话框的所有者的引用
        /// </summary>
        public Window Owner { get; set; }

        /// <summary>
        /// 获取或设置显示的对话框的所有者的HWND
        /// </summary>
        public long OwnerHwnd { get; set; }

        /// <summary>
        /// 获取或设置消息框的MaxWidth的值
        /// </summary>
        public double MaxWindowWidth { get; set; }
        /// <summary>
        /// 获取或设置消息框的MaxHeight的值
        /// </summary>
        public double MaxWindowHeight { get; set; }
        /// <summary>
        /// 获取或设置消息框的MinWidth的值
        /// </summary>
        public double MinWindowWidth { get; set; }
        /// <summary>
        /// 获取或设置消息框的MinHeight的值
        /// </summary>
        public double MinWindowHeight { get; set; }
        /// <summary>
        /// 获取或设置消息框SizeToContent的值
        /// </summary>
        public SizeToContent? SizeToContent { get; set; }

        /// <summary>
        /// 获取或设置在消息框中显示。默认情况下，自定义视图将显示内容后的消息框中。
        /// </summary>
        public CustomMessageBoxCustomViewPosition CustomViewPosition { get; set; }
        /// <summary>
        /// 获取或设置自定义视图表示内容的一部分在消息框中作为消息文本
        /// </summary>
        public FrameworkElement CustomView { get; set; }
        /// <summary>
        /// 获取或设置消息框中内容滚动的最大高度。
        /// </summary>
        public double MaxScrollContentHeight { get; set; }

        /// <summary>
        /// 获取或设置样式WPF消息框。
        /// </summary>
        public Style WindowStyle { get; set; }
        /// <summary>
        /// 获取或设置消息框中的背景色。
        /// </summary>
        public Brush Background { get; set; }
        /// <summary>
        /// 获取或设置消息框中的内容区域的消息框的背景色
        /// </summary>
        public Brush BackgroundContent { get; set; }
        /// <summary>
        /// 获取或设置消息框中的填充
        /// </summary>
        public Thickness? Padding { get; set; }
        /// <summary>
        /// 获取或设置消息框中的内容区域中的填充
        /// </summary>
        public Thickness? PaddingContent { get; set; }

        /// <summary>
        /// 获取或设置消息框中的按钮区域中的填充
        /// </summary>
        public Thickness? PaddingButtons { get; set; }
        /// <summary>
        /// 获取或设置自定义文本
        /// </summary>
        public Dictionary<CustomMessageBoxContent, string> Contents { get; set; }

        /// <summary>
        /// 获取或设置一个值，该值指示一个消息框的最上层属性
        /// </summary>
        public bool IsTopmost { get; set; }
        /// <summary>
        /// 获取或设置一个值，该值指示一个消息框的ShowInTaskbar属性
        /// </summary>
        public bool ShowInTaskbar { get; set; }

        /// <summary>
        /// 获取或设置一个值，该值指示一个消息框设置属性
        /// - true, 如果消息框是由主线程调用, 它将显示在调用线程, 上
        /// - false, 消息框将显示的主线程上</summary>
        public bool ShowOnOwnerThread { get; set; }

        #region Constructors and destructors

        /// <summary>
        ///新的WPF消息框参数类的实例
        /// </summary>
        public CustomMessageBoxParameters()
        {
            // Defaults: scroll height 500 and width 400 in device-independent units, and the box
            // is shown on the calling thread.
            MaxScrollContentHeight = 500;
            MaxWindowWidth = 400;
            ShowOnOwnerThread = true;
        }

 
        #endregion
    }
}
