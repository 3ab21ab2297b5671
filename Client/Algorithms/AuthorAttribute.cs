using System;

namespace Algorithms
{
	/// <summary>
	/// Names the author of a path finding type.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public class AuthorAttribute : Attribute
	{
		public readonly string Name;

		public AuthorAttribute(string name)
		{
			Name = name;
		}
	}
}
