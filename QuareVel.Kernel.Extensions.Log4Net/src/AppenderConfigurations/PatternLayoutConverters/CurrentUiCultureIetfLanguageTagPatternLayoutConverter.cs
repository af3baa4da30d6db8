using System.Globalization;
using System.IO;
using System.Threading;
using log4net.Core;
using log4net.Layout.Pattern;

namespace QuareVel.Kernel.Extensions.Log4Net.AppenderConfigurations.PatternLayoutConverters
{
	/// <summary>
	///     Gets the current ui culture from <see cref="CultureInfo.CurrentUICulture"/> of the <see cref="Thread.CurrentThread"/>.
	/// </summary>
	public class CurrentUiCultureIetfLanguageTagPatternLayoutConverter : PatternLayoutConverter
	{
		/// <inheritdoc />
		protected override void Convert(TextWriter writer, LoggingEvent loggingEvent)
		{
			// Reads the UI culture of the thread rendering the event, not a value captured with
			// it.
			writer.Write(Thread.CurrentThread.CurrentUICulture.IetfLanguageTag);
		}
	}
}
