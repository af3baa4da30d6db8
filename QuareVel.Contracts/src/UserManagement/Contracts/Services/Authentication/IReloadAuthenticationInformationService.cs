/*
 * Contract that reloads authentication information, returning a DtoBusinessEntity, synchronously
 * or asynchronously.
 */
using QuareVel.Dto;

namespace QuareVel.UserManagement.Contracts.Services.Authentication;

public interface IReloadAuthenticationInformationService
{
    DtoBusinessEntity Reload();

    Task<DtoBusinessEntity> ReloadAsync(CancellationToken cancellationToken);
}
