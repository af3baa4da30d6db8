/*
 * Exports patients' audiology tests to the remote S4H service one test per message, then removes
 * what was sent from local storage. ExportAsync streams export candidates, builds a patient record
 * once per patient, then creates, serializes and uploads a single-test message for each test,
 * noting each sent test in a TransferredTestsMap. A web or protocol exception switches the run
 * into abort mode, after which remaining tests are only tracked as failed. Once the stream ends,
 * sent tests and emptied patients are deleted, then the patients the retrieval reported as having
 * no tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PATH.DataExchange.PRISARIA.England.Contracts.Model;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Communication;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Database;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Export;
using PATH.DataExchange.PRISARIA.England.Model;
using PATH.DataExchange.PRISARIA.England.ResourceFiles;
using QuareVel.DataExchange.PRISARIA.England;
using QuareVel.Logger.Contracts.Services;
using QuareVel;

namespace PATH.DataExchange.PRISARIA.England.Services.Export
{
    internal class S4HTestExportService : IProvideS4HTestExportService
    {
        private readonly ICreateS4HPatientTypeRecord _createS4HPatientTypeRecord;
        private readonly ICreateS4HTestExportRecordService _s4HTestExportRecordService;
        private readonly IProvidePatientManagementService _patientManagementService;
        private readonly IUploadS4HTestResultService _s4HTestResultUploadService;
        private readonly ISerializeS4HMessageService _s4HMessageSerializationService;

        private readonly ILogger _logger;

        public S4HTestExportService(
            ILogFactoryService logFactoryService,
            ICreateS4HPatientTypeRecord createS4HPatientTypeRecord,
            ICreateS4HTestExportRecordService s4HTestExportRecordService,
            IProvidePatientManagementService patientManagementService,
            IUploadS4HTestResultService s4HTestResultUploadService,
            ISerializeS4HMessageService s4HMessageSerializationService)
        {
            _createS4HPatientTypeRecord = createS4HPatientTypeRecord;
            _s4HTestExportRecordService = s4HTestExportRecordService;
            _patientManagementService = patientManagementService;
            _s4HTestResultUploadService = s4HTestResultUploadService;
            _s4HMessageSerializationService = s4HMessageSerializationService;

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Item1 is false only when a WebException or ProtocolException aborted the transfer. Item2
        /// is true when any upload was rejected, any test threw, or cleanup threw. Item3 is the
        /// context's report file prefix, passed through unchanged.
        /// </summary>
        public async Task<(bool, bool, string)> ExportAsync (IS4HDataExchangeContext dataExchangeContext, CancellationToken cancellationToken)
        {
            // problemOccurred records any failure but lets the run go on; abortTransmission stops
            // every further upload for the rest of the run, including later patients.
            bool problemOccurred = false;
            bool abortTransmission = false;

            var transferredTestsMap = new TransferredTestsMap();
            var patientsHavingNoTestsStorage = new HashSet<Guid>();

            // The sequence is consumed lazily by the await foreach below, and
            // patientsHavingNoTestsStorage is handed only to this call, so that set is complete
            // only once the loop has finished; the cleanup after the loop relies on this order.
            var exportPatients = _patientManagementService.RetrieveExportPatientCandidates(patientsHavingNoTestsStorage, cancellationToken);
            // exceptionText is set only together with abortTransmission, so once set it is the
            // message reused for every test skipped afterwards.
            string exceptionText = null;

            await foreach (var localExportPatient in exportPatients)
            {
                if (localExportPatient != null)
                {
                    // Built at the first test that reaches the upload branch and reused for the
                    // patient's later tests.
                    PatientType s4HPatientTypeRecord = null;
                    var currentTests = localExportPatient.Tests;

                    var transferredTestsOfPatient = new HashSet<Guid>();
                    // The count is the number of tests loaded for the patient;
                    // RemoveTransferredTests compares it with how many sent tests were deleted to
                    // choose between deleting and updating the patient.
                    transferredTestsMap[localExportPatient.Id] = (currentTests.Count, transferredTestsOfPatient);

                    foreach (var currentAudiologyInformationTest in currentTests)
                    {
                        // In abort mode no upload is tried; the test is tracked as failed with no
                        // transmission id, carrying the abort message as UTF-8 content when there
                        // is one. Skipped tests are never added to transferredTestsOfPatient, so
                        // they stay in local storage.
                        if (abortTransmission)
                        {
                            byte[] exceptionContent = !string.IsNullOrWhiteSpace(exceptionText)
                                ? Encoding.UTF8.GetBytes(exceptionText)
                                : null;

                            Guid? exceptionContentId = exceptionContent != null
                                ? Signatures.DataContentString
                                : (Guid?)null;

                            dataExchangeContext.TrackingService.TrackTestExportFailed (dataExchangeContext, localExportPatient, currentAudiologyInformationTest, null, null, exceptionText, exceptionContentId, exceptionContent);
                        }
                        else
                        {
                            bool isReExport = false;
                            Guid s4HTransmissionId = Guid.NewGuid();
                            Guid? existingTestIdMd5 = default;

                            // A test transmitted earlier keeps its previous transmission id and
                            // stored hash, so an unchanged test is resent under the same id.
                            if (localExportPatient.ExistingS4HTransmissionInformation.TryGetValue(currentAudiologyInformationTest.Id, out var existingATransmissionInformation))
                            {
                                isReExport = true;
                                s4HTransmissionId = existingATransmissionInformation.s4HTransmissionId;
                                existingTestIdMd5 = existingATransmissionInformation.existingTestIdMd5;
                            }

                            try
                            {
                                if (s4HPatientTypeRecord == null)
                                {
                                    s4HPatientTypeRecord = _createS4HPatientTypeRecord.Create(localExportPatient, dataExchangeContext);
                                }
                                else
                                {
                                    // On later tests only the Tests property of the reused record
                                    // is reset to null before the next test record is created from
                                    // it.
                                    s4HPatientTypeRecord.Tests = null;
                                }

                                var eSPTestResult = _s4HTestExportRecordService.CreateS4HTestExportRecord(s4HTransmissionId, s4HPatientTypeRecord, currentAudiologyInformationTest, dataExchangeContext);
                                // Each message holds exactly one test result.
                                var eSPTestResults = new eSPTestResults { eSPTestResult = new[] { eSPTestResult } };

                                var (serialized, md5) = _s4HMessageSerializationService.Serialize(eSPTestResults);
                                // For a re-export, a hash from the new serialization that differs
                                // from the stored one means the content changed: a fresh
                                // transmission id is generated and the record rebuilt and
                                // reserialized, because the id is an input to the record. E.g.
                                // stored hash H1 and new hash H2 give a new id; equal hashes keep
                                // the old id.
                                if (isReExport)
                                {
                                    if (md5 != existingTestIdMd5)
                                    {
                                        s4HTransmissionId = Guid.NewGuid();
                                        var newETestResult = _s4HTestExportRecordService.CreateS4HTestExportRecord(s4HTransmissionId, s4HPatientTypeRecord, currentAudiologyInformationTest, dataExchangeContext);
                                        eSPTestResults = new eSPTestResults { eSPTestResult = new[] { newETestResult } };

                                        (serialized, md5) = _s4HMessageSerializationService.Serialize(eSPTestResults);
                                    }
                                }

                                var oneTransmitResult = await _s4HTestResultUploadService.SendPatientWithTestAsync (s4HTransmissionId, localExportPatient, currentAudiologyInformationTest, eSPTestResults, serialized, md5, dataExchangeContext, cancellationToken);
                                // A rejected upload counts as a problem but does not abort;
                                // skipping the Add below keeps the test out of deletion.
                                if (!oneTransmitResult.Item1)
                                {
                                    problemOccurred = true;
                                    continue;
                                }

                                // Only ids added here are deleted from local storage after the
                                // loop.
                                transferredTestsOfPatient.Add(currentAudiologyInformationTest.Id);
                            }
                            catch (Exception e)
                            {
                                // Every exception marks a problem; only WebException and
                                // ProtocolException below also switch to abort mode.
                                problemOccurred = true;
                                _logger.Warning(e, "Could not export test '{0}'", currentAudiologyInformationTest.Id);

                                Guid? exceptionContentId = null;
                                byte[] exceptionContent = null;
                                if (e is WebException webException)
                                {
                                    abortTransmission = true;
                                    exceptionText = webException.Message;

                                    dataExchangeContext.TrackingService.TrackMessage(dataExchangeContext, EspDataExchangeMessageCategory.ExportAbortingTransfer, FormatWithException(EspResources.Esp_AbortingTransfer, webException));

                                    exceptionContent = !string.IsNullOrWhiteSpace(exceptionText)
                                        ? Encoding.UTF8.GetBytes(exceptionText)
                                        : null;

                                    if (exceptionContent != null)
                                    {
                                        exceptionContentId = Signatures.DataContentString;
                                    }
                                }
                                if (e is System.ServiceModel.ProtocolException protocolException)
                                {
                                    abortTransmission = true;
                                    // The stored text is the resource message followed by the
                                    // configured remote address in parentheses.
                                    exceptionText = EspResources.S4HServiceUnavailable_ProtocolException + " (" + dataExchangeContext.S4HDataExchangePresetSettings.EspRemoteAddress + ")";

                                    dataExchangeContext.TrackingService.TrackMessage(dataExchangeContext, EspDataExchangeMessageCategory.ExportAbortingTransfer, FormatWithException(EspResources.Esp_AbortingTransfer, protocolException));

                                    exceptionContent = !string.IsNullOrWhiteSpace(exceptionText)
                                        ? Encoding.UTF8.GetBytes(exceptionText)
                                        : null;

                                    if (exceptionContent != null)
                                    {
                                        exceptionContentId = Signatures.DataContentString;
                                    }
                                }

                                // For other exception types exceptionText is still null here,
                                // since it is only ever set together with abort mode and abort
                                // mode never reaches this branch; the failure is tracked with the
                                // transmission id that was in use.
                                dataExchangeContext.TrackingService.TrackTestExportFailed(dataExchangeContext, localExportPatient, currentAudiologyInformationTest, null, s4HTransmissionId, exceptionText, exceptionContentId, exceptionContent);
                            }
                        }
                    }

                    s4HPatientTypeRecord = null;
                }
            }

            // Cleanup runs even after an abort, so tests sent before the abort are still removed;
            // an exception here only marks a problem.
            try
            {
                var (patientsSeen, patientsCompletelyDeleted, patientsUpdated) = RemoveTransferredTests(dataExchangeContext, transferredTestsMap);
                _logger.Info($"Tests: {patientsSeen} total, {patientsCompletelyDeleted} deleted, {patientsUpdated} updated.");

                var (allPatientsSeen, allPatientsDeleted) = CleanUpPatientsWithoutTests(dataExchangeContext, patientsHavingNoTestsStorage);
                _logger.Info($"Patients without tests: {allPatientsSeen} total, {allPatientsDeleted} deleted.");
            }
            catch (Exception e)
            {
                problemOccurred = true;
                _logger.Info(e, "Problem occurred while cleaning up patients and tests.");
                dataExchangeContext.TrackingService.TrackMessage(dataExchangeContext, EspDataExchangeMessageCategory.ExportCleanProblem, FormatWithException(EspResources.Esp_ExportCleanProblem, e));
            }

            return (!abortTransmission, problemOccurred, dataExchangeContext.TransmissionReportFilePrefix);
        }

        /// <summary>
        /// For each patient with tests in the run, deletes the tests that were sent and then either
        /// deletes the patient or refreshes its screening information. Returns how many patients
        /// were considered, deleted and updated.
        /// </summary>
        private (int patientsSeen, int patientsCompletelyDeleted, int patientsUpdated) RemoveTransferredTests(IS4HDataExchangeContext dataExchangeContext, TransferredTestsMap transferredTestsMap)
        {
            int patientsSeen = 0;
            int patientsCompletelyDeleted = 0;
            int patientsUpdated = 0;

            foreach (var (patientId, (testsInTransmission, transferredTests)) in transferredTestsMap)
            {
                // Patients that had no tests loaded are skipped and not counted.
                if (testsInTransmission <= 0 || transferredTests == null)
                {
                    continue;
                }

                patientsSeen++;

                int deletedTests = _patientManagementService.DeleteTests(transferredTests);
                // Example: 3 tests loaded and 3 deleted removes the patient; 2 of 3 deleted
                // updates it; 0 deleted leaves it untouched. The deletion count, not the sent
                // count, is compared, so a sent test that could not be deleted keeps the patient.
                if (deletedTests == testsInTransmission)
                {
                    // If the patient cannot be deleted, its screening information is updated as a
                    // fallback, but it is then counted as neither deleted nor updated.
                    if (_patientManagementService.DeletePatientHavingNoTests(patientId))
                    {
                        patientsCompletelyDeleted++;
                    }
                    else
                    {
                        _logger.Error("Could not delete patient with ID {0}.", patientId);
                        // A null resource string falls back to "{0}", so the message is just the
                        // patient id.
                        dataExchangeContext.TrackingService.TrackMessage(dataExchangeContext, EspDataExchangeMessageCategory.ExportDeletePatientError, string.Format(EspResources.Esp_ExportDeletePatientError ?? "{0}", patientId));

                        if (!_patientManagementService.UpdatePatientScreeningInformation(patientId))
                        {
                            _logger.Error("Could not update patient information for ID {0} after removal of tests.", patientId);
                            dataExchangeContext.TrackingService.TrackMessage(dataExchangeContext, EspDataExchangeMessageCategory.ExportUpdatePatientError, string.Format(EspResources.Esp_ExportUpdatePatientError ?? "{0}", patientId));
                        }
                    }
                    continue;
                }
                if (deletedTests > 0)
                {
                    if (_patientManagementService.UpdatePatientScreeningInformation(patientId))
                    {
                        patientsUpdated++;
                        _logger.Info("Updated patient with ID {0} since only {1} of {2} tests could be deleted.", patientId, deletedTests, testsInTransmission);
                        dataExchangeContext.TrackingService.TrackMessage(dataExchangeContext, EspDataExchangeMessageCategory.ExportUpdatePatient, string.Format(EspResources.Esp_ExportUpdatePatient ?? "'{0}' / '{1}' / '{2}'", patientId, deletedTests, testsInTransmission));
                    }
                    else
                    {
                        _logger.Error("Could not update patient information for ID {0} concerning removed tests.", patientId);
                        dataExchangeContext.TrackingService.TrackMessage(dataExchangeContext, EspDataExchangeMessageCategory.ExportUpdatePatientError, string.Format(EspResources.Esp_ExportUpdatePatientError ?? "{0}", patientId));
                    }
                }
            }

            return (patientsSeen, patientsCompletelyDeleted, patientsUpdated);
        }

        /// <summary>
        /// Deletes each patient the retrieval reported as having no tests; failures are logged and
        /// tracked but neither stop the loop nor throw.
        /// </summary>
        private (int allPatientsSeen, int allPatientsDeleted) CleanUpPatientsWithoutTests(IS4HDataExchangeContext dataExchangeContext, ISet<Guid> patientsHavingNoTests)
        {
            int allPatientsSeen = 0;
            int allPatientsDeleted = 0;

            foreach (var patientHavingNoTests in patientsHavingNoTests)
            {
                allPatientsSeen++;
                if (_patientManagementService.DeletePatientHavingNoTests(patientHavingNoTests))
                {
                    allPatientsDeleted++;
                }
                else
                {
                    _logger.Error("Could not remove zero test patient with ID {0}.", patientHavingNoTests);
                    dataExchangeContext.TrackingService.TrackMessage(dataExchangeContext, EspDataExchangeMessageCategory.ExportDeletePatientError, string.Format(EspResources.Esp_ExportDeletePatientError ?? "{0}", patientHavingNoTests));
                }
            }

            return (allPatientsSeen, allPatientsDeleted);
        }

        /// <summary>
        /// Inserts the exception message at {0} of the resource format; a null format yields the
        /// bare exception message.
        /// </summary>
        private static string FormatWithException(string message, Exception e)
        {
            return string.Format(message ?? "{0}", e.Message);
        }
    }

    /// <summary>
    /// One patient read for export, with the tests to send and any earlier transmission data for
    /// them.
    /// </summary>
    public class LocalExportPatientCandidate
    {
        public Guid Id { get; set; }
        public string PatientRecordNumber { get; set; }
        public string HospitalId { get; set; }
        public string Surname { get; set; }
        public string Forename { get; set; }
        public string FullName { get; set; }
        public string Title { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public QuareVel.PatientManagement.Model.ConsentStatus? EConsentStatus { get; set; }
        public QuareVel.PatientManagement.Model.NicuStatus? ENicuStatus { get; set; }
        /// <summary>
        /// The collection properties are get-only and created in the constructor, so they are never
        /// null and are filled in place.
        /// </summary>
        public List<S4HPatientCandidateRiskFactor> ActiveRiskIndicatorsWithValueYesOrNo { get; }
        public List<QuareVel.AudiologyTestManagement.Model.AudiologyTestInformation> Tests { get; }
        /// <summary>
        /// Keyed by test id; each value is the transmission id used earlier for that test and the
        /// hash of its earlier message, which ExportAsync uses to decide whether a re-export needs
        /// a new id.
        /// </summary>
        public Dictionary<Guid, (Guid s4HTransmissionId, Guid? existingTestIdMd5)> ExistingS4HTransmissionInformation { get; }
        public LocalExportPatientCandidate ()
        {
            ActiveRiskIndicatorsWithValueYesOrNo = new List<S4HPatientCandidateRiskFactor>();
            Tests = new List<QuareVel.AudiologyTestManagement.Model.AudiologyTestInformation>();
            ExistingS4HTransmissionInformation = new Dictionary<Guid, (Guid s4HTransmissionId, Guid? existingTestIdMd5)>();
        }
    }

    public class S4HPatientCandidateRiskFactor
    {
        public Guid RiskId { get; set; }
        public QuareVel.RiskIndicatorManagement.Model.RiskIndicatorValueType RiskValue { get; set; }
    }

    /// <summary>
    /// Per patient id: the number of tests loaded for the export and the ids of those actually
    /// sent. Filled by ExportAsync and read by RemoveTransferredTests.
    /// </summary>
    internal class TransferredTestsMap : Dictionary<Guid, (int testsInTransmission, ISet<Guid> transferredTests)>
    {
        public TransferredTestsMap ()
        {
        }
    }
}
