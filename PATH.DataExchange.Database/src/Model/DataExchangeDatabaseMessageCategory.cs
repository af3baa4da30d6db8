/*
 * Lists the kinds of message the database data exchange can report: three general severities,
 * then, for each record type, outcomes such as imported, skipped, failed and critically failed.
 */
namespace PATH.DataExchange.Database.Model;

public enum DataExchangeDatabaseMessageCategory
{
    /// <summary>
    /// Values count up from zero in declaration order, so inserting or reordering members renumbers
    /// everything after them.
    /// </summary>
    Warning,
    Error,
    Information,
    NoPatientDataToImport,
    PatientsDataRecordsToImport,
    ImportedNewPatientRecord,
    SkippedExistingPatientRecord,
    PatientRecordImportFailure,
    PatientRecordImportCriticalFailure,
    ImportedNewTestRecord,
    SkippedExistingTestRecord,
    TestRecordImportFailure,
    TestRecordImportCriticalFailure,
    ImportedNewFreeTextCommentRecord,
    SkippingExistingFreeTextCommentRecord,
    FreeTextCommentRecordImportFailure,
    FreeTextCommentRecordImportCriticalFailure,
    ImportedNewPredefinedCommentAssociationsRecord,
    SkippingExistingPredefinedCommentAssociationRecord,
    SkippingExistingPredefinedCommentAssociationMissingPredefinedComment,
    PredefinedCommentAssociationRecordImportFailure,
    PredefinedCommentAssociationRecordImportCriticalFailure,
    ImportedNewPatientRiskIndicatorRecord,
    SkippingExistingPatientRiskIndicatorRecord,
    SkippingPatientRiskIndicatorRecordMissingRisk,
    SkippingPatientRiskIndicatorRecordMissingPatient,
    PatientRiskIndicatorRecordImportFailure,
    PatientRiskIndicatorRecordImportCriticalFailure,
    /// <summary>
    /// Credentials have only this one category, a critical failure, with no imported or skipped
    /// outcome.
    /// </summary>
    UserCredentialsImportCriticalFailure,
}
