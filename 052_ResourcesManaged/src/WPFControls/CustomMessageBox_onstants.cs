namespace WPFControls
{
    /// <summary>
    /// Specifies the buttons that are displayed on a message box.
    /// </summary>
    public enum CustomMessageBoxButtons
    {
        /// <summary>
        /// A message box that has an OK button.
        /// </summary>
        OK,

        /// <summary>
        /// The NotAsk variants also show a "don't ask again" check box.
        /// </summary>
        OKNotAsk,

        Cancel,

        Yes,

        YesType,

        YesAll,

        No,

        NoType,

        NoAll,

        /// <summary>
        /// A message box that has OK and Cancel buttons.
        /// </summary>
        OKCancel,

        OKCancelNotAsk,
        /// <summary>
        /// A message box that has Yes and No buttons.
        /// </summary>
        YesNo,

        /// <summary>
        /// A message box that has Yes, No, and Cancel buttons.
        /// </summary>
        YesNoCancel,

        All,

        AllNoTypes,

        YesNoNotAsk,

        RetryAbort,

        ApplyCancel,

        ApplyCancelNotAsk,

        RetryAbortIgnore
    }

    public enum CustomMessageBoxContent
    {
        
        BtnOK,

        BtnApply,

        BtnYes,

        BtnRetry,

        BtnAbort,

        BtnNo,

        BtnCancel,

        BtnIgnore,

        ChkAllType,

        ChkAll,

        ChkNotAsk
    }

    /// <summary>
    /// Represents the result of a message box dialog.
    /// </summary>
    public enum CustomMessageBoxResult
    {
        /// <summary>
        /// Returned when the dialog closes without a button being pressed.
        /// </summary>
        None,

        OK,

        OKNotAsk,

        Cancel,

        Yes,

        YesType,

        YesAll,

        YesNotAsk,

        No,

        NoType,

        NoAll,

        NoNotAsk,

        Retry,

        Abort,

        Apply,

        ApplyNotAsk,

        Ignore
    }

    public enum CustomMessageBoxImage
    {
        None,

        Information,

        Warning,

        Error,

        Question
    }

    public enum CustomMessageBoxCustomViewPosition
    {
        None,

        Top,

        TopInScroll,

        BottomInScroll,

        Bottom,

        /// <summary>
        /// Stretches the custom view without placing it inside the scroll area.
        /// </summary>
        StretchOnly
    }
}
