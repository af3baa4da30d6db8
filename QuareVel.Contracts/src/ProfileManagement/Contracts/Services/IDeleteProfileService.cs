/*
 * Deletes a profile by id, sync or async, returning a bool with a nullable Guid.
 */
namespace QuareVel.ProfileManagement.Contracts.Services;

public interface IDeleteProfileService
{
    (bool, Guid?) DeleteProfile(Guid profileId);

    Task<(bool, Guid?)> DeleteProfileAsync(
        Guid profileId,
        CancellationToken cancellationToken);
}
