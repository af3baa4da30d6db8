/*
 * Assigns each status of the Bavarian data exchange a fixed integer code, grouped by range: 100
 * for a detected tracking system change, 400 to 410 for export failures, 900s for configuration
 * problems before export starts, 2000s for single-patient problems and 3000s for exported
 * patients.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Model.MessageHub
{
    /// <summary>
    /// Verschiedene Status, die für den Austausch mit Baiern relevant sind.
    /// </summary>
    public enum BavariaSolronorDataExchangeMessageCategory
    {
        TrackingSystemChangeDetected = 100,

        /// <summary>
        /// Each member has an explicit value, so reordering or inserting members does not change
        /// any existing code.
        /// </summary>
        GeneralFailureWhileExportingData = 400,

        FailureWhileLoadingExportData = 401,

        NoPatientTestDataToExport = 404,

        FailureWhileMarkingExportedRecords = 405,

        ExportFileValidationFailure = 406,

        ExportDataEmpty = 407,

        FailureWhileCreatingXmlData = 408,

        FailureWritingExportFile = 409,

        FailureCreatingExportFileChecksum = 410,

        // Konfigurationsprobleme vor Exportbeginn
        ConfigurationMissing = 900,
        OutputFolderNotExist = 901,
        OutputFolderNameInvalid = 902,

        ExportDataSelectionInvalid = 910,
        ClinicNumberInvalid = 911,

        // Einzelpersonen Exportstatus
        SinglePatientExportFailure = 10000,
        PatientRejectedTracking = 2000,
        PatientRejectedScreening = 2001,
        PatientMissedScreening = 2002,
        PatientWaitingForScreening = 2004,
        PatientDemographicsChangeNotPossible = 2005,
        PatientDiagnosticTestsNotPossibleToSend = 2006,

        /// <summary>
        /// 3000 marks a complete patient export and 3001 an export that still had issues.
        /// </summary>
        PatientExported = 3000,

        PatientExportedWithIssues = 3001
    }
}
