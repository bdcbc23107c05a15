/*
 * Every method returns at once without reading its arguments, including format arguments.
 * Program's command controller gets one of these for every type from its logger factory.
 */
using System;

namespace ZalriLio.Shared.Utils.Logging
{
	/// <summary>
	/// An ILog that drops everything.
	/// </summary>
	public class NullLogger : ILog
	{
		public void Debug(string message)
		{
		}

		public void Debug(string message, Exception exception)
		{
		}

		public void DebugFormat(string format, params object[] args)
		{
		}

		public void Warn(string message, Exception exception)
		{
		}

		public void Error(string message)
		{
		}

		public void Error(string message, Exception exception)
		{
		}
	}
}
