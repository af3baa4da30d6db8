/*
 * Formats a command as its text followed by name=value pairs for its parameters, and writes that
 * at debug level.
 */
using System.Data;
using System.Linq;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.AdoNetCore.Services.Command;

/// <summary>
/// Writes a command's text and parameter values to the debug log.
/// </summary>
internal class DbCommandLogService : ILogDbCommandService
{
    private readonly ILogger _logger;

    public DbCommandLogService(ILogFactoryService logFactoryService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }
        _logger = logFactoryService.Create(AdoNetCoreConstants.LoggerName);
    }

    public void LogCommand(IDbCommand dbCommand)
    {
        // A null command or a disabled debug level returns before any string is built.
        if (dbCommand == null || !_logger.IsDebugEnabled)
        {
            return;
        }

        // Null and DBNull both print as NULL, so @Id=5 and @Name=DBNull give "SELECT ... [@Id=5,
        // @Name=NULL]"; null Parameters gives "[]".
        var parameters = dbCommand.Parameters?.OfType<IDataParameter>()
            .Select(p => $"{p.ParameterName}={(p.Value == null || p.Value == DBNull.Value ? "NULL" : p.Value)}");
        _logger.Debug("{0} [{1}]", dbCommand.CommandText, string.Join(", ", parameters ?? Enumerable.Empty<string>()));
    }
}
