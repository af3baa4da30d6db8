/*
 * Returns profiles as a Guid-to-string dictionary, sync or async with cancellation.
 */
namespace QuareVel.ProfileManagement.Contracts.Services;

public interface IProvideProfileInformationService
{
    Dictionary<Guid, string> GetProfiles();

    Task<Dictionary<Guid, string>> GetProfilesAsync(
        CancellationToken cancellationToken);
}
