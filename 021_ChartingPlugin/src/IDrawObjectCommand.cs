namespace ChartingPlugin
{
	/// <summary>
	/// Интерфейс операций объекта, расположенных в контекстном меню
	/// </summary>
	public interface IDrawObjectCommand
	{
		/// <summary>
		/// Имя опеарции для контекстного меню инструмента
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Описание операции для tip to window
		/// </summary>
		string Description { get; }

		/// <summary>
		/// Данной команде назначается клик левой кнопкой мыши
		/// </summary>
		bool IsDefault { get; }

		/// <summary>
		/// Процедура опеарции
		/// </summary>
		void Execute();
	}

}
