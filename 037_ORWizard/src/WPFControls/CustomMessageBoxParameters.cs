using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace WPFControls
{
    /// <summary>
    /// Represents a set of values being parameters of the 
    /// custom message box.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    public sealed class CustomMessageBoxParameters
    {
        /// <summary>
        /// Gets or sets the text of the message box.
        /// </summary>
        public string MessageBoxText { get; set; }
        /// <summary>
        /// Gets or sets the text of the caption of the message box window.
        /// </summary>
        public string Caption { get; set; }
        /// <summary>
        /// Gets or sets a value specifying which buttons the message box contains.
        /// </summary>
        public CustomMessageBoxButtons Buttons { get; set; }
        /// <summary>
        /// Gets or sets a value specifying the Icon of the message box.
        /// </summary>
        public CustomMessageBoxImage Icon { get; set; }
        /// <summary>
        /// Gets or sets the default message box window's result.
        /// </summary>
        public CustomMessageBoxResult DefaultResult { get; set; }
        /// <summary>
        /// Gets or sets the WPF Window class by which the current message box may be owned.
        /// </summary>
        public Window Owner { get; set; }
        /// <summary>
        /// Gets or sets 64-bit handle to Window class by which the current message box may be owned.
        /// </summary>
        public Int64 OwnerHwnd { get; set; }
        /// <summary>
        /// Gets or sets the maximum width of the message box window.
        /// </summary>
        public double MaxWindowWidth { get; set; }
        /// <summary>
        /// Gets or sets the maximum height of the message box window.
        /// </summary>
        public double MaxWindowHeight { get; set; }
        /// <summary>
        /// Gets or sets the minimum width of the message box window.
        /// </summary>
        public double MinWindowWidth { get; set; }
        /// <summary>
        /// Gets or sets the minimum height of the message box window.
        /// </summary>
        public double MinWindowHeight { get; set; }
        /// <summary>
        /// Gets or sets the a value of the ability for message box window to resize to its content. By default null.
        /// </summary>
        public SizeToContent? SizeToContent { get; set; }
        /// <summary>
        /// Gets or sets a position of custom view in message box window.
        /// </summary>
        public CustomMessageBoxCustomViewPosition CustomViewPosition { get; set; }
        /// <summary>
        /// Gets or sets a custom view FrameworkElement.
        /// </summary>
        public FrameworkElement CustomView { get; set; }
        /// <summary>
        /// Gets or sets the maximum height of the message box's scroll content.
        /// </summary>
        public double MaxScrollContentHeight { get; set; }
        /// <summary>
        /// Gets or sets the style of message box window.
        /// </summary>
        public Style WindowStyle { get; set; }
        /// <summary>
        /// Gets or sets window's background brush.
        /// </summary>
        public Brush Background { get; set; }
        /// <summary>
        /// Gets or sets the content's background brush.
        /// </summary>
        public Brush BackgroundContent { get; set; }
        /// <summary>
        /// Gets or sets the padding of message box window.
        /// </summary>
        public Thickness? Padding { get; set; }
        /// <summary>
        /// Gets or sets the padding of message box window's content.
        /// </summary>
        public Thickness? PaddingContent { get; set; }
        /// <summary>
        /// Gets or sets the padding of message box window's buttons.
        /// </summary>
        public Thickness? PaddingButtons { get; set; }
        /// <summary>
        /// Gets or sets a dictionary of contents and custom window titles for message box window.
        /// </summary>
        public Dictionary<CustomMessageBoxContent, string> Contents { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether to display the TopMost window's which CustomMessageBox represents.
        /// </summary>
        public Boolean IsTopmost { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether to display a message box window in the taskbar.
        /// </summary>
        public Boolean ShowInTaskbar { get; set; }
        /// <summary>
        /// Gets or sets a value defining a way of the message box window to be shown.
        /// If this parameter is true the window of the message box is shown in the caller's thread sync. 
        /// </summary>
        public Boolean ShowOnOwnerThread { get; set; }
        /// <summary>
        /// Initializes a new instance of CustomMessageBoxParameters class.
        /// When initializing, the default values for some properties are set.
        /// </summary>
        public CustomMessageBoxParameters()
        {
            // Defaults for a new instance are a scroll area of at most 500, a window at most 400
            // wide, and display on the owner's thread; every other value starts at its type
            // default, such as 0, null or false.
            MaxScrollContentHeight = 500;
            MaxWindowWidth = 400;
            ShowOnOwnerThread = true;
        }
    }
}
