/*
 * Guard helpers that turn a failed condition into an InvalidOperationException carrying the
 * caller's message, with the values involved appended where there are any. ArgumentNotNull throws
 * ArgumentNullException instead.
 */
using System;

namespace ZalriLio.Shared.Utils
{
	/// <summary>
	/// Checks that throw an InvalidOperationException when a condition does not hold.
	/// </summary>
	public static class Aver
	{
		public static void Equals<T>(T expected, T actual, string message)
		{
			// Object.Equals treats two nulls as equal and otherwise uses expected's Equals. For
			// example, Equals(3, 4, "Count") throws "Count (expected 3, actual 4)".
			if (!Object.Equals(expected, actual))
				throw new InvalidOperationException(String.Format("{0} (expected {1}, actual {2})", message, expected, actual));
		}

		public static void True(bool condition, string message)
		{
			if (!condition)
				throw new InvalidOperationException(message);
		}

		public static void InRange(int min, int max, int value, string message)
		{
			// Both bounds are inclusive: InRange(1, 5, 6, "Index") throws "Index (6 is not in
			// 1..5)", while 1 and 5 pass.
			if (value < min || value > max)
				throw new InvalidOperationException(String.Format("{0} ({1} is not in {2}..{3})", message, value, min, max));
		}

		public static void ArgumentNotNull(object value, string name)
		{
			if (value == null)
				throw new ArgumentNullException(name);
		}
	}
}
