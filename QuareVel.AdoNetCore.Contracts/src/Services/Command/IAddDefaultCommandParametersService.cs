/*
 * Adds default parameters to a given database command.
 */
using System.Data;

namespace QuareVel.AdoNetCore.Contracts.Services.Command;

public interface IAddDefaultCommandParametersService
{
    void AddDefaultParameters(IDbCommand dbCommand);
}
