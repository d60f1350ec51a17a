/*
 * Enums for a custom WPF message box: button sets, results, icons, text slots for buttons and
 * check boxes, and where an extra custom view sits.
 */
using System.Windows;
using System.Windows.Controls;


namespace WPFControls
{
    public enum CustomMessageBoxButtons
    {
        OK,
        OKNotAsk,
        Cancel,

        Yes,
        YesType,
        YesAll,
        No,
        NoType,
        NoAll,

        OKCancel,
        OKCancelNotAsk,
        YesNo,
        YesNoCancel,

        All,
        AllNoTypes,
        YesNoNotAsk,
        RetryAbort,
        ApplyCancel,
        ApplyCancelNotAsk,
        RetryAbortIgnore
    }


    /// <summary>
    /// These values do not line up with CustomMessageBoxButtons (OK is 0 there but 1 here). Map
    /// between the two by name or lookup, not by casting.
    /// </summary>
    public enum CustomMessageBoxResult
    {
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
    /// None is 0, so a default-initialized field of this type holds None.
    /// </summary>
    public enum CustomMessageBoxCustomViewPosition
    {
        None,
        Top,
        TopInScroll,
        BottomInScroll,
        Bottom,
        StretchOnly
    }
}
