/*
 * Builds and runs a WPF message box from a CustomMessageBoxParameters bag. The constructor copies
 * the window settings and builds the whole element tree once. BuildButtons asks
 * CustomMessageBoxLayout which buttons and check boxes a button set has. Each button's click
 * passes its result through Checked, which turns it into its NotAsk, Type or All form; the click
 * then stores that in Result and closes the window. Every static Create and Show overload fills a
 * parameters object and goes through Create(parameters) and ShowModal. These two move the work
 * onto the owner's or the window's dispatcher thread when asked to. Result keeps whatever it held
 * unless a button is pressed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace WPFControls
{
  /// <summary>
  /// The message box window: it shows the text, icon, custom view and buttons that its
  /// CustomMessageBoxParameters give and returns the result of the button pressed
  /// (None when it is closed without a choice).
  /// </summary>
  public class CustomMessageBox : Window
  {
    private readonly CustomMessageBoxParameters m_params;
    /// <summary>
    /// Pairs each check box with the content it stands for. BuildButtons fills it in layout order,
    /// and Checked walks it in that same order.
    /// </summary>
    private readonly List<KeyValuePair<CustomMessageBoxContent, CheckBox>> m_checks = new List<KeyValuePair<CustomMessageBoxContent, CheckBox>>();

    /// <summary>The result of the button pressed; the host may set it before it closes the window.</summary>
    public CustomMessageBoxResult Result { get; set; }

    public CustomMessageBox(CustomMessageBoxParameters parameters)
    {
      m_params = parameters;
      Title = parameters.Caption ?? string.Empty;
      // Each of these is applied only when set (non-null or above 0), so an unset field leaves
      // WPF's own value in place.
      if (parameters.WindowStyle != null) Style = parameters.WindowStyle;
      if (parameters.Background != null) Background = parameters.Background;
      if (parameters.MaxWindowWidth > 0) MaxWidth = parameters.MaxWindowWidth;
      if (parameters.MaxWindowHeight > 0) MaxHeight = parameters.MaxWindowHeight;
      if (parameters.MinWindowWidth > 0) MinWidth = parameters.MinWindowWidth;
      if (parameters.MinWindowHeight > 0) MinHeight = parameters.MinWindowHeight;
      // Unless the caller gives a mode, the window sizes itself to its content in both directions.
      SizeToContent = parameters.SizeToContent ?? SizeToContent.WidthAndHeight;
      // Only StretchOnly lets the user resize, because only then does the custom view fill a
      // scroll viewer that scrolls both ways.
      ResizeMode = parameters.CustomViewPosition == CustomMessageBoxCustomViewPosition.StretchOnly ? ResizeMode.CanResize : ResizeMode.NoResize;
      Topmost = parameters.IsTopmost;
      ShowInTaskbar = parameters.ShowInTaskbar;
      // A WPF owner takes precedence over a native window handle. With neither, the window centers
      // on the screen.
      if (parameters.Owner != null)
      {
        Owner = parameters.Owner;
        WindowStartupLocation = WindowStartupLocation.CenterOwner;
      }
      else if (parameters.OwnerHwnd != 0)
      {
        // WindowInteropHelper makes a Win32 window the owner of this WPF window, so it opens
        // centered on that window.
        new WindowInteropHelper(this).Owner = new IntPtr(parameters.OwnerHwnd);
        WindowStartupLocation = WindowStartupLocation.CenterOwner;
      }
      else
        WindowStartupLocation = WindowStartupLocation.CenterScreen;

      // Built last because BuildContent reads m_params, which must already be stored.
      Content = BuildContent();
    }

    private UIElement BuildContent()
    {
      var p = m_params;
      // Without a custom view, every position is treated as None, so no branch below adds a null
      // child.
      var position = p.CustomView == null ? CustomMessageBoxCustomViewPosition.None : p.CustomViewPosition;

      var root = new DockPanel { LastChildFill = true };
      var outer = new Border { Child = root };
      if (p.Padding.HasValue) outer.Padding = p.Padding.Value;

      // The button bar is added first and docked to the bottom. Because LastChildFill is on, the
      // scroll viewer added last takes the remaining space, so it must stay the last child.
      var buttons = BuildButtons();
      DockPanel.SetDock(buttons, Dock.Bottom);
      root.Children.Add(buttons);

      // Top and Bottom place the custom view outside the scrolled area. It is added before the
      // scroll viewer so that it does not become the filling child.
      if (position == CustomMessageBoxCustomViewPosition.Top || position == CustomMessageBoxCustomViewPosition.Bottom)
      {
        DockPanel.SetDock(p.CustomView, position == CustomMessageBoxCustomViewPosition.Top ? Dock.Top : Dock.Bottom);
        root.Children.Add(p.CustomView);
      }

      var scroll = new ScrollViewer { VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
      if (p.BackgroundContent != null) scroll.Background = p.BackgroundContent;
      if (p.PaddingContent.HasValue) scroll.Padding = p.PaddingContent.Value;
      // StretchOnly shows only the custom view, scrolling both ways, with no text or icon. It
      // returns before the height cap below is applied.
      if (position == CustomMessageBoxCustomViewPosition.StretchOnly)
      {
        scroll.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
        scroll.Content = p.CustomView;
        root.Children.Add(scroll);
        return outer;
      }
      // Caps the scrolled area's height (500 in the short overloads), so long text scrolls instead
      // of growing the window.
      if (p.MaxScrollContentHeight > 0) scroll.MaxHeight = p.MaxScrollContentHeight;

      var body = new StackPanel();
      if (position == CustomMessageBoxCustomViewPosition.TopInScroll) body.Children.Add(p.CustomView);
      // The text row appears when there is text or an icon. An icon with no text still gets an
      // empty text block beside it.
      if (!string.IsNullOrEmpty(p.MessageBoxText) || p.Icon != CustomMessageBoxImage.None)
      {
        var line = new DockPanel { Margin = new Thickness(10) };
        // IconSource returns null for None and for any kind without a system icon, and then no
        // image is added.
        var icon = IconSource(p.Icon);
        if (icon != null)
        {
          var image = new Image { Source = icon, Width = 32, Height = 32, Margin = new Thickness(0, 0, 10, 0), VerticalAlignment = VerticalAlignment.Top };
          DockPanel.SetDock(image, Dock.Left);
          line.Children.Add(image);
        }
        line.Children.Add(new TextBlock { Text = p.MessageBoxText ?? string.Empty, TextWrapping = TextWrapping.Wrap, VerticalAlignment = VerticalAlignment.Center });
        body.Children.Add(line);
      }
      if (position == CustomMessageBoxCustomViewPosition.BottomInScroll) body.Children.Add(p.CustomView);
      scroll.Content = body;
      root.Children.Add(scroll);
      return outer;
    }

    private static ImageSource IconSource(CustomMessageBoxImage image)
    {
      System.Drawing.Icon icon;
      switch (image)
      {
        case CustomMessageBoxImage.Information: icon = System.Drawing.SystemIcons.Information; break;
        case CustomMessageBoxImage.Warning: icon = System.Drawing.SystemIcons.Warning; break;
        case CustomMessageBoxImage.Error: icon = System.Drawing.SystemIcons.Error; break;
        case CustomMessageBoxImage.Question: icon = System.Drawing.SystemIcons.Question; break;
        default: return null;
      }
      // Converts the system icon's native handle into a WPF bitmap at the icon's own size.
      return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
    }

    private DockPanel BuildButtons()
    {
      // Check boxes dock left; the horizontal button row fills the rest and aligns right. A
      // missing PaddingButtons falls back to a 10-unit margin.
      var panel = new DockPanel { Margin = m_params.PaddingButtons ?? new Thickness(10) };
      var checks = new StackPanel { VerticalAlignment = VerticalAlignment.Center };
      DockPanel.SetDock(checks, Dock.Left);
      panel.Children.Add(checks);
      var row = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
      panel.Children.Add(row);

      CustomMessageBoxResult[] results;
      CustomMessageBoxContent[] boxes;
      // Layout decides the buttons and check boxes for the set. Every set, unknown ones included,
      // gives at least one button.
      CustomMessageBoxLayout.Layout(m_params.Buttons, out results, out boxes);

      foreach (var box in boxes)
      {
        // Each check box is recorded in m_checks in the order Layout returned it; Checked depends
        // on that order.
        var check = new CheckBox { Content = Text(box), Margin = new Thickness(0, 2, 10, 2) };
        m_checks.Add(new KeyValuePair<CustomMessageBoxContent, CheckBox>(box, check));
        checks.Children.Add(check);
      }
      foreach (var result in results)
      {
        // Enter presses the button whose result equals DefaultResult, and Escape presses the
        // Cancel button. If DefaultResult matches no button, no button is the default.
        var button = new Button
        {
          Content = Text(ButtonContent(result)),
          MinWidth = 75,
          Margin = new Thickness(5, 0, 0, 0),
          Padding = new Thickness(8, 2, 8, 2),
          IsDefault = result == m_params.DefaultResult,
          IsCancel = result == CustomMessageBoxResult.Cancel,
        };
        var pressed = result;
        // Result is set before Close, so ShowModal can read it once ShowDialog returns.
        button.Click += (s, e) => { Result = Checked(pressed); Close(); };
        row.Children.Add(button);
      }
      return panel;
    }

    /// <summary>The result of a pressed button, turned by the ticked check boxes into its NotAsk, Type or All form.</summary>
    private CustomMessageBoxResult Checked(CustomMessageBoxResult pressed)
    {
      // The first ticked box that has a form for the pressed result decides it. A ticked box with
      // no such form (ChkAll with OK, for example) is passed over. With no match, the plain result
      // is returned. Example: the All set with both boxes ticked and No pressed gives NoType,
      // because ChkAllType comes first.
      foreach (var check in m_checks)
      {
        if (check.Value.IsChecked != true)
          continue;
        switch (check.Key)
        {
          case CustomMessageBoxContent.ChkNotAsk:
            if (pressed == CustomMessageBoxResult.OK) return CustomMessageBoxResult.OKNotAsk;
            if (pressed == CustomMessageBoxResult.Yes) return CustomMessageBoxResult.YesNotAsk;
            if (pressed == CustomMessageBoxResult.No) return CustomMessageBoxResult.NoNotAsk;
            if (pressed == CustomMessageBoxResult.Apply) return CustomMessageBoxResult.ApplyNotAsk;
            break;
          case CustomMessageBoxContent.ChkAllType:
            if (pressed == CustomMessageBoxResult.Yes) return CustomMessageBoxResult.YesType;
            if (pressed == CustomMessageBoxResult.No) return CustomMessageBoxResult.NoType;
            break;
          case CustomMessageBoxContent.ChkAll:
            if (pressed == CustomMessageBoxResult.Yes) return CustomMessageBoxResult.YesAll;
            if (pressed == CustomMessageBoxResult.No) return CustomMessageBoxResult.NoAll;
            break;
        }
      }
      return pressed;
    }

    private static CustomMessageBoxContent ButtonContent(CustomMessageBoxResult result)
    {
      // Any result without its own caption, OK included, maps to BtnOK.
      switch (result)
      {
        case CustomMessageBoxResult.Apply: return CustomMessageBoxContent.BtnApply;
        case CustomMessageBoxResult.Yes: return CustomMessageBoxContent.BtnYes;
        case CustomMessageBoxResult.Retry: return CustomMessageBoxContent.BtnRetry;
        case CustomMessageBoxResult.Abort: return CustomMessageBoxContent.BtnAbort;
        case CustomMessageBoxResult.No: return CustomMessageBoxContent.BtnNo;
        case CustomMessageBoxResult.Cancel: return CustomMessageBoxContent.BtnCancel;
        case CustomMessageBoxResult.Ignore: return CustomMessageBoxContent.BtnIgnore;
        default: return CustomMessageBoxContent.BtnOK;
      }
    }

    /// <summary>The caller's text for a button or check box from Contents, else its plain caption.</summary>
    private string Text(CustomMessageBoxContent content)
    {
      string text;
      // An entry the caller put in Contents always overrides the built-in caption, even when that
      // entry is an empty string.
      if (m_params.Contents != null && m_params.Contents.TryGetValue(content, out text))
        return text;
      switch (content)
      {
        case CustomMessageBoxContent.BtnApply: return "Apply";
        case CustomMessageBoxContent.BtnYes: return "Yes";
        case CustomMessageBoxContent.BtnRetry: return "Retry";
        case CustomMessageBoxContent.BtnAbort: return "Abort";
        case CustomMessageBoxContent.BtnNo: return "No";
        case CustomMessageBoxContent.BtnCancel: return "Cancel";
        case CustomMessageBoxContent.BtnIgnore: return "Ignore";
        case CustomMessageBoxContent.ChkAllType: return "Apply to all of this type";
        case CustomMessageBoxContent.ChkAll: return "Apply to all";
        case CustomMessageBoxContent.ChkNotAsk: return "Do not ask again";
        default: return "OK";
      }
    }

    ////////////////////////////////////////////////////////////////
    // Creating and showing

    /// <summary>Creates the window; when it is to show on its owner's thread, it is created on that thread.</summary>
    public static CustomMessageBox Create(CustomMessageBoxParameters parameters)
    {
      // When the caller is not on the owner's thread, a blocking Invoke builds the window on the
      // owner's thread, so the window belongs to that dispatcher. A native handle owner is never
      // marshalled to.
      if (parameters.ShowOnOwnerThread && parameters.Owner != null && !parameters.Owner.Dispatcher.CheckAccess())
        return parameters.Owner.Dispatcher.Invoke(() => new CustomMessageBox(parameters));
      return new CustomMessageBox(parameters);
    }

    public static CustomMessageBox Create(string messageBoxText, string caption, CustomMessageBoxButtons buttons, CustomMessageBoxImage icon,
      CustomMessageBoxResult defaultResult, Window owner, double maxScrollContentHeight = 500, double maxWindowWidth = 400)
    {
      // The WPF owner is the only owner here; no native handle is passed.
      var p = Parameters(messageBoxText, caption, buttons, icon, defaultResult, owner, 0);
      p.MaxScrollContentHeight = maxScrollContentHeight;
      p.MaxWindowWidth = maxWindowWidth;
      return Create(p);
    }

    public static CustomMessageBox Create(string messageBoxText, string caption, CustomMessageBoxButtons buttons, CustomMessageBoxImage icon,
      CustomMessageBoxResult defaultResult, Window owner, long ownerHwnd, double maxWindowWidth, double maxWindowHeight,
      double minWindowWidth, double minWindowHeight, SizeToContent? sizeToContent, CustomMessageBoxCustomViewPosition customViewPosition,
      FrameworkElement customView, double maxScrollContentHeight, Style windowStyle, Brush background, Brush backgroundContent,
      Thickness? padding, Thickness? paddingContent, Thickness? paddingButtons, Dictionary<CustomMessageBoxContent, string> contents,
      bool isTopmost, bool showInTaskbar, bool showOnOwnerThread = true)
    {
      return Create(new CustomMessageBoxParameters
      {
        MessageBoxText = messageBoxText, Caption = caption, Buttons = buttons, Icon = icon, DefaultResult = defaultResult,
        Owner = owner, OwnerHwnd = ownerHwnd, MaxWindowWidth = maxWindowWidth, MaxWindowHeight = maxWindowHeight,
        MinWindowWidth = minWindowWidth, MinWindowHeight = minWindowHeight, SizeToContent = sizeToContent,
        CustomViewPosition = customViewPosition, CustomView = customView, MaxScrollContentHeight = maxScrollContentHeight,
        WindowStyle = windowStyle, Background = background, BackgroundContent = backgroundContent, Padding = padding,
        PaddingContent = paddingContent, PaddingButtons = paddingButtons, Contents = contents, IsTopmost = isTopmost,
        ShowInTaskbar = showInTaskbar, ShowOnOwnerThread = showOnOwnerThread,
      });
    }

    /// <summary>Shows the window modally, on its own thread when asked to, and returns the result pressed.</summary>
    public static CustomMessageBoxResult ShowModal(CustomMessageBox window, bool showOnOwnerThread)
    {
      // A call from another thread re-enters on the window's dispatcher with the flag cleared, so
      // the inner call shows the window directly. Invoke blocks until the dialog closes and
      // returns its result.
      if (showOnOwnerThread && !window.Dispatcher.CheckAccess())
        return window.Dispatcher.Invoke(() => ShowModal(window, false));
      // ShowDialog blocks until the window closes, and Result then holds whatever a button stored.
      window.ShowDialog();
      return window.Result;
    }

    public static CustomMessageBoxResult Show(CustomMessageBoxParameters parameters)
    {
      // The same flag decides the thread the window is created on and the thread it is shown on.
      return ShowModal(Create(parameters), parameters.ShowOnOwnerThread);
    }

    public static CustomMessageBoxResult Show(string messageBoxText, string caption, CustomMessageBoxButtons buttons, CustomMessageBoxImage icon,
      CustomMessageBoxResult defaultResult = CustomMessageBoxResult.None)
    {
      // No owner and no handle, so the window centers on the screen.
      return Show(Parameters(messageBoxText, caption, buttons, icon, defaultResult, null, 0));
    }

    public static CustomMessageBoxResult Show(string messageBoxText, string caption, CustomMessageBoxButtons buttons, CustomMessageBoxImage icon,
      CustomMessageBoxResult defaultResult, Window owner)
    {
      return Show(Parameters(messageBoxText, caption, buttons, icon, defaultResult, owner, 0));
    }

    public static CustomMessageBoxResult Show(string messageBoxText, string caption, CustomMessageBoxButtons buttons, CustomMessageBoxImage icon,
      CustomMessageBoxResult defaultResult, Window owner, double maxScrollContentHeight, double maxWindowWidth)
    {
      var window = Create(messageBoxText, caption, buttons, icon, defaultResult, owner, maxScrollContentHeight, maxWindowWidth);
      // Showing is always moved to the window's thread, whatever ShowOnOwnerThread holds in the
      // parameters; that field here decides only the thread the window is created on.
      return ShowModal(window, true);
    }

    public static CustomMessageBoxResult Show(string messageBoxText, string caption, CustomMessageBoxButtons buttons, CustomMessageBoxImage icon,
      CustomMessageBoxResult defaultResult, long ownerHwnd, double maxScrollContentHeight = 500, double maxWindowWidth = 400)
    {
      // The owner is given only as a native handle. Create therefore builds the window on the
      // calling thread, and ShowModal shows it there too.
      var p = Parameters(messageBoxText, caption, buttons, icon, defaultResult, null, ownerHwnd);
      p.MaxScrollContentHeight = maxScrollContentHeight;
      p.MaxWindowWidth = maxWindowWidth;
      return Show(p);
    }

    /// <summary>The form with a custom view; a width or height of the view above 0 sets its size.</summary>
    public static CustomMessageBoxResult Show(string messageBoxText, string caption, CustomMessageBoxButtons buttons, CustomMessageBoxImage icon,
      CustomMessageBoxResult defaultResult, Window owner, long ownerHwnd = 0,
      CustomMessageBoxCustomViewPosition customViewPosition = CustomMessageBoxCustomViewPosition.None, FrameworkElement customView = null,
      double customViewWidth = 0, double customViewHeight = 0, Style windowStyle = null, Brush background = null, Brush backgroundContent = null,
      Thickness? padding = null, Thickness? paddingContent = null, Thickness? paddingButtons = null,
      Dictionary<CustomMessageBoxContent, string> contents = null, bool isTopmost = false, bool showInTaskbar = false)
    {
      var p = Parameters(messageBoxText, caption, buttons, icon, defaultResult, owner, ownerHwnd);
      if (customView != null)
      {
        // The size is set on the caller's own element, before the window is built around it.
        if (customViewWidth > 0) customView.Width = customViewWidth;
        if (customViewHeight > 0) customView.Height = customViewHeight;
      }
      p.CustomViewPosition = customViewPosition;
      p.CustomView = customView;
      p.WindowStyle = windowStyle;
      p.Background = background;
      p.BackgroundContent = backgroundContent;
      p.Padding = padding;
      p.PaddingContent = paddingContent;
      p.PaddingButtons = paddingButtons;
      p.Contents = contents;
      p.IsTopmost = isTopmost;
      p.ShowInTaskbar = showInTaskbar;
      return Show(p);
    }

    private static CustomMessageBoxParameters Parameters(string messageBoxText, string caption, CustomMessageBoxButtons buttons,
      CustomMessageBoxImage icon, CustomMessageBoxResult defaultResult, Window owner, long ownerHwnd)
    {
      // Fills only the fields the short overloads share; every other field keeps its default.
      return new CustomMessageBoxParameters
      {
        MessageBoxText = messageBoxText, Caption = caption, Buttons = buttons, Icon = icon, DefaultResult = defaultResult,
        Owner = owner, OwnerHwnd = ownerHwnd,
      };
    }
  }

  /// <summary>
  /// The buttons (as the results they give) and check boxes that CustomMessageBox shows for a button
  /// set; apart from the window, so that it loads without WPF.
  /// </summary>
  public static class CustomMessageBoxLayout
  {
    /// <summary>The buttons and check boxes of each button set.</summary>
    public static void Layout(CustomMessageBoxButtons buttons, out CustomMessageBoxResult[] results, out CustomMessageBoxContent[] boxes)
    {
      const CustomMessageBoxResult OK = CustomMessageBoxResult.OK, Cancel = CustomMessageBoxResult.Cancel,
        Yes = CustomMessageBoxResult.Yes, No = CustomMessageBoxResult.No, Apply = CustomMessageBoxResult.Apply,
        Retry = CustomMessageBoxResult.Retry, Abort = CustomMessageBoxResult.Abort, Ignore = CustomMessageBoxResult.Ignore;
      const CustomMessageBoxContent NotAsk = CustomMessageBoxContent.ChkNotAsk, All = CustomMessageBoxContent.ChkAll,
        AllType = CustomMessageBoxContent.ChkAllType;
      // Only the cases that add check boxes replace this empty array, so boxes is never null.
      boxes = new CustomMessageBoxContent[0];
      switch (buttons)
      {
        case CustomMessageBoxButtons.OKNotAsk: results = new[] { OK }; boxes = new[] { NotAsk }; break;
        case CustomMessageBoxButtons.Cancel: results = new[] { Cancel }; break;
        case CustomMessageBoxButtons.Yes: results = new[] { Yes }; break;
        case CustomMessageBoxButtons.YesType: results = new[] { Yes }; boxes = new[] { AllType }; break;
        case CustomMessageBoxButtons.YesAll: results = new[] { Yes }; boxes = new[] { All }; break;
        case CustomMessageBoxButtons.No: results = new[] { No }; break;
        case CustomMessageBoxButtons.NoType: results = new[] { No }; boxes = new[] { AllType }; break;
        case CustomMessageBoxButtons.NoAll: results = new[] { No }; boxes = new[] { All }; break;
        case CustomMessageBoxButtons.OKCancel: results = new[] { OK, Cancel }; break;
        case CustomMessageBoxButtons.OKCancelNotAsk: results = new[] { OK, Cancel }; boxes = new[] { NotAsk }; break;
        case CustomMessageBoxButtons.YesNo: results = new[] { Yes, No }; break;
        case CustomMessageBoxButtons.YesNoCancel: results = new[] { Yes, No, Cancel }; break;
        case CustomMessageBoxButtons.All: results = new[] { Yes, No }; boxes = new[] { AllType, All }; break;
        case CustomMessageBoxButtons.AllNoTypes: results = new[] { Yes, No }; boxes = new[] { All }; break;
        case CustomMessageBoxButtons.YesNoNotAsk: results = new[] { Yes, No }; boxes = new[] { NotAsk }; break;
        case CustomMessageBoxButtons.RetryAbort: results = new[] { Retry, Abort }; break;
        case CustomMessageBoxButtons.ApplyCancel: results = new[] { Apply, Cancel }; break;
        case CustomMessageBoxButtons.ApplyCancelNotAsk: results = new[] { Apply, Cancel }; boxes = new[] { NotAsk }; break;
        case CustomMessageBoxButtons.RetryAbortIgnore: results = new[] { Retry, Abort, Ignore }; break;
        // Any other set, OK included, shows a single OK button with no check boxes.
        default: results = new[] { OK }; break;
      }
    }
  }
}
