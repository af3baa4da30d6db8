/*
 * Builds a console appender whose lines carry the thread cultures, UTC time, process and thread
 * ids, logger name and level before the message.
 */
using log4net.Appender;
using log4net.Layout;
using QuareVel.Logger.Log4Net.Contracts;
using QuareVel.Logger.Log4Net.Model.AppenderConfigurations.PatternLayoutConverters;

namespace QuareVel.Logger.Log4Net.Model.AppenderConfigurations;

internal class Log4NetConsoleAppenderConfiguration : ILog4NetAppenderConfiguration
{
    public IAppender Appender { get; }

    public Log4NetConsoleAppenderConfiguration()
    {
        var layout = new PatternLayout();
        // Custom keywords must be registered before ActivateOptions parses the pattern, or
        // %threadlang, %threaduilang and %procid would not be recognised.
        layout.AddConverter("threadlang", typeof(CurrentCultureIetfLanguageTagPatternLayoutConverter));
        layout.AddConverter("threaduilang", typeof(CurrentUiCultureIetfLanguageTagPatternLayoutConverter));
        layout.AddConverter("procid", typeof(CurrentProcessIdPatternLayoutConverter));
        layout.ConversionPattern = "[%threadlang/%threaduilang][%utcdate{ISO8601}][%procid/%thread][%logger %level] %message%newline";
        layout.ActivateOptions();

        var appender = new ConsoleAppender
        {
            Layout = layout
        };
        
        // Activated here, so the appender is ready as soon as the configuration is constructed.
        appender.ActivateOptions();
        
        Appender = appender;
    }
}
