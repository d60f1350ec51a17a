using System;
using System.ComponentModel;
using System.Windows.Input;

namespace BeldeRia.TPO.Interfaces
{
    /// <summary>
    /// Signature of EventViewItem; it receives the item to open in the config tool.
    /// </summary>
    public delegate void ViewItem(ITPOBaseItem item);

    /// <summary>
    /// Интерфейс базового тпо-профайла
    /// </summary>
    public interface ITPOBaseItem : INotifyPropertyChanged, IDisposable
    {
        #region Необходимые для функционирования со стороны tpoconfigtool_exe

        /// <summary>
        /// Отвечает за состояние доступности кнопки "Show".
        /// Если нет то кнопка будет недоступной.
        /// </summary>
        bool IsSelectedEnable { get; }

        /// <summary>
        /// Показывает выделенность элемента списка.
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// Имя элемента, выводятся в "ListBox Name"
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Делегат для открытия конфиг тула,
        /// выдающегося при вызове команды.
        /// </summary>
        event ViewItem EventViewItem;

        /// <summary>
        /// Команда из xaml
        /// </summary>
        ICommand ViewItemCommand { get; }

        /// <summary>
        /// Whether the item's config tool is currently open.
        /// </summary>
        bool IsOpen { get; set; }
        #endregion
    }
}
