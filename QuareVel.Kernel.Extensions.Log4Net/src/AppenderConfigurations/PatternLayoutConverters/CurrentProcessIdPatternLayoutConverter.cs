/*
 * Writes the current process id for the %procid token of a log line, or -1 when the id cannot be
 * read.
 */
using System;
using System.Diagnostics;
using System.IO;
using log4net.Core;
using log4net.Layout.Pattern;

namespace QuareVel.Kernel.Extensions.Log4Net.AppenderConfigurations.PatternLayoutConverters
{
	/// <summary>
	///     Gets the procid from <see cref="Process.GetCurrentProcess"/>.
	/// </summary>
	public class CurrentProcessIdPatternLayoutConverter : PatternLayoutConverter
	{
		/// <inheritdoc />
		protected override void Convert(TextWriter writer, LoggingEvent loggingEvent)
		{
			// The -1 stays if either caught exception is thrown, so those two failures write -1
			// instead of breaking the log line.
			int processId = -1;
			try
			{
				processId = Process.GetCurrentProcess().Id;
			}
			catch (InvalidOperationException)
			{
				// Swallow.
			}
			catch (PlatformNotSupportedException)
			{
				// Swallow.
			}

			writer.Write(processId);
		}
	}
}
