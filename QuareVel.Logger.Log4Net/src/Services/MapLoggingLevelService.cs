/*
 * Maps each LoggingLevel to the same-named log4net Level, with Warning mapping to Warn.
 */
using log4net.Core;
using QuareVel.Logger.Contracts.Model;
using QuareVel.Logger.Log4Net.Contracts.Services;

namespace QuareVel.Logger.Log4Net.Services;

internal class MapLoggingLevelService : IMapLoggingLevelService
{
    public log4net.Core.Level Get(LoggingLevel loggingLevel)
    {
        switch (loggingLevel)
        {
            case LoggingLevel.Debug:
                return log4net.Core.Level.Debug;
            case LoggingLevel.Error:
                return log4net.Core.Level.Error;
            case LoggingLevel.Warning:
                return log4net.Core.Level.Warn;
            case LoggingLevel.Info:
                return log4net.Core.Level.Info;
            case LoggingLevel.Off:
                return log4net.Core.Level.Off;
            // Any other value, such as an integer cast to LoggingLevel outside the listed cases,
            // falls back to Debug, the most verbose level here.
            default:
                return log4net.Core.Level.Debug;
        }
    }
}
