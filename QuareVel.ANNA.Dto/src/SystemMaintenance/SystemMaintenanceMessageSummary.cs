/*
 * Two summary codes, 100 for success and 200 for failure.
 */
namespace QuareVel.ANNA.Dto.SystemMaintenance
{
    public enum SystemMaintenanceMessageSummary
    {
        DataStorePackingSuccessfully = 100,
        DataStorePackingFailed = 200
    }
}
