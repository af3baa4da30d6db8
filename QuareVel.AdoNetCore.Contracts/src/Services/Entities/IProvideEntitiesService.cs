using System.Data;

namespace QuareVel.AdoNetCore.Contracts.Services.Entities;

/// <summary>
/// Reads entities from a command's result, mapping columns to properties through the column map.
/// </summary>
public interface IProvideEntitiesService<T> where T : class, new()
{
    IEnumerable<T> Get(IDbCommand dbCommand);

    Task<IEnumerable<T>> GetAsync(IDbCommand dbCommand, CancellationToken cancellationToken);
}
