/*
 * Settings loaded for log4net: which named appenders to attach, the root level, and optional
 * rolling-file options.
 */
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Logger.Contracts.Model;
using QuareVel.Logger.Log4Net.Contracts.Services;

namespace QuareVel.Logger.Log4Net.Model.ConfigurationSettings;

public class Log4NetConfigurationSettings
{
    /// <summary>
    /// Null yields no appenders.
    /// </summary>
    public string[] AppenderNames { get; set; }

    public LoggingLevel LoggingLevel { get; set; }

    public Log4NetRollingFileAppenderConfigurationSettings? RollingFileAppenderConfigurationSettings { get; set; }
}
