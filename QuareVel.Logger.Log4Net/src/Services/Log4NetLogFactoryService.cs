/*
 * Hands out a new Log4NetLogger for each requested log name.
 */
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.Logger.Log4Net.Services;

internal class Log4NetLogFactoryService : ILogFactoryService
{
    public ILogger Create(string logName)
    {
        return new Log4NetLogger(logName);
    }
}
