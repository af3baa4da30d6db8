/*
 * Same numbering as the execute-maintenance-permission categories, plus 310 for a removal failure
 * that has no matching success code.
 */
namespace QuareVel.ANNA.Dto.ProfileManagement.Maintenance
{
    public enum SeedNewAccessPermissionCategory
    {
        Failure = 1,
        SeededNewAccessPermissionSuccessfully = 100,
        SeededNewAccessPermissionFailed = 110,
        ReloadCurrentUserInformationSuccessfully = 200,
        ReloadCurrentUserInformationFailed = 210,
        RemoveExistingAccessPermissionFromProfileFailed = 310
    }
}
