using System.Data;

namespace QuareVel.AdoNetCore.Contracts.Services.Connection;

public interface IProvideDbConnectionService
{
    /// <summary>
    /// A new connection that is not opened yet.
    /// </summary>
    IDbConnection Get(string connectionString);

    IDbConnection GetOpen(string connectionString);

    Task<IDbConnection> GetOpenAsync(string connectionString, CancellationToken cancellationToken);
}
