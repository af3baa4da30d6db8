/*
 * Loads UserProfile entries without arguments or one by id, with cancellable async twins; the
 * overloads differ only by the Guid.
 */
using QuareVel.ProfileManagement.Model;

namespace QuareVel.ProfileManagement.Contracts.Services;

public interface ILoadProfileListService
{
    IEnumerable<UserProfile> Load();

    Task<IEnumerable<UserProfile>> LoadAsync(
        CancellationToken cancellationToken);

    UserProfile Load(Guid profileId);

    Task<UserProfile> LoadAsync(
        Guid profileId,
        CancellationToken cancellationToken);
}
