/*
 * Holds the settings for one custom message box as plain settable properties, with no checks
 * between them. Only the constructor assigns defaults; everything else is left to the caller.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;


namespace WPFControls
{
  public sealed class CustomMessageBoxParameters
  {
    public string MessageBoxText { get; set; }
    public string Caption { get; set; }

    public CustomMessageBoxButtons Buttons { get; set; }
    public CustomMessageBoxImage Icon { get; set; }

    public CustomMessageBoxResult DefaultResult { get; set; }

    public Window Owner { get; set; }
    public long OwnerHwnd { get; set; }

    public double MaxWindowWidth { get; set; }
    public double MaxWindowHeight { get; set; }
    public double MinWindowWidth { get; set; }
    public double MinWindowHeight { get; set; }
    /// <summary>
    /// Nullable, so it can stay unset, unlike the double size limits above, which start at 0.
    /// </summary>
    public SizeToContent? SizeToContent { get; set; }

    public CustomMessageBoxCustomViewPosition CustomViewPosition { get; set; }
    public FrameworkElement CustomView { get; set; }
    public double MaxScrollContentHeight { get; set; }

    public Style WindowStyle { get; set; }
    public Brush Background { get; set; }
    public Brush BackgroundContent { get; set; }
    public Thickness? Padding { get; set; }
    public Thickness? PaddingContent { get; set; }
    public Thickness? PaddingButtons { get; set; }

    /// <summary>
    /// The constructor does not create this dictionary, so it stays null until a caller assigns
    /// one.
    /// </summary>
    public Dictionary<CustomMessageBoxContent, string> Contents { get; set; }

    public bool IsTopmost { get; set; }
    public bool ShowInTaskbar { get; set; }
    public bool ShowOnOwnerThread { get; set; }


    /// <summary>
    /// Only three properties get non-default values here. The rest keep null, 0, false or enum
    /// zero.
    /// </summary>
    public CustomMessageBoxParameters()
    {
      MaxScrollContentHeight = 500;
      MaxWindowWidth = 400;
      ShowOnOwnerThread = true;
    }
  }
}
