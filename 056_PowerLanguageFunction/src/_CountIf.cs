using System;
using PowerLanguage;

namespace PowerLanguage.Function
{
	/// <summary>
	/// This function counts the number of times a delegate (as a bool array) is true or false.
	/// </summary>
	public static class _CountIf
	{
		/// <summary>
		/// Checks indices 0 to length-1. A zero or negative length returns 0.
		/// </summary>
		public static int CountIF(this Func<int,bool> test, int length)
		{
			int count = 0;
			for ( int i = 0; i < length; i++ )
			{
				if ( test(i) )
					count++;
			}
			return count;
		}

		public static int CountIF(this ISeries<bool> test, int length)
		{
			int count = 0;
			for ( int i = 0; i < length; i++ )
			{
				if ( test[i] )
					count++;
			}
			return count;
		}
	}
}
