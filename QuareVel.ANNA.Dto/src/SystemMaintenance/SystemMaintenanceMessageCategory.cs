/*
 * Three blocks, 500, 600 and 700, each use offset 0 for success, 1 for failure and 2 for not
 * supported, so 601 reads as the second block's failure.
 */
namespace QuareVel.ANNA.Dto.SystemMaintenance
{
    public enum SystemMaintenanceMessageCategory
    {
        PatientAndTestDataStorePackedSuccessfully = 500,
        PatientAndTestDataStorePackingFailed = 501,
        PatientAndTestDataStorePackingNotSupported = 502,

        ConfigurationDataStorePackedSuccessfully = 600,
        ConfigurationDataStorePackingFailed = 601,
        ConfigurationDataStorePackingNotSupported = 602,

        AuditTrailDataStorePackedSuccessfully = 700,
        AuditTrailDataStorePackingFailed = 701,
        AuditTrailDataStorePackingNotSupported = 702
    }
}
