namespace QuareVel.DataExchange.Audble.Model.MessageHub;

/// <summary>
/// The kinds of messages an Audble export run records; the prefix gives the severity that the
/// message hub shows.
/// </summary>
public enum AudbleDataExchangeMessageCategory
{
    Ok_WithoutInfoNoPatientTestDataToExport = 0,
    WithoutInfo_NoPatientTestDataToExport = 1,
    Info_NoPatientTestDataToExport = 2,
    PreConditionError_TaskConfigurationMissing = 100,
    PreConditionError_SelectionInvalid = 101,
    PreConditionError_OutputFolderInvalid = 102,
    PreConditionError_OutputFolderNotExist = 103,
    PreConditionError_LoadIndicator = 104,
    PreConditionError_MissingIndicatorDefinition = 105,
    Skipped_PatientConversionFailure = 200,
    Skipped_PatientRiskFactorConversionFailure = 201,
    Skipped_TestRecordConversionFailure = 202,
    Skipped_UnsupportedTestRecord = 203,
    Error_GeneralFailureWhileExportingData = 300,
    Error_FailureWhileLoadingExportData = 301,
    Error_FailureWhileWritingExportData = 302,
    Error_FailureWhileMarkingExportedRecords = 303,
}
