/*
 * Contract that returns user names keyed by Guid, synchronously or asynchronously.
 */
namespace QuareVel.UserManagement.Contracts.Services;

public interface IProvideUserNamesService
{
    IDictionary<Guid, string> Get();

    Task<IDictionary<Guid, string>> GetAsync(CancellationToken cancellationToken);
}
