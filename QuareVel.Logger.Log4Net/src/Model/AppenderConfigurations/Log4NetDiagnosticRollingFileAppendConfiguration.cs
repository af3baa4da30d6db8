/*
 * Builds the rolling-file appender used for diagnostic logging, with the same line layout as the
 * console appender but fixed roll settings. The constructor checks and completes the file name,
 * and it activates the appender before exposing it.
 */
using System;
using log4net.Appender;
using log4net.Layout;
using QuareVel.Logger.Log4Net.Contracts.Services;
using QuareVel.Logger.Log4Net.Model.AppenderConfigurations.PatternLayoutConverters;

namespace QuareVel.Logger.Log4Net.Model.AppenderConfigurations;

internal class Log4NetDiagnosticRollingFileAppendConfiguration : ILog4NetDiagnosticAppenderConfiguration
{
    public IAppender Appender { get; }
    
    private string AbsoluteLogFileName { get; }

    public Log4NetDiagnosticRollingFileAppendConfiguration(string logFileName)
    {
        // A null, empty or whitespace name throws here, before any file is opened.
        if (string.IsNullOrWhiteSpace(logFileName))
        {
            throw new InvalidOperationException("No program data folder to store the log data.");
        }
        
        // For example, "logs/app" becomes "logs/app.txt".
        AbsoluteLogFileName = logFileName + ".txt";
        
        var layout = new PatternLayout();
        layout.AddConverter("threadlang", typeof(CurrentCultureIetfLanguageTagPatternLayoutConverter));
        layout.AddConverter("threaduilang", typeof(CurrentUiCultureIetfLanguageTagPatternLayoutConverter));
        layout.AddConverter("procid", typeof(CurrentProcessIdPatternLayoutConverter));
        layout.ConversionPattern = "[%threadlang/%threaduilang][%utcdate{ISO8601}][%procid/%thread][%logger %level] %message%newline";
        layout.ActivateOptions();

        // Composite rolls by both date and size. With StaticLogFileName false the active file name
        // carries the date suffix, and PreserveLogFileNameExtension keeps .txt last. Up to 10 size
        // backups of 256MB each are kept.
        var appender = new RollingFileAppender
        {
            File = AbsoluteLogFileName ?? "",
            AppendToFile = true,
            PreserveLogFileNameExtension = true,
            DatePattern = "_yyyy-MM-dd",
            MaxSizeRollBackups = 10,
            MaximumFileSize = "256MB",
            RollingStyle = RollingFileAppender.RollingMode.Composite,
            Layout = layout,
            StaticLogFileName = false
        };
        
        appender.ActivateOptions();
        
        Appender = appender;
    }
}
