using System.Data;

namespace QuareVel.AdoNetCore.Contracts.Services.DataReader;

public interface ICreateDataReaderService
{
    /// <summary>
    /// The caller owns the reader and disposes it.
    /// </summary>
    IDataReader Create(IDbCommand dbCommand);

    Task<IDataReader> CreateAsync(IDbCommand dbCommand, CancellationToken cancellationToken);
}
