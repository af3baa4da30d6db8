namespace QuareVel.EventLogManagement.Model
{
    /// <summary>
    /// Categorizes the event severity.
    /// </summary>
    public enum EventSeverity
    {
        /// <summary>
        /// An informatrive event.
        /// </summary>
        Information = 30,

        /// <summary>
        /// A warning which may indicate a potential problem.
        /// </summary>
        Warning = 20,

        /// <summary>
        /// An error.
        /// </summary>
        Error = 10,

        /// <summary>
        /// An event with very detailed information.
        /// </summary>
        Detail = 40
    }

    /// <summary>
    /// Contains identifiers describing every event logged.
    /// </summary>
    public enum PredefinedEventLogMessageType 
    {
        /// <summary>
        /// No message type is assigned. Values are grouped into numeric ranges by region and
        /// persisted as numbers, so existing values must not change.
        /// </summary>
        Empty = 0,

        #region TAGGING

        /// <summary>
        /// The following tag messages take the next values, 2001 to 2005, by implicit increment.
        /// </summary>
        TagMessageSuccessfullyAddedTagToEnitty = 2000,

        TagMessageEntityAlreadyAssignedToTag,

        TagMessageRequestedTagIdNotExist,

        TagMessageReferencedEntityNotExist,

        TagMessageReferencedEntityHasNoAssocationWithTag,

        TagMessageTagRemovedFromEntity,

        #endregion TAGGING


        #region Data Integration

        // 3000 - 3999 Data Integration Messages

        DataIntegrationServiceConfigurationFailed = 3000,

        DataIntegrationServiceNoDataExchangersConfigured = 3001,

        DataIntegrationError = 3002,

        DataIntegrationRequestHasUndefinedDataIntegrationSignature = 3003,

        DataIntegrationStopOnCancellationRequest = 3004,

        DataIntegrationProcessingHasBeenRequestedButNotScheduled = 3005,

        DataIntegrationRequestValidationError = 3006,

        /// <summary>
        /// Values in this region are not in numeric order. 3017 sits between 3007 and 3008, so a
        /// new code needs a free number checked, not just the next one.
        /// </summary>
        DataIntegrationRequestProcessedSuccessfullyOrWithWarnings = 3007,

        DataIntegrationRequestProcessedSuccessfully = 3017,

        DataIntegrationRequestProcessedWithErrors = 3008,

        DataIntegrationRequestProcessedWithWarnings = 3015,

        DataIntegrationRequestNotReplacedBecauseOfArchiveError = 3016,

        DataIntegrationRequestNotReplacedBecauseRepalacementFileMissing = 3009,

        DataIntegrationRequestNotReplacedBecauseRepalacementFileEmpty = 3010,

        DataIntegrationRequestNotReplacedCommonError = 3011,

        DataIntegrationRequestReplacedSuccessfully = 3012,

        DataIntegrationRequestReplacedValidationFailed = 3013,

        DataIntegrationRequestReplacedValidationSuccessfully = 3014,

        /// <summary>
        /// These client-side codes, 4100 to 4102, lie in the raw data analysis range (4000 to 4999)
        /// even though they sit in the data integration region.
        /// </summary>
        ClientSideDataIntegrationStarted = 4100,

        ClientSideDataIntegrationCompleted = 4101,

        ClientSideDataIntegrationFailed = 4102,

        #endregion Data Integration


        #region Raw Data Analysis

        // 4000 - 4999 Raw Data Analysis Messages

        RawDataAnalysisStarted = 4000,

        RawDataAnalysisCompleted = 4001,

        RawDataAnalysisFailed = 4002,

        RawDataSkipped = 4010,

        RawDataTypeDetection = 4011,

        RawDataProcessingInformation = 4012,

        #endregion Raw Data Analysis

        #region Database

        // 5000 - 5999 Database Messages

        DatabaseUpdateForEntityFailed = 5000,

        #endregion Database

        #region Risk Indicator Messages

        // 6000 - 6999 Risk Indicator Messages

        RiskIndicatorOverallRiskCalculationError = 6000,

        RiskIndicatorOverallRiskOverwritten = 6001,

        #endregion Risk Indicator Messages

        #region Patient Data

        // 7000 - 7999 Patient Data Messages

        InvalidUserAssignmentForPatientStatusInformation = 7000,

        /// <summary>
        /// The patient data codes are spread over the 7000, 8000 and 9000 ranges.
        /// </summary>
        InvalidUserAssignmentForTest = 7001,

        #endregion Patient Data


        #region Patient Data

        // 8000 - 8999 Patient Data Messages

        InvalidReferenceForPredefinedCommentAssociation = 8000,

        InvalidPredefinedCommentForPredefinedCommentAssociation = 8001,
        #endregion Patient Data

        #region Patient Data

        // 9000 - 9999 Patient Data Messages

        InvalidTestObjectForTest = 9000,

        /// <summary>
        /// Risk indicator import skip reasons take 9010 to 9013; merge and new imports take 9014
        /// and 9015.
        /// </summary>
        PatientRiskIndicatorImportSkippedSinceSameRiskValueAlreadyExist = 9010,

        PatientRiskIndicatorImportSkippedSinceReferenceRiskNotExist = 9011,

        PatientRiskIndicatorImportSkippedSinceExceptionRaised = 9012,

        PatientRiskIndicatorImportSkippedSinceReferencePatientNotExist = 9013,

        PatientRiskIndicatorImportWithMerge = 9014,

        PatientRiskIndicatorImportNew = 9015,

        #endregion Patient Data

        #region Entity Migration

        // 20000 - 20999 Entity MigrationMessages

        EntityMigrationEntityMigrated = 20000,

        EntityMigrationSetterFailed = 20001,

        #endregion Entity Migration

        #region Comment

        // Free Text Comments

        // Successfully imported Free Text Comment
        ImportedFreeTextCommentSuccessfully = 200100,


        // Import failed due to error imported Free Text Comment
        ImportedFreeTextCommentWithError = 200102,

        /// <summary>
        /// The import codes use a six-digit scheme; within each block, the last digit 0 marks
        /// success and 2 marks an error.
        /// </summary>
        ImportedFreeTextCommentSkippedAlreadyExist = 200103,

        #endregion Comment

        #region PredefinedCommemt

        ImportedPredefinedCommentSuccessfully = 200110,

        ImportedPredefinedCommentWithWarning = 200111,

        ImportedPredefinedCommentWithError = 200112,

        ImportedPredefinedCommentRejected = 200113,

        #endregion PredefinedCommemt

        #region Predefined Comment Association

        // Successfully imported Predefined Comment Association
        ImportedPredefinedCommentAssociationSuccessfully = 200120,

        ImportedPredefinedCommentAssociationWithWarning = 200121,


        // Import failed due to error imported Predefined Comment Association
        ImportedPredefinedCommentAssociationWithError = 200122,


        // Successfully imported Predefined Comment Association to Free Text Comment
        ImportedPredefinedCommentAssociationToFreeTextCommentSuccessfully = 200130,


        // Import of Predefined Comment Association to Free Text failed due to error
        ImportedPredefinedCommentAssociationToFreeTextCommentWihtError = 200132,

        /// <summary>
        /// 200133 means a skip, and 200150 adds a specific reason for it.
        /// </summary>
        ImportedPredefinedCommentAssociationSkipped = 200133,

        ImportedPredefinedCommentAssociationSkippedSinceReferencePredefinedCommentNotExist = 200150,

        #endregion Predefined Comment Association

        #region Patient Status Information

        // Successfully imported Patient Status Information
        ImportedPatientStatusInformationSuccessfully = 200200,


        // Import failed due to error imported Patient Status Information
        ImportedPatientStatusInformationWithError = 200202,


        ImportedPatientStatusInformationSkippedSinceSameAlreadyExist = 200203,

        #endregion Patient Status Information

        #region Patients

        // Successfully imported patient
        ImportPatientSuccessfully = 200300,


        /// <summary>
        /// The code 200301 marks a warning; the 200305 and 200307 slots are left unused.
        /// </summary>
        ImportPatientWithWarning = 200301,

        // Import failed due to error imported patient
        ImportPatientWithError = 200302,


        // Successfully imported patient and patient data was merged by patient identification rule with existing patient
        ImportPatientWithMerge = 200303,


        // Successfully imported patient and patient data was merged and conflicts occured by missing required values
        ImportPatientWithMergeButConflicts = 200304,


        // Successfully imported patient and patient was merged with existing one
        ImportPatientMergedWithExisting = 200306,


        ImportPatientSkipped = 200308,


        // General import failure
        ImportPatientFailure = 200309,


        /// <summary>
        /// A merge error is listed as its own failure code, apart from the general failure 200309.
        /// </summary>
        ImportPatientFailureMergeError = 200310,

        #endregion Patients

        #region Risk Factor

        // Successfully imported Risk Factor
        ImportRiskFactorSuccessfully = 200400,


        // Import failed due to error imported Risk FActor
        ImportRiskFactorWithError = 200402,


        // Succesfully imported Risk factor and overwrote existing one with new imported values
        ImportRiskFactorOverwroteExistingSuccessfully = 2004003,

        #endregion Risk Factor

        #region Audiology Test Without Detail

        // Successfully imported audiology test without details
        ImportAudiologyTestWithoutDetailSuccessfully = 200500,


        // Failed to import audiology test without details
        ImportAudiologyTestWithoutDetailError = 200502,


        // Imported Audiology test without details has been mapped to [Anonyomous] patient
        ImportAudiologyTestWithoutDetailsMappedToAnonymous = 200503,
        #endregion Audiology Test Without Detail

        #region Data Export

        // 201000 - No data to be exported exists or no data found to be exported
        ExportGeneralInformationNoDataToExport = 201000,


        // 201001 - Export data preperation has been failed.
        ExportGeneralDataPreperationFailure = 201001,


        // 201002 - Number of Export Records
        ExportGeneneralNumberOfExportRecords = 201002,


        // 201003 - Created a new export record
        ExportGeneneralCreatedNewExportRecord = 201003,

        /// <summary>
        /// General export codes 201000 to 201004 form their own block.
        /// </summary>
        ExportGeneralTestFacilityMissing = 201004,

        #endregion General Data Export

        #region Hearing Coach Export Messages

        /// <summary>
        /// These codes lie inside the audiology test import range (200500s) and not in the export
        /// block.
        /// </summary>
        ExportToHearingCoachSuccessfully = 200592,

        /// <summary>
        /// ExportToHearingCoachFailed directly follows the success code.
        /// </summary>
        ExportToHearingCoachFailed = 200593,

        #endregion Hearing Coach Export Messages

        // Invalid date of birth has been detected during export
        EchoScreenInvalidDateOfBirth = 200506,


        // Invalid test date has been detected during export
        EchoScreenInvalidTestDate = 200507,

        // Invalid date has been detected during export
        EchoScreenInvalidDate = 2005512,

        #region Audble

        // Audble Export Messages

        AudblePatientWithoutDemographics = 200800,

        /// <summary>
        /// Audble codes run from 200800 to 200811, but 200803 is taken by
        /// GeneralExportFailureOfEntity, so the sequence skips it.
        /// </summary>
        AudblePatientTransformationFailure = 200801,

        AudblePatientIInvalidUniqueId = 200802,

        /// <summary>
        /// 200811 is listed out of numeric order and fills the number after 200810.
        /// </summary>
        AudbleXmlSchemaFileMissing = 200811,

        AudbleXmlValidationProcessFailure = 200804,

        AudbleXmlValidationDataWarning = 200805,

        AudbleXmlValidationDataError = 200806,

        AudbleXmlDataFromUnsupportedDevice = 200807,

        AudbleXmlMissingDeviceSerial = 200808,

        AudbleXmlDataWithNotImportableTest = 200809,

        AudbleXmlTestImportFailure = 200810,

        #endregion Audble

        #region Path Track XML Export Messages

        // Export successfull to Path Track XML
        ExportToPathTrackXmlSuccessfully = 200702,


        // Export failure export to Path Track XML
        ExportToPathTrackXmlFailed = 200703,

        #endregion Path Track XML Export Messages

        #region AudioSc Export Messages

        // No patient or patient status information exist for follow ups ...
        AudioScExportNoPatientOrPatientStatusInformationForFollowUpReport = 200600,


        // Invalid patient screening id found
        AudioScExportInvalidPatientScreeningId = 200601,


        // Export successfull to AudioSc
        ExportToAudioScSuccessfully = 200602,


        // Export failure export to AudioSc
        ExportToAudioScFailed = 200603,


        /// <summary>
        /// AudioSc validation codes continue the 2006xx block from 200604 to 200612.
        /// </summary>
        AudioScPatientWithNoScreeningId = 200604,

        AudioScPatientWithInvalidScreeningId = 200605,

        AudioScInvalidDataOfBirth = 200606,

        AudioScInvalidPatientGender = 200607,

        AudioScInvalidLanguageCode = 200608,

        AudioScInvalidScreeningConsent = 200609,

        AudioScInvalidTrackingConsent = 200610,

        AudioScInvalidCommentDate = 200611,

        AudioScInvalidTestDate = 200612,

        #endregion AudioSc Export Messages

        #region Archive

        /// <summary>
        /// Archive codes use the 2009xx block; 200900 belongs to FlashDataDataConversionError.
        /// </summary>
        ArchiveCorrupt = 200901,

        ArchiveCommonException = 200902,

        ArchiveContentMissing = 200903,

        /// <summary>
        /// This value lies in the 300000 range and not in the 2009xx block of the other archive
        /// codes. Stored values depend on it, so it must stay as it is.
        /// </summary>
        ArchiveExtractError = 300904,

        ArchiveInvalidFormat = 200905,
        #endregion Archive

        #region General import message

        /// <summary>
        /// This value shares the 2008xx block with the Audble codes, so new Audble codes must avoid
        /// 200803.
        /// </summary>
        GeneralExportFailureOfEntity = 200803,

        FlashDataDataConversionError = 200900,

        #endregion General import message

        #region Flash Data

        /// <summary>
        /// Flash data import codes are spaced by 10 (with 210015 between), which leaves room for
        /// new codes between them.
        /// </summary>
        FlashDataImportStart = 210000,

        FlashDataImportFinished = 210010,

        FlashDataImportFieldCreationError = 210015,

        FlashDataImportDataConverionError = 210020,

        FlashDataImportNotEnoughRawData = 210030,

        FlashDataImportRecordWithValidationErrors = 210040,

        FlashDataImportFieldImported = 210050,

        /// <summary>
        /// Reference-ID checks use 211000 to 211020, apart from the import progress codes.
        /// </summary>
        FlashDataRecordInvalidReferenceIdGood = 211000,

        FlashDataRecordInvalidReferenceIdError = 211010,

        FlashDataRecordMissingReferenceIdError = 211020

        #endregion FlashData
    }
}
