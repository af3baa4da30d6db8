/*
 * Three summary codes numbered consecutively from 500 to 502.
 */
namespace QuareVel.ANNA.Dto.ProfileManagement.Maintenance
{
    public enum SeedExecuteMaintenancePermissionSummary
    {
        Successfully = 500,
        Failed = 501,
        Skipped = 502
    }
}
