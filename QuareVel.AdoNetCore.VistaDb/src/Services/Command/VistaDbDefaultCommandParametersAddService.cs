/*
 * Meets the default-parameter contract for VistaDB by adding no parameters and leaving the command
 * unchanged.
 */
using QuareVel.AdoNetCore.Contracts.Services.Command;
using System.Data;

namespace QuareVel.AdoNetCore.VistaDb.Services.Command;

internal class VistaDbDefaultCommandParametersAddService : IAddDefaultCommandParametersService
{
    /// <inheritdoc/>
    public void AddDefaultParameters(IDbCommand dbCommand)
    {
    }
}
