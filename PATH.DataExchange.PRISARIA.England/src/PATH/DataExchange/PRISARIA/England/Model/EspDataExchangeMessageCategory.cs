/*
 * Defines numeric categories for data exchange messages, plus a three-level summary of a run. Most
 * codes are grouped by range. 0 to 3 are generic severities, 100 to 301 cover device and
 * default-user issues, and 900 to 1501 cover configuration problems and import outcome. The 2000s
 * cover locations, facilities and sites, the 3000s instruments, the 4000s risk indicators and the
 * 5000s users. From 10500 upward the codes cover patient risks and export results.
 */
namespace PATH.DataExchange.PRISARIA.England.Model;

public enum EspDataExchangeMessageCategory : int
{
    /// <summary>
    /// Every member has an explicit value, so new members can be inserted without shifting existing
    /// codes.
    /// </summary>
    Ok = 0,
    Information = 1,
    Warning = 2,
    Error = 3,
    DeviceCreationNotSupported = 100,
    ConfigurationSiteMissing = 200,
    DefaultUserPasswordMissing = 300,
    DefaultUserProfileMissing = 301,

    ConfigurationMissing = 900,

    BadConfiguration = 1000,
    BadConfigurationHomeSiteMissing = 1001,
    BadConfigurationRemoteAddressMissing = 1100,
    BadConfigurationInvalidUserProfileId = 1101,
    BadConfigurationMissingUserProfileId = 1102,
    BadConfigurationManufacturerIdMissing = 1103,

    ConfigImportFailed = 1500,
    ConfigImportSuccessful = 1501,

    LocationImportFailure = 2000,
    LocationDeactivationFailure = 2010,
    LocationSkipped = 2020,

    FacilityImportFailure = 2100,
    FacilityDeactivationFailure = 2110,
    FacilitySkipped = 2120,
    FacilityImportNameChanged = 2121,
    FacilityNoRegistrationChanges = 2122,
    FacilityImportSuccessfully = 2123,

    SiteImportFailure = 2200,

    InstrumentImportFailure = 3000,
    InstrumentDeleteFailure = 3010,
    InstrumentDeleteSkipped = 3012,
    InstrumentSkippedEmptyCode = 3020,
    InstrumentSkippedDuplicateCode = 3021,
    InstrumentNewDeviceDetected = 3022,
    InstrumentExistingDeactivated = 3023,
    InstrumentNoRegistrationChanges = 2024,
    InstrumentLoadInventoryFailure = 2025,

    RiskImportFailure = 4000,
    RiskImportInternalError = 4001,
    RiskImportNoLanguage = 4002,
    RiskSkippedEmptyValue = 4020,
    RiskSkippedEmptyId = 4021,
    RiskSkippedDuplicateName = 4022,
    RiskSkippedDuplicateCode = 4023,
    RiskImportNameChanged = 4024,
    RiskImportActiveChanged = 4025,
    RiskImportSuccessfully = 4026,

    UserImportFailure = 5000,
    UserDeactivationFailure = 5010,
    UserSkippedEmptyId = 5021,
    UserSkippedAlreadyHandled = 5022,
    UserSkippedDuplicate = 5023,
    UserLoadInventoryFailure = 5024,
    UserDeactivated = 5025,
    UserNoRegistrationChanges = 5026,
    UserImportNameChanged = 5027,
    UserImportSuccessfully = 5028,

    PatientRiskSkippedUnnamed = 10500,
    PatientRiskSkippedUnknown = 10501,

    ExportIgnoredTestUser = 10700,
    ExportIgnoredTestInstrument = 10710,

    ExportSendTestFailed = 10900,

    /// <summary>
    /// Export codes are spaced in tens, which leaves room between them, for example between 10910
    /// and 10920.
    /// </summary>
    ExportAbortingTransfer = 10910,

    ExportTestError = 10920,

    ExportCleanProblem = 10950,
    ExportDeletePatientError = 10960,
    ExportUpdatePatientError = 10962,

    ExportUpdatePatient = 10964,
    ExportTestSuccessfully = 10965,
}

/// <summary>
/// No values are given here, so Ok, WithProblems and WithErrors get 0, 1 and 2 by declaration
/// order, and reordering the members would change any stored numbers.
/// </summary>
public enum EspDataExchangeSummary
{
    Ok,
    WithProblems,
    WithErrors
}
