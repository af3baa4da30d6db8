/*
 * Pairs a success and a failure code for each seeded permission, the failure always being the
 * success value plus one. Pairs sit ten apart within a block, and some repeat lower numbers with
 * 1000 or 10000 added.
 */
namespace QuareVel.ANNA.Dto.ProfileManagement.Maintenance
{
    public enum SeedNewAccessPermissionSummary
    {
        SeedSplitAddAndEditPatientSuccessfully = 600,
        SeedSplitAddAndEditPatientFailed = 601,
        SeedEditAuditTrailConfigurationSuccessfully = 610,
        SeedEditAuditTrailConfigurationFailed = 611,
        SeedRunMaintenanceJobsSuccessfully = 620,
        SeedRunMaintenanceJobsFailed = 621,
        SeedQScreenAllowEnhancedScreeningSuccessfully = 630,
        SeedQScreenAllowEnhancedScreeningFailed = 631,
        SeedQScreenAddPatientSuccessfully = 640,
        SeedQScreenAddPatientFailed = 641,
        SeedQScreenEditPatientsWithoutTestsSuccessfully = 650,
        SeedQScreenEditPatientsWithoutTestsFailed = 651,
        /// <summary>
        /// These two pairs reuse 640 and 650 plus 1000, and the next two continue that block
        /// without a lower counterpart.
        /// </summary>
        SeedSentieroAddPatientSuccessfully = 1640,
        SeedSentieroAddPatientFailed = 1641,
        SeedSentieroEditPatientsWithoutTestsSuccessfully = 1650,
        SeedSentieroEditPatientsWithoutTestsFailed = 1651,
        QScreenSeedAllowUsageOfPhotoCameraSuccessfully = 1660,
        QScreenSeedAllowUsageOfPhotoCameraFailed = 1661,
        QScreenSeedAllowUseOfQrAndBarcodeScannerSuccessfully = 1670,
        QScreenSeedAllowUseOfQrAndBarcodeScannerFailed = 1671,
        /// <summary>
        /// The 640 and 650 pairs again, offset by 10000.
        /// </summary>
        SeedAlgoAddPatientSuccessfully = 10640,
        SeedAlgoAddPatientFailed = 10641,
        SeedAlgoEditPatientsWithoutTestsSuccessfully = 10650,
        SeedAlgoEditPatientsWithoutTestsFailed = 10651
    }
}
