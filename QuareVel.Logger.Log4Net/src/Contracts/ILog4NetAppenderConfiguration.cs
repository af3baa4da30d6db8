/*
 * Contract for a holder of one ready log4net appender that gets attached during configuration.
 */
using log4net.Appender;

namespace QuareVel.Logger.Log4Net.Contracts;

internal interface ILog4NetAppenderConfiguration
{
    IAppender Appender { get; }
}
