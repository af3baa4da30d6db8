/*
 * Writes a given database command to the log.
 */
using System.Data;

namespace QuareVel.AdoNetCore.Contracts.Services.Command;

public interface ILogDbCommandService
{
    void LogCommand(IDbCommand dbCommand);
}
