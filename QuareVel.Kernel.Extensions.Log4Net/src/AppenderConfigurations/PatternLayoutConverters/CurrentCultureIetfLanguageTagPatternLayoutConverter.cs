using System.Globalization;
using System.IO;
using System.Threading;
using log4net.Core;
using log4net.Layout.Pattern;

namespace QuareVel.Kernel.Extensions.Log4Net.AppenderConfigurations.PatternLayoutConverters
{
	/// <summary>
	///     Gets the current culture from <see cref="CultureInfo.CurrentCulture"/> of the <see cref="Thread.CurrentThread"/>.
	/// </summary>
	public class CurrentCultureIetfLanguageTagPatternLayoutConverter : PatternLayoutConverter
	{
		/// <inheritdoc />
		protected override void Convert(TextWriter writer, LoggingEvent loggingEvent)
		{
			// Reads the thread writing the event, which may differ from the thread that logged it
			// for asynchronous appenders.
			writer.Write(Thread.CurrentThread.CurrentCulture.IetfLanguageTag);
		}
	}
}
