/*
 * Turns a batch of stored patient records into one export result for Bavaria SOLRONOR. Create
 * converts each patient through the injected converter service against one shared timestamp, then
 * fills three lists on the result: every conversion summary, the records that may be exported, and
 * a text for each patient whose conversion threw. A record is held back when the patient still
 * waits for an ear screening or is flagged as not possible to send. The constructor requires all
 * four services, and the logger is created once from the factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Model;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter;
using QuareVel.DataExchange.BavariaSolronor.Model;
using QuareVel.DataExchange.BavariaSolronor.Resources;
using QuareVel.Dto.DataExchange;
using QuareVel.Dto.PatientManagement;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataExchange.BavariaSolronor.Services
{
    /// <summary>
    /// Bavaria SOLRONOR export related data creation service.
    /// </summary>
    /// <remarks>
    /// This is a bonding between persisted patient information (i.e. DTO) and BavariaSolronor service results.
    /// </remarks>
    internal class BavariaSolronorExportDataCreationService
        : ICreateBavariaSolronorExportDataService
    {
        /// <summary>
        /// Created under Constants.LoggerName, the same name the file store service uses for its
        /// logger.
        /// </summary>
        private readonly ILogger _logger;

        private readonly IConvertBavariaSolronorPatientWithTestsService _bavariaSolronorPatientConverterService;
        /// <summary>
        /// Used only in the failure path, to build a readable patient description for
        /// PatientExportExceptions.
        /// </summary>
        private readonly PatientManagement.Contracts.Services.DtoPatientInfos.IProvideDtoPatientInformationSummary _patientSummaryService;
        private readonly IProvideDateTimeInformation _dateTimeInformationService;

        public BavariaSolronorExportDataCreationService(
            Logger.Contracts.Services.ILogFactoryService logFactoryService,
            IConvertBavariaSolronorPatientWithTestsService bavariaSolronorPatientConverterService,
            PatientManagement.Contracts.Services.DtoPatientInfos.IProvideDtoPatientInformationSummary patientSummaryService,            
            IProvideDateTimeInformation dateTimeInformationService
        )
        {
            // Checked explicitly because the factory itself is not kept; only the logger it
            // creates is stored.
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _bavariaSolronorPatientConverterService = bavariaSolronorPatientConverterService ?? throw new ArgumentNullException(nameof(bavariaSolronorPatientConverterService));
            _patientSummaryService = patientSummaryService ?? throw new ArgumentNullException(nameof(patientSummaryService));
            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public DtoExportData Create(
            ISolronorDataExchangeContext dataExchangeContext,
            IEnumerable<DtoExportPatientData> patientData
        )
        {
            // Materialized once so the input is enumerated a single time for both the emptiness
            // check and the sort; a null sequence throws here from ToArray.
            var patientDataArray = patientData.ToArray();

            var result = new DtoExportData();

            // An empty batch returns an empty result without sorting, reading the clock or calling
            // the converter.
            if (!patientDataArray.Any())
            {
                return result;
            }

            // Sorting. Required in order to get a stable sort order in export XML
            var sortedStorageParams =
                patientDataArray
                    .OrderBy(p => p?.PatientContact?.DateOfBirth)
                    .ThenBy(p => p?.Patient?.Created)
                    .ThenBy(p => p?.Patient?.Modified)
                    .ToList();

            // Read once, so every patient in the batch is converted against the same reference
            // time however long the loop runs.
            var now = _dateTimeInformationService.Now;

            foreach (var patient in sortedStorageParams)
            {
                // Null entries are skipped without adding a summary, an export record or an
                // exception entry.
                if (patient == null)
                {
                    continue;
                }

                try
                {
                    // The converter supplies both the optional export record and the summary flags
                    // that decide below whether that record is used.
                    var convertResult = _bavariaSolronorPatientConverterService.ConvertToSolronorPatientWithTests(dataExchangeContext, patient, now);

                    // Added before any filtering, so every successfully converted patient appears
                    // in the summaries even when its record is not exported.
                    result.SinglePatientExportSummaries.Add(convertResult);

                    // A null record leaves only the summary for this patient.
                    if (convertResult.PatientExportRecord == null)
                    {
                        continue;
                    }

                    // HasFlag checks for one bit among possibly several, so waiting on either ear
                    // holds the record back even when other flags are set too.
                    if (convertResult.PatientExportSummary.HasFlag(PatientExportSummary.PatientWaitingForRightEarScreening) ||
                        convertResult.PatientExportSummary.HasFlag(PatientExportSummary.PatientWaitingForLeftEarScreening))
                    {
                        // Patients waiting for result can _not_ be exported
                        continue;
                    }

                    if (convertResult.PatientExportSummary.HasFlag(PatientExportSummary.PatientDemographicsChangeNotPossibleToSend) ||
                        convertResult.PatientExportSummary.HasFlag(PatientExportSummary.PatientDiagnosticTestsNotPossibleToSend))
                    {
                        // Patient changes can not be save together with their diagnoses due to LKG requirements
                        continue;
                    }

                    // Reached only when a record exists and none of the four blocking flags is
                    // set.
                    result.BavariaSolronorPatientTestRecords.Add(convertResult.PatientExportRecord);
                }
                catch (Exception e)
                {
                    // Catching per patient keeps one failure from stopping the rest of the batch;
                    // the ID falls back to "n/a" when the patient entity or its ID is missing.
                    var patientId = patient.Patient?.Id != null ? patient.Patient.Id.ToString() : "n/a";

                    _logger.Error($"Bavaria SOLRONOR export issue: patient with ID {patientId} could not be exported. Exception: {e.Message}");

                    // The stored text is a localized prefix, one space, then the full patient
                    // summary, while the log line carries only the ID and the exception message.
                    var patientFullSummary = StringResources.BavariaSolronorExportDataCreationService_SinglePatientExportException + " " +
                                             _patientSummaryService.GetFullSummary(patient);

                    result.PatientExportExceptions.Add(patientFullSummary);
                }
            }

            return result;
        }
    }
}
