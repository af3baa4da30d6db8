/*
 * Runs a Bavaria SOLRONOR export as a fixed sequence of stages in ExportAsync. It checks the
 * preset's export selection, loads patient data through the export supporter and builds the export
 * records. It then serializes them to XML bytes, validates them, optionally computes an MD5 hash,
 * stores the result, and finally marks the exported patients and tests. Each stage sits in its own
 * try/catch. A failure logs the exception, usually adds a categorized entry to the context's
 * MessageService, and returns early, so every later stage may assume the earlier ones succeeded.
 * All outcomes return the same summaryData object created at the start, paired with a summary
 * value.
 */
using QuareVel.AudiologyTestManagement;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Model;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.MessageHub;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Xml;
using QuareVel.DataExchange.BavariaSolronor.Model;
using QuareVel.DataExchange.BavariaSolronor.Model.MessageHub;
using QuareVel.DataExchange.Contracts.Services.Export;
using QuareVel.DataExchange.Model;
using QuareVel.Dto.DataExchange;
using QuareVel.Dto.PatientManagement;
using QuareVel.Hashing.Md5.Contracts.Services;
using QuareVel.Infrastructure;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataExchange.BavariaSolronor.Services;

/// <summary>
/// Service for providing Bavaria SOLRONOR data export in Xml format.
/// </summary>
internal class BavariaSolronorDataExportService : IExportBavariaSolronorDataService
{
    /// <summary>
    /// Created from the log factory in the constructor under Model.Constants.LoggerName; used by
    /// every catch block in ExportAsync.
    /// </summary>
    private readonly ILogger _logger;
    /// <summary>
    /// Searched only when marking fails, to turn a patient-management error id into readable
    /// message text.
    /// </summary>
    private readonly IProvideMessageIdInformationService[] _messageIdServices;
    private readonly IExportSupporter _exportSupporter;
    private readonly ICreateBavariaSolronorExportDataService _createExportDataService;
    private readonly ISerializeBavariaSolronorExportDataService _bavariaXmlSerializationService;
    private readonly IValidateBavariaSolronorXmlDataService _bavariaXmlValidationService;
    private readonly IStoreBavariaSolronorDataService _bavariaSolronorDataStoreService;
    private readonly ICreatePatientExportMessageService _patientExportSummaryCreationService;
    private readonly IProvideMd5HashComputationService _md5HashComputationService;

    /// <summary>
    /// Creates a new object.
    /// </summary>
    /// <param name="logFactoryService">The log factory service.</param>
    /// <param name="exportSupporter">Service for providing general export functions for data sets.</param>
    /// <param name="createExportDataService">Service for creating Bavaria export data objects.</param>
    /// <param name="bavariaXmlSerializationService">Service for serializing Bavaria export data objects in Xml format.</param>
    /// <param name="bavariaXmlValidationService">Service for validating serialized BavariaExportData.</param>
    /// <param name="bavariaSolronorDataStoreService">Service for storing BavariaSolronor data.</param>
    /// <param name="patientExportSummaryCreationService">Service for creating a user message based on a single patient data export summary.</param>
    /// <param name="md5HashComputationService">Service for computing MD5 hash values.</param>
    /// <param name="messageIdServices">List of services for providing message ids and messages of various exchange services.</param>
    public BavariaSolronorDataExportService(
        ILogFactoryService logFactoryService,
        IExportSupporter exportSupporter,
        ICreateBavariaSolronorExportDataService createExportDataService,
        ISerializeBavariaSolronorExportDataService bavariaXmlSerializationService,
        IValidateBavariaSolronorXmlDataService bavariaXmlValidationService,
        IStoreBavariaSolronorDataService bavariaSolronorDataStoreService,
        ICreatePatientExportMessageService patientExportSummaryCreationService,
        IProvideMd5HashComputationService md5HashComputationService,
        IProvideMessageIdInformationService[] messageIdServices)
    {
        // The factory is only used to create the logger and is not kept, so it is checked on its
        // own rather than with a null-coalescing assignment.
        if (logFactoryService is null) { throw new ArgumentNullException(nameof(logFactoryService)); }
        _exportSupporter = exportSupporter ?? throw new ArgumentNullException(nameof(exportSupporter));
        _createExportDataService = createExportDataService ?? throw new ArgumentNullException(nameof(createExportDataService));
        _bavariaXmlSerializationService = bavariaXmlSerializationService ?? throw new ArgumentNullException(nameof(bavariaXmlSerializationService));
        _bavariaXmlValidationService = bavariaXmlValidationService ?? throw new ArgumentNullException(nameof(bavariaXmlValidationService));
        _bavariaSolronorDataStoreService = bavariaSolronorDataStoreService ?? throw new ArgumentNullException(nameof(bavariaSolronorDataStoreService));
        _md5HashComputationService = md5HashComputationService ?? throw new ArgumentNullException(nameof(md5HashComputationService));
        _messageIdServices = messageIdServices ?? throw new ArgumentNullException(nameof(messageIdServices));
        _patientExportSummaryCreationService = patientExportSummaryCreationService ?? throw new ArgumentNullException(nameof(patientExportSummaryCreationService));

        // The factory has already been null-checked above, so this call cannot receive a null
        // factory.
        _logger = logFactoryService.Create(Model.Constants.LoggerName);
    }

    /// <summary>
    /// Shared by all instances and passed both to data retrieval and to MarkAsExported, so the same
    /// selections and patient/test parts define what is loaded and what is later flagged as
    /// exported. Only the three listed selections are accepted by ExportAsync.
    /// </summary>
    private static readonly ExportCharacteristics BavariaSolronorExportCharacteristics = new(
        Signatures.DataExchangeBavariaSolronor,
        new List<ExportSelection>
        {
            ExportSelection.ChangedPatientsAndTests,
            ExportSelection.AllPatientsAndTests,
            ExportSelection.SelectedPatientsAndTests,
        },
        exportRelevantData: ExportRelevantData.NewPatients | ExportRelevantData.ChangedPatients | ExportRelevantData.NewTests | ExportRelevantData.ChangedTests,
        patientParts: ExportRelevantPatientParts.PatientContact |
            ExportRelevantPatientParts.MotherContact |
            ExportRelevantPatientParts.RiskIndicatorAssociations,
        testParts: ExportRelevantTestParts.Test);

    /// <summary>
    /// Exports the patient data chosen by the export selection of the data exchange context.
    /// </summary>
    /// <param name="dataExchangeContext">The data exchange context.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>An async result holding the export summary and the summary data.</returns>
    public async Task<(BavariaSolronorDataExchangeSummary, BavariaSolronorDataExchangeSummaryData)> ExportAsync(ISolronorDataExchangeContext dataExchangeContext, CancellationToken cancellationToken)
    {
        // Created before any check so that every return path, including the earliest error, hands
        // back the same summary data object.
        var summaryData = new BavariaSolronorDataExchangeSummaryData(dataExchangeContext);

        // The stored preset value is cast directly; a number that matches no enum member still
        // casts and is then rejected by the supported-selection check below.
        var exportSelection = (ExportSelection)dataExchangeContext.DataExchangePresetSettings.ExportSelection;

        if (!BavariaSolronorExportCharacteristics.SupportedSelections.Contains(exportSelection))
        {
            // The rejected selection value is appended to the message title so the user sees which
            // selection was refused.
            dataExchangeContext.MessageService.Add(BavariaSolronorDataExchangeMessageCategory.ExportDataSelectionInvalid, $"{Resources.StringResources.BavariaSolronorDataExportService_ExportSelection_MessageTitle}: {exportSelection}");

            return (BavariaSolronorDataExchangeSummary.Error, summaryData);
        }

        DataExchangeResultEntities<DtoExportPatientData>? exportData;

        try
        {
            // Retrieval uses the static characteristics plus the chosen selection, so
            // changed-only, all, or selected patients are loaded accordingly.
            exportData = await _exportSupporter.RetrieveExportDataAsync<DtoExportPatientData>(BavariaSolronorExportCharacteristics, exportSelection, cancellationToken);

            // A null result and an unsuccessful operation are treated alike as a loading failure.
            if (exportData?.IsOperationSuccessful != true)
            {
                dataExchangeContext.MessageService.Add(BavariaSolronorDataExchangeMessageCategory.FailureWhileLoadingExportData);

                return (BavariaSolronorDataExchangeSummary.Error, summaryData);
            }

            // An empty result is a skip, not an error. Only the SelectedPatientsAndTests selection
            // gets explanatory text (no patient selected); other selections add the category with
            // a null message.
            if (!exportData.Entities.Any())
            {
                string? message = null;

                if (exportSelection == ExportSelection.SelectedPatientsAndTests)
                {
                    message = Resources.StringResources.BavariaSolronorDataExportService_ExportSelected_NoPatientSelected;
                }

                dataExchangeContext.MessageService.Add(BavariaSolronorDataExchangeMessageCategory.NoPatientTestDataToExport, message);

                return (BavariaSolronorDataExchangeSummary.SkippedNoData, summaryData);
            }
        }
        catch (Exception ex)
        {
            // Loading exceptions are logged with full detail, but unlike later stages the user
            // message carries no exception text.
            _logger.Error(ex, "Failure while loading export data for Bavaria SOLRONOR.");

            dataExchangeContext.MessageService.Add(BavariaSolronorDataExchangeMessageCategory.FailureWhileLoadingExportData);

            return (BavariaSolronorDataExchangeSummary.Error, summaryData);
        }

        // Declared outside the try so the later stages can use them; every catch returns, so they
        // are definitely assigned after it.
        List<string>? patientExportExceptions;
        List<SinglePatientDataExportResult>? singlePatientExportSummaries;
        DtoExportData dtoExportData;

        try
        {
            // Record creation reports per-patient problems as data rather than throwing, so one
            // failing patient does not stop the others.
            dtoExportData = _createExportDataService.Create(dataExchangeContext, exportData.Entities);

            // Materialized once because the summaries list is read again when marking records as
            // exported.
            patientExportExceptions = dtoExportData.PatientExportExceptions.ToList();

            if (patientExportExceptions.Any())
            {
                foreach (var exceptionMessage in patientExportExceptions)
                {
                    // Each exception message becomes its own SinglePatientExportFailure entry.
                    dataExchangeContext.MessageService.Add(BavariaSolronorDataExchangeMessageCategory.SinglePatientExportFailure, exceptionMessage);
                }
            }

            singlePatientExportSummaries = dtoExportData.SinglePatientExportSummaries.ToList();

            if (singlePatientExportSummaries.Any())
            {
                foreach (var singlePatientExportSummary in singlePatientExportSummaries)
                {
                    // Null summaries are skipped here; the marking queries below guard against
                    // them separately with p?.
                    if (singlePatientExportSummary is not null)
                    {
                        var (messageCategory, message) = _patientExportSummaryCreationService.Create(singlePatientExportSummary);

                        dataExchangeContext.MessageService.Add(messageCategory, message);
                    }
                }
            }

            // If no patient test record remains, for example because every patient failed or was
            // skipped, the method stops as SkippedNoData and nothing is marked as exported.
            if (!dtoExportData.BavariaSolronorPatientTestRecords.Any())
            {
                return (BavariaSolronorDataExchangeSummary.SkippedNoData, summaryData);
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failure while creating Bavaria SOLRONOR data records.");

            dataExchangeContext.MessageService.Add(BavariaSolronorDataExchangeMessageCategory.GeneralFailureWhileExportingData, ex.Message);

            return (BavariaSolronorDataExchangeSummary.Error, summaryData);
        }

        // Stays null when there is nothing to serialize, which the empty check below relies on.
        byte[]? serializedData = null;

        try
        {
            var bavariaSolronorExportRecord = dtoExportData.BavariaSolronorExportRecords;

            // This checks PatientTestRecord on BavariaSolronorExportRecords; if that is null or
            // empty, serialization is not attempted and serializedData remains null.
            if (bavariaSolronorExportRecord.PatientTestRecord?.Any() == true)
            {
                serializedData = _bavariaXmlSerializationService.Serialize(dataExchangeContext, dtoExportData.BavariaSolronorExportRecords);
            }

            // A null or zero-length result ends the export as WithProblems rather than Error.
            if (serializedData is null || !serializedData.Any())
            {
                dataExchangeContext.MessageService.Add(BavariaSolronorDataExchangeMessageCategory.ExportDataEmpty);

                return (BavariaSolronorDataExchangeSummary.WithProblems, summaryData);
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failure while creating XML data records for Bavaria SOLRONOR.");

            dataExchangeContext.MessageService.Add(BavariaSolronorDataExchangeMessageCategory.FailureWhileCreatingXmlData, ex.Message);

            return (BavariaSolronorDataExchangeSummary.Error, summaryData);
        }

        try
        {
            // At this point serializedData is non-null and non-empty, because the previous stage
            // returned otherwise.
            if (serializedData.Any())
            {
                var (isValid, problems) = _bavariaXmlValidationService.Validate(serializedData);

                if (!isValid)
                {
                    // A null problem collection is treated as empty. Each listed problem gets its
                    // own message; with none listed, a single message without text is added.
                    var problemsList = problems?.ToList() ?? new List<string>();

                    if (problemsList.Any())
                    {
                        foreach (var problem in problemsList)
                        {
                            dataExchangeContext.MessageService.Add(BavariaSolronorDataExchangeMessageCategory.ExportFileValidationFailure, problem);
                        }
                    }
                    else
                    {
                        dataExchangeContext.MessageService.Add(BavariaSolronorDataExchangeMessageCategory.ExportFileValidationFailure);
                    }

                    return (BavariaSolronorDataExchangeSummary.Error, summaryData);
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failure while validating Bavaria SOLRONOR file.");

            dataExchangeContext.MessageService.Add(BavariaSolronorDataExchangeMessageCategory.ExportFileValidationFailure, ex.Message);

            return (BavariaSolronorDataExchangeSummary.Error, summaryData);
        }

        string? md5Hash = null;

        // Hashing runs only when the plugin option asks for it; otherwise md5Hash stays null and
        // is passed to StoreAsync as null.
        if (dataExchangeContext.PluginOptions.ComputeHashForExportFile)
        {
            try
            {
                // The hash covers the complete serialized byte array that is stored next.
                md5Hash = _md5HashComputationService.GetMdHash(serializedData);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while creating MD5 hash for Bavaria SOLRONOR file.");

                dataExchangeContext.MessageService.Add(BavariaSolronorDataExchangeMessageCategory.FailureCreatingExportFileChecksum, ex.Message);

                return (BavariaSolronorDataExchangeSummary.Error, summaryData);
            }
        }

        try
        {
            if (serializedData.Any())
            {
                // Exceptions from StoreAsync are caught here and reported as
                // GeneralFailureWhileExportingData; the outer handler, which reports
                // FailureWritingExportFile, receives only exceptions raised outside this call.
                try
                {
                    await _bavariaSolronorDataStoreService.StoreAsync(dataExchangeContext, serializedData, md5Hash, cancellationToken);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Failure while writing export file.");

                    dataExchangeContext.MessageService.Add(BavariaSolronorDataExchangeMessageCategory.GeneralFailureWhileExportingData, ex.Message);

                    return (BavariaSolronorDataExchangeSummary.Error, summaryData);
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failure while writing Bavaria SOLRONOR file.");

            dataExchangeContext.MessageService.Add(BavariaSolronorDataExchangeMessageCategory.FailureWritingExportFile, ex.Message);

            return (BavariaSolronorDataExchangeSummary.Error, summaryData);
        }

        try
        {
            // Only summaries with a patient and without either ear-waiting flag count, so a
            // patient waiting for left or right ear screening stays unmarked. Keys are patient ids
            // and values are each patient's latest modification date; a duplicate patient id makes
            // ToDictionary throw, which the catch below turns into Error.
            var patientSinceLastExport = singlePatientExportSummaries
                .Where(p => p?.PatientData?.Patient is not null &&
                            !p.PatientExportSummary.HasFlag(PatientExportSummary.PatientWaitingForLeftEarScreening) &&
                            !p.PatientExportSummary.HasFlag(PatientExportSummary.PatientWaitingForRightEarScreening))
                .ToDictionary(
                    p => p.PatientData!.Patient.Id,
                    p => p.PatientData!.MaxLastPatientModificationDate);

            // Uses the same patient filter, flattening each patient's exported-test inventory into
            // test key and the first tuple item (the latest modification time stamp). Keys
            // repeated across patients make ToDictionary throw.
            var testsSinceLastExport = singlePatientExportSummaries
                .Where(p => p?.PatientData?.Patient is not null &&
                            !p.PatientExportSummary.HasFlag(PatientExportSummary.PatientWaitingForLeftEarScreening) &&
                            !p.PatientExportSummary.HasFlag(PatientExportSummary.PatientWaitingForRightEarScreening))
                .SelectMany(x => x.ExportedTestsInventory.Select(d => new { d.Key, LatestModificationTimeStamp = d.Value.Item1 }))
                .Where(x => x is not null)
                .ToDictionary(
                    x => x.Key,
                    x => x.LatestModificationTimeStamp);

            // From the skipped-test inventories of the same filtered patients, only entries whose
            // time stamp equals DateTime.MaxValue are kept.
            var patientsSkippedDueToPatientSettingAndNoNewTests = singlePatientExportSummaries
                .Where(p => p?.PatientData?.Patient is not null &&
                            !p.PatientExportSummary.HasFlag(PatientExportSummary.PatientWaitingForLeftEarScreening) &&
                            !p.PatientExportSummary.HasFlag(PatientExportSummary.PatientWaitingForRightEarScreening))
                .SelectMany(x => x.SkippedTestInventory.Select(d => new { d.Key, LatestModificationTimeStamp = d.Value.Item1 }))
                .Where(x => x is not null && x.LatestModificationTimeStamp == DateTime.MaxValue)
                .ToDictionary(
                    x => x.Key,
                    x => x.LatestModificationTimeStamp);

            // Starts from a copy of the exported tests. For example, exported {A: t1} plus skipped
            // {B: MaxValue} becomes {A: t1, B: MaxValue}. A key present in both sets makes
            // ToDictionary throw, which ends as Error.
            var testIdsAndDates = testsSinceLastExport
                .ToDictionary(x => x.Key, x => x.Value);

            if (patientsSkippedDueToPatientSettingAndNoNewTests.Any())
            {
                testIdsAndDates = testIdsAndDates
                    .Concat(patientsSkippedDueToPatientSettingAndNoNewTests)
                    .ToDictionary(x => x.Key, x => x.Value);
            }

            // Uses the same characteristics as retrieval and returns a success flag plus an
            // optional error id.
            var (hasExportSuccessfullyBeenMarked, errorId) = _exportSupporter.MarkAsExported(
                BavariaSolronorExportCharacteristics,
                patientSinceLastExport,
                testIdsAndDates);

            if (!hasExportSuccessfullyBeenMarked)
            {
                // An error id is resolved through the first message id service whose category
                // matches patient management. With no error id or no matching service, the message
                // stays null.
                var errorMessage = errorId.HasValue
                    ? _messageIdServices.FirstOrDefault(s => s?.MessageCategoryId == PatientManagementMessageIds.CategoryId)?.GetMessageTextOrDefault(errorId)
                    : null;

                dataExchangeContext.MessageService.Add(BavariaSolronorDataExchangeMessageCategory.FailureWhileMarkingExportedRecords, errorMessage);

                return (BavariaSolronorDataExchangeSummary.Error, summaryData);
            }
        }
        catch (Exception ex)
        {
            // Unlike the other stages, a marking exception is only logged; no entry is added to
            // the MessageService.
            _logger.Error(ex, "Failure while marking exported Bavaria SOLRONOR records in database.");

            return (BavariaSolronorDataExchangeSummary.Error, summaryData);
        }

        // Reached only after storing and marking both succeeded.
        return (BavariaSolronorDataExchangeSummary.Ok, summaryData);
    }
}
