using System.Data;

namespace QuareVel.AdoNetCore.Contracts.Services.Entities;

/// <summary>
/// Reads the first column of each row into a set, so repeated values collapse.
/// </summary>
public interface IProvideHashSetService<T> where T : new()
{
    HashSet<T> Get(IDbCommand dbCommand);

    Task<HashSet<T>> GetAsync(IDbCommand dbCommand, CancellationToken cancellationToken);
}
