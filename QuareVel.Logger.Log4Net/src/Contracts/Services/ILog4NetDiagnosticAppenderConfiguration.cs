using log4net.Appender;

namespace QuareVel.Logger.Log4Net.Contracts.Services;

/// <summary>
/// Wraps the activated appender used in diagnostic mode; a service type of its own so that it
/// does not replace the normal appender registered under the same name.
/// </summary>
internal interface ILog4NetDiagnosticAppenderConfiguration
{
    IAppender Appender { get; }
}
