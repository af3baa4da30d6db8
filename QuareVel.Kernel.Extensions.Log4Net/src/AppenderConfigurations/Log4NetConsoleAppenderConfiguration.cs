/*
 * Builds a ready-to-use console appender in the constructor. A pattern layout with three custom
 * converters prefixes each message with the thread culture, the UI culture, the UTC time, the
 * process and thread ids, the logger and the level.
 */
using log4net.Appender;
using log4net.Layout;
using QuareVel.Kernel.Extensions.Log4Net.AppenderConfigurations.PatternLayoutConverters;
using QuareVel.Kernel.Extensions.Log4Net.Contracts;

namespace QuareVel.Kernel.Extensions.Log4Net.AppenderConfigurations
{
	/// <summary>
	///     Type representing the console appender configuration.
	/// </summary>
	public class Log4NetConsoleAppenderConfiguration : ILog4NetAppenderConfiguration
	{
		/// <inheritdoc />
		public IAppender Appender { get; }

		/// <summary>
		///     Constructor.
		/// </summary>
		public Log4NetConsoleAppenderConfiguration()
		{
			// Setup layout.
			PatternLayout layout = new PatternLayout();
			layout.AddConverter("threadlang", typeof(CurrentCultureIetfLanguageTagPatternLayoutConverter));
			layout.AddConverter("threaduilang", typeof(CurrentUiCultureIetfLanguageTagPatternLayoutConverter));
			layout.AddConverter("procid", typeof(CurrentProcessIdPatternLayoutConverter));
            layout.ConversionPattern = "[%threadlang/%threaduilang][%utcdate{ISO8601}][%procid/%thread][%logger %level] %message%newline";
			// The layout's options are activated before it is handed to the appender, so the
			// pattern is parsed against the converters registered above under those token names.
			layout.ActivateOptions();

			// Create the appender.
			ConsoleAppender appender = new ConsoleAppender
			{
				Layout = layout
			};
			appender.ActivateOptions();

			this.Appender = appender;
		}
	}
}
