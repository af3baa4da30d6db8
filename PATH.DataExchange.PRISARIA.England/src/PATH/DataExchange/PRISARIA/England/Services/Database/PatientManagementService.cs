/*
 * Builds export candidates for a tracking system from the patient and test data that the export
 * supporter returns, and deletes or re-evaluates patient data afterwards.
 * RetrieveExportPatientCandidates asks for new and changed patients and tests in one call, then
 * yields one candidate per patient that has tests. Each candidate carries contact details, a
 * combined full name, its Yes/No risk indicators, its tests and the newest stored transmission id
 * and checksum per test. Patients without tests are not yielded; their ids go into a set the
 * caller supplies. The delete and update methods catch and log exceptions and report failure
 * through a count or false.
 */
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Database;
using PATH.DataExchange.PRISARIA.England.Model;
using PATH.DataExchange.PRISARIA.England.Model.Internals;
using PATH.DataExchange.PRISARIA.England.Services.Export;
using QuareVel;
using QuareVel.AudiologyTestManagement.Model;
using Enums = QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Contracts.Services.Export;
using QuareVel.DataExchange.Model;
using QuareVel.Dto.DataExchange;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.PatientAudiologyTest;
using QuareVel.PatientManagement.Model;
using QuareVel.RiskIndicatorManagement.Model;
using QuareVel.Serialization.Contracts.Services;
using QuareVel.Serialization.Json.Contracts.Services;
using QuareVel.TagManagement.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

namespace PATH.DataExchange.PRISARIA.England.Services.Database
{
    internal class PatientManagementService : IProvidePatientManagementService
    {
        /// <summary>
        /// Shared by every call: it asks for new and changed patients and tests across all
        /// patients, limited to the patient record, risk indicator associations, address, tests and
        /// free-text comments.
        /// </summary>
        private static readonly ExportCharacteristics S4HExportCharacteristics = new(Signatures.TrackingSystemPrisariaUk, new List<ExportSelection>
        {
            ExportSelection.AllPatientsAndTests
        }, ExportRelevantData.NewPatients | ExportRelevantData.ChangedPatients | ExportRelevantData.NewTests | ExportRelevantData.ChangedTests, ExportRelevantPatientParts.Patient | ExportRelevantPatientParts.RiskIndicatorAssociations | ExportRelevantPatientParts.PatientAddress, ExportRelevantTestParts.Test | ExportRelevantTestParts.FreeTextComments);

        private IDeletePatientService _deletePatientService;
        private ILoadPatientAudiologyTestService _loadPatientAudiologyTestService;
        private IDeletePatientAudiologyTestService _deletePatientAudiologyTestService;
        private IEvaluatePatientScreeningInformationService _evaluatePatientScreeningInformationService;
        private readonly QuareVel.Logger.Contracts.Services.ILogger _logger;
        private IExportSupporter _exportSupporter;
        private IProvideStringBuilderExtensionsService _stringBuilderService;
        private IProvideJsonDeserializationService<byte[]> _jsonDeserializationService;

        public PatientManagementService(ILogFactoryService logFactoryService,
            IDeletePatientService deletePatientService,
            ILoadPatientAudiologyTestService loadPatientAudiologyTestService,
            IDeletePatientAudiologyTestService deletePatientAudiologyTestService,
            IEvaluatePatientScreeningInformationService evaluatePatientScreeningInformationService,
            IExportSupporter exportSupporter, IProvideStringBuilderExtensionsService stringBuilderService,
            IProvideJsonDeserializationService<byte[]> jsonDeserializationService)
        {
            _deletePatientService = deletePatientService;
            _loadPatientAudiologyTestService = loadPatientAudiologyTestService;
            _deletePatientAudiologyTestService = deletePatientAudiologyTestService;
            _evaluatePatientScreeningInformationService = evaluatePatientScreeningInformationService;
            _exportSupporter = exportSupporter;
            _stringBuilderService = stringBuilderService;
            _jsonDeserializationService = jsonDeserializationService;

            // All failures in the methods below are written to this one logger.
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public async IAsyncEnumerable<LocalExportPatientCandidate> RetrieveExportPatientCandidates(
            ISet<Guid> patientsHavingNoTestsStorage, [EnumeratorCancellation] CancellationToken cancellationToken)
        {
            // The whole export result is fetched before the first candidate is yielded.
            DataExchangeResultEntities<DtoExportPatientData> result = await _exportSupporter
                .RetrieveExportDataAsync<DtoExportPatientData>(S4HExportCharacteristics,
                    ExportSelection.AllPatientsAndTests, cancellationToken);

            // Because this is an async iterator, the exception surfaces on the first MoveNextAsync
            // rather than at the call; with a null result the message shows an empty error code.
            if (result == null || !result.IsOperationSuccessful)
                throw new DataExchangeException($"Could not retrieve export patients: error code {result?.MessageId}.");

            foreach (DtoExportPatientData exportPatientData in result.Entities)
            {
                // Entries without a patient are dropped entirely and are not added to the no-tests
                // set either.
                if (exportPatientData.Patient == null)
                    continue;

                Patient patient = exportPatientData.Patient;
                Guid patientId = patient.Id;

                List<AudiologyTestInformation> tests =
                    exportPatientData.Tests?.ToList() ?? new List<AudiologyTestInformation>();

                // These patients are recorded in the caller's set and not yielded; a set keeps
                // repeated ids only once.
                if (!tests.Any())
                {
                    //this patient has no tests
                    patientsHavingNoTestsStorage.Add(patientId);
                    continue;
                }

                LocalExportPatientCandidate exportPatient = new()
                {
                    Id = patientId,
                    PatientRecordNumber = patient.PatientRecordNumber,
                    HospitalId = patient.HospitalId,
                    EConsentStatus = patient.ConsentState
                };
                exportPatient.ENicuStatus = patient.Protocol switch
                {
                    PatientProtocol.NicuBaby => NicuStatus.Yes,
                    PatientProtocol.WellBaby => NicuStatus.Yes,
                    _ => NicuStatus.Yes
                };

                //read patient contact and fill it
                var contact = exportPatientData.PatientContact;
                if (contact != null)
                {
                    exportPatient.DateOfBirth = contact.DateOfBirth;
                    exportPatient.Forename = contact.Forename1;
                    exportPatient.Surname = contact.Surname;
                    exportPatient.Title = contact.Title;

                    var forenamesBuilder = new StringBuilder();
                    _stringBuilderService.AppendWithSeparator(
                        forenamesBuilder, " ", contact.Forename1, contact.Forename2, contact.Initial);
                    var fullNameBuilder =  new StringBuilder();
                    // The full name is the surname and the space-joined forenames, separated by
                    // ", ".
                    _stringBuilderService.AppendWithSeparator(fullNameBuilder, ", ", contact.Surname, forenamesBuilder.ToString());
                    exportPatient.FullName = fullNameBuilder.ToString();
                }

                //handle patient risk factors
                List<S4HPatientCandidateRiskFactor> s4HPatientRiskFactors =
                    exportPatient.ActiveRiskIndicatorsWithValueYesOrNo;

                var exportPatientDataPatientRiskIndicators = exportPatientData.PatientRiskIndicators is null ? null : exportPatientData.PatientRiskIndicators.ToList();
                if (exportPatientDataPatientRiskIndicators is null)
                    exportPatientDataPatientRiskIndicators = new List<PatientRiskIndicator>();

                foreach (PatientRiskIndicator riskIndicator in exportPatientDataPatientRiskIndicators)
                {
                    // The property pattern matches only a non-null value; any value other than Yes
                    // or No is left out of the candidate.
                    if (riskIndicator is {EPatientRiskIndicatorValue: { } value}
                        && (value == RiskIndicatorValueType.No || value == RiskIndicatorValueType.Yes))
                    {
                        S4HPatientCandidateRiskFactor s4HPatientRiskFactor = new()
                        {
                            RiskId = riskIndicator.RiskIndicatorId, RiskValue = value
                        };
                        s4HPatientRiskFactors.Add(s4HPatientRiskFactor);
                    }
                }

                //handle tests
                exportPatient.Tests.AddRange(tests);

                // Keeps, per test, the transmission id and checksum from the newest matching tag.
                // Only tags of the additional-transfer-information type with data are used, and
                // each tag's data is deserialized to read its id. For example, a test with two
                // such tags modified at 10:00 and 11:00 keeps the 11:00 tag's id and checksum.
                // Grouping first makes each test id occur once, so ToDictionary cannot hit a
                // duplicate key.
                Dictionary<Guid, (Guid? CurrentId, Guid? ContentCheckSum)>
                    s4HTransmissionInformationDictionary =
                        exportPatientData.TestPredefinedTagAssociations?
                            .Where(ta => ta?.AdditionalTagDataType == S4HSignatures
                                .S4HAdditionalTransferInformationTagDataType && ta.AdditionalTagData != null)
                            .Select(ta => new
                            {
                                TestId = ta.TagEntityReferenceId,
                                LastS4HTransmissionAttempTimeStamp = ta.Modified,
                                S4HTransmissionContentCheckSum = ta.AdditionalTagDataCheckSum,
                                S4HTranmissionId = _jsonDeserializationService
                                    .Deserialize<S4HAdditionalTransferInformation>(ta.AdditionalTagData)?.S4HTransmissionId
                            }).GroupBy(td => td.TestId, g => g)
                            .Select(g => g.OrderByDescending(x => x?.LastS4HTransmissionAttempTimeStamp).Select(x =>
                                new
                                {
                                    x.TestId,
                                    x.S4HTranmissionId,
                                    x.S4HTransmissionContentCheckSum
                                }).FirstOrDefault()).ToDictionary(g => g.TestId,
                                g => (g.S4HTranmissionId, g.S4HTransmissionContentCheckSum));

                // The dictionary is null when the export entry has no tag associations at all.
                if (s4HTransmissionInformationDictionary != null &&
                    s4HTransmissionInformationDictionary.Any())
                {
                    //add transmission information
                    foreach (var keyValuePair in s4HTransmissionInformationDictionary)
                    {
                        var info = keyValuePair.Value;
                        // Tests whose newest tag yields no transmission id are skipped, and keys
                        // already present are left as they are so that Add cannot throw.
                        if(info.CurrentId is null || exportPatient.ExistingS4HTransmissionInformation.ContainsKey(keyValuePair.Key))
                            continue;
                        exportPatient.ExistingS4HTransmissionInformation.Add(keyValuePair.Key,
                            (info.CurrentId.Value, keyValuePair.Value.ContentCheckSum));
                    }
                }

                // Candidates are produced lazily, one per patient with tests, in the order of the
                // export result.
                yield return exportPatient;
            }
        }

        /// <inheritdoc />
        public int DeleteTests(ISet<Guid> testIds)
        {
            // Counts only deletions the service reports as successful. For example, with three ids
            // where one throws and one returns false, the result is 1.
            var result = 0;

            foreach (var testId in testIds)
            {
                try
                {
                    // Item1 of the returned tuple is read as the success flag.
                    var dResult = _deletePatientAudiologyTestService.DeletePatientAudiologyTestAndAllItems(testId);
                    var success = dResult.Item1;

                    if (success)
                        result++;
                }
                catch (Exception e)
                {
                    // An exception for one id is logged and the loop goes on with the remaining
                    // ids.
                    _logger.Error(e);
                }
            }

            return result;
        }

        /// <inheritdoc />
        public bool DeletePatientHavingNoTests(Guid patientId)
        {
            try
            {
                // Tests are loaded again here, so a patient who has gained tests since the export
                // was read is not deleted.
                var tests = _loadPatientAudiologyTestService.LoadByPatientId(patientId);
                if (tests.Any())
                    return false;

                // Item1 of the returned tuple is the success flag, as in DeleteTests.
                var result = _deletePatientService.DeletePatientAndAllItems(patientId);
                var success = result.Item1;

                return success;
            }
            catch (Exception e)
            {
                // Any exception, from loading or deleting, is logged and ends in false.
                _logger.Error(e, "Could not delete patient");
            }

            return false;
        }

        /// <inheritdoc />
        public bool UpdatePatientScreeningInformation(Guid patientId)
        {
            // Returns true only when the evaluation result exists and reports success.
            try
            {
                // After tests were removed, the screening state is evaluated again from the tests
                // that remain, for the screening test types that the export handles.
                var result = _evaluatePatientScreeningInformationService.Evaluate(
                    new[] { patientId },
                    new[] { Enums.TestType.AbrScreening, Enums.TestType.AssrScreening, Enums.TestType.TeoaeScreening, Enums.TestType.DpoaeScreening },
                    Array.Empty<Enums.TestSequenceType>());

                // A null result counts as failure, because the null-conditional gives null, which
                // is not equal to true.
                return result?.IsOperationSuccessful == true;
            }
            catch (Exception e)
            {
                // A failed evaluation is logged and reported as false instead of being passed on
                // to the caller.
                _logger.Error(e, "Could not update patient screening information");
            }

            return false;
        }
    }
}
