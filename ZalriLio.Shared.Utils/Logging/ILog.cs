/*
 * A logging sink with debug, warning and error levels. Warn always takes an exception, while Debug
 * and Error take one optionally.
 */
using System;

namespace ZalriLio.Shared.Utils.Logging
{
	public interface ILog
	{
		void Debug(string message);
		void Debug(string message, Exception exception);
		void DebugFormat(string format, params object[] args);
		void Warn(string message, Exception exception);
		void Error(string message);
		void Error(string message, Exception exception);
	}
}
