/*
 * Returns name and description strings for an access permission Guid.
 */
namespace QuareVel.ProfileManagement.Contracts.Services;

public interface IProvideAccessPermissionTranslationService
{
    string GetName(Guid accessPermissionId);

    string GetDescription(Guid accessPermissionId);
}
