using System.Windows.Controls;

namespace ComAutomationWrappers.Helpers
{
	/// <summary>
	/// Интерфейс для <see cref="TreeView"/> который содержит COM Automation объекты.
	/// </summary>
	public interface ITreeViewWithComAutoObjects
	{
		/// <summary>
		/// Уведомление об изменении состояния отметки элемента.
		/// </summary>
		void ItemCheckStatusChanged();
		/// <summary>
		/// Для каких целей был загружен <see cref="TreeView"/>:
		/// true - Перечень мониторинга (Форма мониторинга ордеров).
		/// false - Export (Форма с экспортом ордеров).
		/// </summary>
		bool ForStart { get; }
	}
}
