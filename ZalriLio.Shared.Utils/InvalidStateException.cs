using System;

namespace ZalriLio.Shared.Utils
{
	/// <summary>
	/// Thrown when an object is used before it is ready for that use.
	/// </summary>
	public class InvalidStateException : InvalidOperationException
	{
		public InvalidStateException(string message)
			: base(message)
		{
		}
	}
}
