namespace FTOProxy.EnumsType
{
	/// <summary>
	/// Тип открытия формы.
	/// </summary>
	public enum ETypeShow
	{
		/// <summary>
		/// Главная форма.
		/// </summary>
		Main = 0,
		/// <summary>
		/// Форма стратегии, которая открывается в том же приложении.
		/// </summary>
		Strategy,
		/// <summary>
		/// Форма стратегии, которая открывается в новом приложении.
		/// </summary>
		StrategyNewWindow
	}

	/// <summary>
	/// Тип открываемой формы.
	/// </summary>
	public enum ETypeView:sbyte
	{
		/// <summary>
		/// Окно.
		/// </summary>
		Window = 0,
		/// <summary>
		/// Диалог.
		/// </summary>
		Dialog,
		/// <summary>
		/// Подписка.
		/// </summary>
		Subscribtion
	}

}
