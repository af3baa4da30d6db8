using System.Data;

namespace QuareVel.AdoNetCore.Contracts.Services.Adapter;

public interface ICreateDataAdapterService
{
    /// <summary>
    /// The command must be of the provider's own command type.
    /// </summary>
    IDataAdapter Create(IDbCommand dbCommand);
}
