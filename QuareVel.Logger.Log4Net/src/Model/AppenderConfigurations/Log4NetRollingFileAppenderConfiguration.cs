/*
 * Builds the general rolling-file appender, with the shared line layout and size-based rolling
 * whose options come from loaded Log4NetConfigurationSettings. Each option missing from the
 * settings falls back to a fixed default. The settings are read once, when the configuration is
 * constructed.
 */
using System;
using log4net.Appender;
using log4net.Layout;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Logger.Log4Net.Model.AppenderConfigurations.PatternLayoutConverters;
using QuareVel.Logger.Log4Net.Model.ConfigurationSettings;

namespace QuareVel.Logger.Log4Net.Model.AppenderConfigurations;

internal class Log4NetRollingFileAppenderConfiguration : Contracts.ILog4NetAppenderConfiguration
{
    public IAppender Appender { get; }

    private string AbsoluteLogFileName { get; }

    public Log4NetRollingFileAppenderConfiguration(ILoadConfigurationService<Log4NetConfigurationSettings> configurationSettingsService, string logFileName)
    {
        if (configurationSettingsService == null)
        {
            throw new ArgumentNullException(nameof(configurationSettingsService));
        }
        
        // A blank or missing base name throws before settings are loaded or any file is opened.
        if (string.IsNullOrWhiteSpace(logFileName))
        {
            throw new InvalidOperationException("No program data folder to store the log data.");
        }
        
        AbsoluteLogFileName = logFileName + ".txt";
        
        var layout = new PatternLayout();
        layout.AddConverter("threadlang", typeof(CurrentCultureIetfLanguageTagPatternLayoutConverter));
        layout.AddConverter("threaduilang", typeof(CurrentUiCultureIetfLanguageTagPatternLayoutConverter));
        layout.AddConverter("procid", typeof(CurrentProcessIdPatternLayoutConverter));
        layout.ConversionPattern = "[%threadlang/%threaduilang][%utcdate{ISO8601}][%procid/%thread][%logger %level] %message%newline";
        layout.ActivateOptions();
        
        var configSettings = configurationSettingsService.Load();
        
        // When RollingFileAppenderConfigurationSettings is null, every option takes its default:
        // flush on each write, append to the file, and keep 3 backups.
        var immediateFlush = configSettings.RollingFileAppenderConfigurationSettings?.ImmediateFlush ?? true;
        var appendToFile = configSettings.RollingFileAppenderConfigurationSettings?.AppendToFile ?? true;
        var maxSizeRollBackups = configSettings.RollingFileAppenderConfigurationSettings?.MaxSizeRollBackups ?? 3;
        // The size text is trimmed: for example "  512MB " becomes "512MB", while "   " becomes
        // empty and is then treated as missing.
        var maximumFileSize = configSettings.RollingFileAppenderConfigurationSettings?.MaximumFileSize?.Trim();
        if (maximumFileSize == "")
        {
            maximumFileSize = null;
        }

        // StaticLogFileName keeps writing to the same .txt name. When the file exceeds
        // MaximumFileSize (1GB by default), it rolls to numbered backups, keeping at most
        // maxSizeRollBackups.
        var appender = new RollingFileAppender
        {
            AppendToFile = appendToFile,
            File = AbsoluteLogFileName,
            Layout = layout,
            MaxSizeRollBackups = maxSizeRollBackups,
            MaximumFileSize = (maximumFileSize ?? "1GB"),
            RollingStyle = RollingFileAppender.RollingMode.Size,
            StaticLogFileName = true,
            ImmediateFlush = immediateFlush
        };
        
        appender.ActivateOptions();
        
        Appender = appender;
    }
}
