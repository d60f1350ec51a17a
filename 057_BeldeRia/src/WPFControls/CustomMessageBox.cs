using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Windows.Ink;

namespace WPFControls
{
    /// <summary>
    /// Кнопки, отображаемые в окне CustomMessageBox
    /// </summary>
    public enum CustomMessageBoxButtons
    {
        /// <summary>
        /// Кнопка "ОК"
        /// </summary>
        OK,
        /// <summary>
        /// Кнопка "ОК" с галочкой "Больше не спрашивать"
        /// </summary>
        OKNotAsk,
        /// <summary>
        /// Кнопка "Отмена"
        /// </summary>
        Cancel,
        /// <summary>
        /// Кнопка "Да"
        /// </summary>
        Yes,
        /// <summary>
        /// Кнопка "Да" с разворачивающейся кнопкой "Любой тип счета"
        /// </summary>
        YesType,
        /// <summary>
        /// Кнопка "Да" с разворачивающимся меню, содержащим кнопки "Любой тип счета" и "Любой счет"
        /// </summary>
        YesAll,
        /// <summary>
        /// Кнопка "Нет"
        /// </summary>
        No,
        /// <summary>
        /// Кнопка "Нет" с разворачивающейся кнопкой "Любой тип счета"
        /// </summary>
        NoType,
        /// <summary>
        /// Кнопка "Нет" с разворачивающимся меню, содержащим кнопки "Любой тип счета" и "Любой счет"
        /// </summary>
        NoAll,
        /// <summary>
        /// Кнопки "ОК" и "Отмена"
        /// </summary>
        OKCancel,
        /// <summary>
        /// Кнопки "ОК" и "Отмена" с галочкой "Больше не спрашивать"
        /// </summary>
        OKCancelNotAsk,
        /// <summary>
        /// Кнопки "Да" и "Нет"
        /// </summary>
        YesNo,
        /// <summary>
        /// Кнопки "Да", "Нет" и "Отмена"
        /// </summary>
        YesNoCancel,
        /// <summary>
        /// Кнопки "Да" и "Нет" с разворачивающимся меню, содержащим кнопки "Любой тип счета" и "Любой счет"
        /// </summary>
        All,
        /// <summary>
        /// Кнопки "Да" и "Нет" с разворачивающимся меню, содержащим только кнопку "Любой счет"
        /// </summary>
        AllNoTypes,
        /// <summary>
        /// Кнопки "Да" и "Нет" с галочкой "Больше не спрашивать"
        /// </summary>
        YesNoNotAsk,
        /// <summary>
        /// Кнопки "Повторить" и "Отменить"
        /// </summary>
        RetryAbort,
    }
    /// <summary>
    /// Возможные результаты действия CustomMessageBox
    /// </summary>
    public enum CustomMessageBoxResult
    {
        /// <summary>
        /// Окно не закрыли сами
        /// </summary>
        None,
        /// <summary>
        /// Нажали "ОК"
        /// </summary>
        OK,
        /// <summary>
        /// Нажали "ОК" и не хотят больше спрашивать
        /// </summary>
        OKNotAsk,
        /// <summary>
        /// Нажали "Отмена"
        /// </summary>
        Cancel,
        /// <summary>
        /// Нажали "Да"
        /// </summary>
        Yes,
        /// <summary>
        /// Нажали "Да" с любым типом
        /// </summary>
        YesType,
        /// <summary>
        /// Нажали "Да" на любом счете
        /// </summary>
        YesAll,
        /// <summary>
        /// Нажали "Да" и не хотят больше спрашивать
        /// </summary>
        YesNotAsk,
        /// <summary>
        /// Нажали "Нет"
        /// </summary>
        No,
        /// <summary>
        /// Нажали "Нет" с любым типом
        /// </summary>
        NoType,
        /// <summary>
        /// Нажали "Нет" на любом счете
        /// </summary>
        NoAll,
        /// <summary>
        /// Нажали "Нет" и не хотят больше спрашивать
        /// </summary>
        NoNotAsk,
        /// <summary>
        /// Нажали "Повторить"
        /// </summary>
        Retry,
        /// <summary>
        /// Нажали "Отменить"
        /// </summary>
        Abort,
    }
    /// <summary>
    /// Возможные варианты иконок у CustomMessageBox
    /// </summary>
    public enum CustomMessageBoxImage
    {
        /// <summary>
        /// Без иконок
        /// </summary>
        None,
        /// <summary>
        /// Иконки выполнения действия
        /// </summary>
        Information,
        /// <summary>
        /// Иконки предупреждения
        /// </summary>
        Warning,
        /// <summary>
        /// Иконки ошибки
        /// </summary>
        Error,
        /// <summary>
        /// Иконки вопроса
        /// </summary>
        Question,
    }

    /// <summary>
    /// Возможные варианты позиции кастомного вью в окне
    /// </summary>
    public enum CustomMessageBoxCustomViewPosition
    {
        /// <summary>
        /// The default value, zero, meaning no custom view is placed; the remaining members follow
        /// from one upward.
        /// </summary>
        None = 0,
        /// <summary>
        /// Вью вставится перед сообщением
        /// </summary>
        Top,
        /// <summary>
        /// Вью вставится перед сообщением, если оно и вью не помещаются в экран, все расположится в скроле
        /// </summary>
        TopInScroll,
        /// <summary>
        /// Вью вставится после сообщения, если оно и вью не помещаются в экран, все расположится в скроле
        /// </summary>
        BottomInScroll,
        /// <summary>
        /// Вью вставится после сообщения
        /// </summary>
        Bottom,
    }


}
