/*
 * An immutable pair of values. Equality compares both halves with their default comparers, and the
 * hash mixes both halves so that equal pairs hash alike, which dictionaries and sets depend on.
 */
using System;
using System.Collections.Generic;

namespace ZalriLio.Shared.Utils.Collections
{
	/// <summary>
	/// Two values compared by value, so that a pair can key a dictionary.
	/// </summary>
	public sealed class Pair<TLeft, TRight> : IEquatable<Pair<TLeft, TRight>>
	{
		private readonly TLeft m_Left;
		private readonly TRight m_Right;

		public Pair(TLeft left, TRight right)
		{
			m_Left = left;
			m_Right = right;
		}

		public TLeft Left
		{
			get { return m_Left; }
		}

		public TRight Right
		{
			get { return m_Right; }
		}

		public bool Equals(Pair<TLeft, TRight> other)
		{
			// A null other is never equal, and neither is an object of another type that arrives
			// through Equals(object).
			return other != null
				&& EqualityComparer<TLeft>.Default.Equals(m_Left, other.m_Left)
				&& EqualityComparer<TRight>.Default.Equals(m_Right, other.m_Right);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as Pair<TLeft, TRight>);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Multiplying the left hash by 397 before the XOR keeps swapped values apart. For
				// ints, (1, 2) hashes to 397 ^ 2 = 399 and (2, 1) to 794 ^ 1 = 795. The unchecked
				// block lets the product wrap instead of throwing.
				return (EqualityComparer<TLeft>.Default.GetHashCode(m_Left) * 397) ^ EqualityComparer<TRight>.Default.GetHashCode(m_Right);
			}
		}
	}
}
