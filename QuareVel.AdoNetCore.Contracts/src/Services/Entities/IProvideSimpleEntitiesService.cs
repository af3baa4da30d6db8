using System.Data;

namespace QuareVel.AdoNetCore.Contracts.Services.Entities;

/// <summary>
/// Reads a single value type or a plain object from each row, matching columns to properties by
/// name.
/// </summary>
public interface IProvideSimpleEntitiesService<T> where T : new()
{
    IEnumerable<T> Get(IDbCommand dbCommand);

    Task<IEnumerable<T>> GetAsync(IDbCommand dbCommand, CancellationToken cancellationToken);
}
