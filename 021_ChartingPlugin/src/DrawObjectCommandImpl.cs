/*
 * Adapts a delegate plus menu text into an IDrawObjectCommand whose values are fixed at
 * construction.
 */
using System;

namespace ChartingPlugin
{
	public class DrawObjectCommandImpl : IDrawObjectCommand
	{
		private readonly Action m_func;

		public DrawObjectCommandImpl(Action mFunc, String name, String description, Boolean isDefault)
		{
			m_func = mFunc;
			Name = name;
			Description = description;
			IsDefault = isDefault;
		}

		#region IDrawObjectCommand Members
		public string Name { get; private set; }

		public string Description { get; private set; }

		/// <summary>
		/// Данной команде назначается клик левой кнопкой мыши
		/// </summary>
		public bool IsDefault { get; private set; }

		public void Execute()
		{
			// Runs the constructor's delegate; the constructor does not check it for null.
			m_func.Invoke();
		}
		#endregion
	}

}
