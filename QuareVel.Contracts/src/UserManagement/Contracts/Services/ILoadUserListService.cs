/*
 * Read contract for users. Users load as a plain sequence under an active-only flag, or by a set
 * of ids wrapped in DtoBusinessResultEntities; each lookup has a cancellable async form.
 */
using QuareVel.Dto;
using QuareVel.UserManagement.Model;

namespace QuareVel.UserManagement.Contracts.Services;

public interface ILoadUserListService
{
    IEnumerable<User> Load(bool loadActiveUsersOnly);

    Task<IEnumerable<User>> LoadAsync(bool loadActiveUsersOnly, CancellationToken cancellationToken);

    DtoBusinessResultEntities<User> LoadByIds(IEnumerable<Guid> userIds);

    Task<DtoBusinessResultEntities<User>> LoadByIdsAsync(IEnumerable<Guid> userIds, CancellationToken cancellationToken);
}
