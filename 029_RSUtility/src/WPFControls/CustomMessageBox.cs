using System;
using System.Windows;

namespace WPFControls {
    /// <summary>Кнопки, отображаемые в окне сообщения.
    /// </summary>
    public enum CustomMessageBoxButtons {
        /// <summary>Кнопка OK.
        /// </summary>
        OK,



        /// <summary>Кнопка OK и CheckBox "Do not ask again".
        /// </summary>
        OKNotAsk,




        /// <summary>Кнопка Cancel.
        /// </summary>
        Cancel,





        /// <summary>"Кнопка Yes.
        /// </summary>
        Yes,
        /// <summary>Кнопка Yes (Require Type).
        /// </summary>
        YesType,
        /// <summary>Кнопка Yes (with CheckBox Apply to all)
        /// </summary>
        YesAll,



        /// <summary>Кнопка No.
        /// </summary>
        No,
        /// <summary>Кнопка No (Require Type).
        /// </summary>
        NoType,
        /// <summary>Кнопка No (with CheckBox Apply to all)
        /// </summary>
        NoAll,



        /// <summary>Кнопки OK и Cance.
        /// </summary>
        OKCancel,


        /// <summary>
        /// OK and Cancel buttons plus the "Do not ask again" check box.
        /// </summary>
        OKCancelNotAsk,



        /// <summary>Кнопки Yes и No.
        /// </summary>
        YesNo,
        /// <summary>Кнопки Yes, No, Cancel.
        /// </summary>
        YesNoCancel,
        /// <summary>Кнопки Yes, Yes (Require Type), Yes (with CheckBox Apply to all) и No, No (Require Type), No (with CheckBox Apply to all).
        /// </summary>
        All,
        /// <summary>Кнопки Yes, Yes (with CheckBox Apply to all) и No, No (with CheckBox Apply to all).
        /// </summary>
        AllNoTypes,

        /// <summary>
        /// Yes and No buttons plus the "Do not ask again" check box.
        /// </summary>
        YesNoNotAsk,


        /// <summary>Retry, Abort.
        /// </summary>
        RetryAbort,


        /// <summary>Apply, Cancel.
        /// </summary>
        ApplyCancel,
        /// <summary>
        /// Apply and Cancel buttons plus the "Do not ask again" check box.
        /// </summary>
        ApplyCancelNotAsk,
        
        /// <summary>Retry, Abort, Ignore.
        /// </summary>
        RetryAbortIgnore,
    }

    /// <summary>Результат <see cref="CustomMessageBox"/>.
    /// </summary>
    public enum CustomMessageBoxResult {
        /// <summary>Окно было без кнопок.
        /// </summary>
        None,
        
        /// <summary>Кнопка OK.
        /// </summary>
        OK,

        /// <summary>Кнопка OK (CheckBox "Do not ask again" был выбран).
        /// </summary>
        OKNotAsk,

        /// <summary>Кнопка Cancel.
        /// </summary>
        Cancel,

        /// <summary>Кнопка Yes.
        /// </summary>
        Yes,
        /// <summary>Кнопка Yes (Checkbox Require Type был выбран).
        /// </summary>
        YesType,
        /// <summary>Кнопка Yes (Checkbox Do not ask again был выбран).
        /// </summary>
        YesAll,
        /// <summary>
        /// Yes with "Do not ask again" ticked.
        /// </summary>
        YesNotAsk,

        /// <summary>Кнопка No.
        /// </summary>
        No,
        /// <summary>Кнопка No (Checkbox Require Type был выбран).
        /// </summary>
        NoType,
        /// <summary>Кнопка No (Checkbox Do not ask again был выбран).
        /// </summary>
        NoAll,
        /// <summary>
        /// No with "Do not ask again" ticked.
        /// </summary>
        NoNotAsk,
        
        /// <summary>Кнопка Retry.
        /// </summary>
        Retry,

        /// <summary>Кнопка Abort.
        /// </summary>
        Abort,

        /// <summary>Кнопка Apply.
        /// </summary>
        Apply,


        /// <summary>
        /// Apply with "Do not ask again" ticked.
        /// </summary>
        ApplyNotAsk,

        /// <summary>Кнопка Ignore.
        /// </summary>
        Ignore,
    }

    /// <summary>Шаблчки иконок, попунравленные из стандартного WPF MessageBox.
    /// </summary>
    public enum CustomMessageBoxImage {
        /// <summary>Нет иконки.
        /// </summary>
        None,

        /// <summary>Information.
        /// </summary>
        Information,

        /// <summary>Warning.
        /// </summary>
        Warning,

        /// <summary>Error.
        /// </summary>
        Error,

        /// <summary>Question.
        /// </summary>
        Question,
    }

    /// <summary>Component of <see cref="CustomMessageBox"/>.
    /// </summary>
    public enum CustomMessageBoxContent {
        /// <summary>
        /// Identifies each button or check box of the window, for example to set its caption.
        /// </summary>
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
        /// <summary>Do not ask again.
        /// </summary>
        ChkNotAsk,
    }

    /// <summary>Расположение пользовательского <see cref="CustomMessageBox.CustomMessageContent"/>.
    /// </summary>
    public enum CustomMessageBoxCustomViewPosition {

        /// <summary>Не использовать <see cref="CustomMessageBox.CustomMessageContent"/>.
        /// </summary>
        None,

        /// <summary>Отобразить пользовательский контент над <see cref="CustomMessageBox.Message"/>в верхней части окна.
        /// </summary>
        Top,

        /// <summary>Отобразить пользовательский контент над <see cref="CustomMessageBox.Message"/>в верхней части скорлбара.
        /// </summary>
        TopInScroll,

        /// <summary>Отобразить пользовательский контент под <see cref="CustomMessageBox.Message"/> в нижней части скорлбара.
        /// </summary>
        BottomInScroll,

        /// <summary>Отобразить пользовательский контент под <see cref="CustomMessageBox.Message"/> в нижней части окна.
        /// </summary>
        Bottom,

        /// <summary>Отобразить пользовательский контента в скроллбаре и растянуть на всю площадь скроллбара как грид.
        /// </summary>
        StretchOnly,
    }
}
