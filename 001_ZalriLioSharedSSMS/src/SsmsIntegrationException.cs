/*
 * An exception subclass with no state of its own; each constructor only passes its arguments to
 * the matching base Exception constructor.
 */
using System;

namespace ZalriLio.SharedSSMS
{
	public class SsmsIntegrationException : Exception
	{
		public SsmsIntegrationException()
		{
		}

		public SsmsIntegrationException(string message)
			: base(message)
		{
		}

		public SsmsIntegrationException(string message,
			Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Protected, so only subclasses or serialization can rebuild the exception from stored
		/// SerializationInfo data.
		/// </summary>
		protected SsmsIntegrationException(
			System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
