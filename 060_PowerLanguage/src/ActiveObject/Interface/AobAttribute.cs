using System;

namespace ActiveObject.Interface
{
	/// <summary>
	/// Marks a type for the active-object interface generator: the prefix of its generated names and their namespace.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class AobAttribute : Attribute
	{
		public string Prefix { get; set; }
		public string Namespace { get; set; }
	}
}
