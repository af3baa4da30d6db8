namespace QuareVel.DataExchange.HiTrack.Csv.Model;

/// <summary>
/// The values are grouped in numeric ranges: 0 to 3 for general levels, 900s for configuration,
/// 1000s for export, 3000s for import files, 4000s for codes, users and patients, and 5000 for risk
/// data. New entries should stay inside their range.
/// </summary>
public enum HiTrackDataExchangeMessageCategory
{
    Ok = 0,
    Information = 1,
    Warning = 2,
    Error = 3,
    ConfigurationMissing = 900,
    ConfigurationInvalid = 901,
    TrackingSystemChange = 902,
    ExportDataCollectionFailure = 1000,
    ExportConversionFailure = 1010,
    ExportDirectoryDoesNotExist = 1020,
    ExportMarkFailure = 1040,
    ExportFailure = 1050,
    ExportPatientSkipped = 1100,
    ExportPatientFailure = 1110,
    ExportSummary = 1500,
    Unknown = 2000,
    ImportDirectoryDoesNotExist = 3000,
    FileDoesNotExist = 3005,
    FileAlreadyExist = 3007,
    ImportFailure = 3010,
    ImportSkipped = 3015,
    SkippingImportBecauseChecksum = 3020,
    DefaultUserProfileMissing = 3025,
    SyncReminder = 3100,
    DuplicateCodeInDatabase = 4000,
    DuplicateCodeInImport = 4010,
    SingleImportFailure = 4020,
    DataCollectionFailure = 4030,
    SingleDeactivationFailure = 4040,
    LoginNamesAlreadyExist = 4100,
    NewActiveUserIntro = 4110,
    NewInactiveUserIntro = 4120,
    OldActivatedUserIntro = 4130,
    OldDeactivatedUserIntro = 4140,
    NewActiveUser = 4150,
    NewInactiveUser = 4160,
    OldActivatedUser = 4170,
    OldDeactivatedUser = 4180,
    ImportPatientSkipped = 4300,
    MissingRiskIndicators = 5000
}
