using System.ComponentModel;
using RSUtility.EnumsType;

namespace RSUtility.Interfaces
{
    /// <summary>
    /// Non-generic view of RegItemBase&lt;T&gt;, so items of mixed value types can share one list
    /// and one set of bindings.
    /// </summary>
    public interface IRegItem : INotifyPropertyChanged
    {
        /// <summary>Отображаемое имя.
        /// </summary>
        string Name
        {
            get;
        }

        string ViewName
        {
            get;
        }

        /// <summary>Путь к ключу с настройками.
        /// </summary>
        string PuthKey
        {
            get;
        }

        /// <summary>Имя ключа.
        /// </summary>
        string NameKey
        {
            get;
        }

        /// <summary>Описание.
        /// </summary>
        string Description
        {
            get;
        }

        /// <summary>Имеются ли не применённые изменения	.
        /// </summary>
        bool IsChanged
        {
            get;
        }

        /// <summary>Категория.
        /// </summary>
        CategotyType CatType
        {
            get;
        }

        /// <summary>Сообщение о возникшей ошибки при поппытке применить изменения.
        /// </summary>
        string ErrorMessage
        {
            get;
        }

        /// <summary>Была ли ошибка при применении изменений.
        /// </summary>
        bool HazErrors
        {
            get;
        }

        /// <summary>Отменить не применённые изменения.
        /// </summary>
        void Cancel();

        /// <summary>Применить изменения
        /// </summary>
        void Apply();

        /// <summary>
        /// A one-line "ViewName - "old" =&gt; "new"" summary of a pending change.
        /// </summary>
        string ToStringChange();
    }
}
