/*
 * Category codes grouped in hundreds: 1 for a general failure, then each step's success at x00 and
 * its failure at x10.
 */
namespace QuareVel.ANNA.Dto.ProfileManagement.Maintenance
{
    public enum SeedExecuteMaintenancePermissionCategory
    {
        Failure = 1,
        SeededNewPermissionIntoAdministratorProfileSuccessfully = 100,
        SeededNewPermissionIntoAdministratorProfileFailed = 110,
        ReloadCurrentUserInformationSuccessfully = 200,
        ReloadCurrentUserInformationFailed = 210
    }
}
