/*
 * Optional rolling-file options; each null value makes the rolling-file configuration use its own
 * default instead.
 */
using log4net.Appender;
using QuareVel.Logger.Contracts.Model;
using QuareVel.Logger.Log4Net.Contracts;

namespace QuareVel.Logger.Log4Net.Model.ConfigurationSettings;

public class Log4NetRollingFileAppenderConfigurationSettings
{
    public bool? ImmediateFlush { get; set; }
    
    public bool? AppendToFile { get; set; }

    public int? MaxSizeRollBackups { get; set; }
    
    public string? MaximumFileSize { get; set; }
}
