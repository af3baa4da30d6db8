/*
 * Builds a DataSet from a command, either blocking or as a cancellable task.
 */
using System.Data;

namespace QuareVel.AdoNetCore.Contracts.Services.DataSet;

public interface ICreateDataSetService
{
    System.Data.DataSet Create(IDbCommand dbCommand);

    Task<System.Data.DataSet> CreateAsync(IDbCommand dbCommand, CancellationToken cancellationToken);
}
