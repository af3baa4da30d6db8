/*
 * Builds a one-line text summary of a patient and one audiology test. Segments appear in a fixed
 * order: patient identifier, test date with duration, test type, test object and result. Each
 * segment is added only when its text is not blank. The tagSeparator variable holds the prefix for
 * the next segment. It starts empty so the first segment has no leading separator, and becomes " -
 * " after each segment. Inside a segment, " " separates the label from its value. The test name
 * and result-text services are resolved once, in the constructor, through the type resolver under
 * the ComponentTrackingSystemEsp key. The other services are injected and null-checked.
 */
using System;
using System.Text;
using PATH.DataExchange.PRISARIA.England.Contracts.Services;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.Extensions.Contracts.Services;
using static QuareVel.FieldLabelResources;
using QuareVel.IoC.Contracts.Services;
using static QuareVel.Signatures;

namespace PATH.DataExchange.PRISARIA.England.Services
{
    internal class S4HPatientSummaryProviderService : IProvideS4HPatientSummary
    {
        private readonly QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest.IProvideAudiologyTestNameService _audiologyTestNameService;
        private readonly IProvideTestDateInformationProviderService _testDateTimeService;
        private readonly QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest.IProvideAudiologyTestResultTextService _commonTestResultTextService;
        private readonly IProvideAudiologyTestObjectNameService _audiologyTestObjectNameService;
        private readonly IProvideStringBuilderExtensionsService _stringBuilderService;

        #region Constructors

        public S4HPatientSummaryProviderService(
            ITypeResolverService typeResolverService,
            IProvideAudiologyTestObjectNameService audiologyTestObjectNameService,
            QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest.IProvideTestDateInformationProviderService testDateTimeService,
            IProvideStringBuilderExtensionsService stringBuilderService)
        {
            _audiologyTestObjectNameService = audiologyTestObjectNameService ?? throw new ArgumentNullException(nameof(audiologyTestObjectNameService));
            _testDateTimeService = testDateTimeService ?? throw new ArgumentNullException(nameof(testDateTimeService));
            _stringBuilderService = stringBuilderService ?? throw new ArgumentNullException(nameof(stringBuilderService));
            // ResolveOrFactoryDefault is asked for the ComponentTrackingSystemEsp registration of
            // each service. The two resolved services are then used for every summary.
            _audiologyTestNameService = typeResolverService.ResolveOrFactoryDefault<IProvideAudiologyTestNameService>(ComponentTrackingSystemEsp);
            _commonTestResultTextService = typeResolverService.ResolveOrFactoryDefault<IProvideAudiologyTestResultTextService>(ComponentTrackingSystemEsp);
        }

        #endregion

        #region IProvideS4HPatientSummary Members

        /// <summary>
        /// Returns an empty string when none of the parts are available. Every append goes through
        /// AppendWithPrefix, with the current separator passed as the prefix.
        /// </summary>
        public string GetPatientAndTestSummary(Services.Export.LocalExportPatientCandidate localExportPatient, AudiologyTestInformation localTest)
        {
            var patientAndTestSummary = new StringBuilder();
            var tagSeparator = string.Empty;
            const string tagSeparatorStrip = " - ";
            const string tagSeparatorSpace = " ";

            //Patient Id
            if (!string.IsNullOrWhiteSpace(localExportPatient.PatientRecordNumber))
            {
                // PatientRecordNumber is preferred over HospitalId, and only one of them is
                // written. If both are blank, no patient segment appears and the next segment
                // still starts with the empty prefix.
                _stringBuilderService.AppendWithPrefix(patientAndTestSummary, tagSeparator, $"{PatientField_PatientRecordNumber}: {localExportPatient.PatientRecordNumber}");
                tagSeparator = tagSeparatorStrip;
            }
            else if (!string.IsNullOrWhiteSpace(localExportPatient.HospitalId))
            {
                _stringBuilderService.AppendWithPrefix(patientAndTestSummary, tagSeparator, $"{PatientField_HospitalId}: {localExportPatient.HospitalId}");
                tagSeparator = tagSeparatorStrip;
            }

            //Test summary
            var localTestTypeName = _audiologyTestNameService.GetTestName((int)localTest.TestType, localTest.TestTypeSignature, localTest.TestName);
            // The left-ear result is used first, then the right-ear result, then the enum's
            // default value when both are null. A test result text is therefore always requested,
            // even when neither ear has a result.
            var localTestResult = _commonTestResultTextService.Get(localTest.ELeftEarTestResult ?? localTest.ERightEarTestResult ?? default, null);
            var localTestObjectName = _audiologyTestObjectNameService.GetTestObjectName((int)localTest.TestObject, null);

            var localTestDateValueText = string.Empty;
            // A start date is produced only when TestDate is not default and a duration exists.
            // GetTestStartDate takes both values.
            if (localTest.TestDate != default)
            {
                if (localTest.Duration.HasValue)
                {
                    localTestDateValueText = _testDateTimeService.GetTestStartDate(localTest.TestDate, localTest.Duration.Value);
                }
            }

            var localtesDurationValueText = string.Empty;
            if (localTest.Duration.HasValue)
            {
                localtesDurationValueText = _testDateTimeService.GetTestDuration(localTest.Duration.Value);
            }

            // The date segment is written as the label, then a space and the date text. The
            // duration is appended with a fixed " - " prefix. A duration without a date is never
            // written, even though its text was computed above.
            if (!string.IsNullOrWhiteSpace(localTestDateValueText))
            {
                _stringBuilderService.AppendWithPrefix(patientAndTestSummary, tagSeparator, $"{AudiologyTestField_TestDate}:");
                tagSeparator = tagSeparatorSpace;
                _stringBuilderService.AppendWithPrefix(patientAndTestSummary, tagSeparator, localTestDateValueText);

                if (!string.IsNullOrWhiteSpace(localtesDurationValueText))
                {
                    _stringBuilderService.AppendWithPrefix(patientAndTestSummary, tagSeparatorStrip, localtesDurationValueText);
                }

                // The separator is reset to " - " after the date segment, so the next segment is
                // joined the same way as after the patient id.
                tagSeparator = tagSeparatorStrip;
            }

            //Test Type
            if (!string.IsNullOrWhiteSpace(localTestTypeName))
            {
                _stringBuilderService.AppendWithPrefix(patientAndTestSummary, tagSeparator, $"{AudiologyTestField_TestType}:");
                tagSeparator = tagSeparatorSpace;
                _stringBuilderService.AppendWithPrefix(patientAndTestSummary, tagSeparator, localTestTypeName);

                tagSeparator = tagSeparatorStrip;
            }

            //Test Object
            if (!string.IsNullOrWhiteSpace(localTestObjectName))
            {
                // The test object segment uses the basic report's ear column label.
                _stringBuilderService.AppendWithPrefix(patientAndTestSummary, tagSeparator, $"{QuareVel.FieldLabelResources.SinglePatientScreeningResultBasicReport_Ear_Column_Label}:");
                tagSeparator = tagSeparatorSpace;
                _stringBuilderService.AppendWithPrefix(patientAndTestSummary, tagSeparator, localTestObjectName);

                tagSeparator = tagSeparatorStrip;
            }

            //Test Refer
            if (!string.IsNullOrWhiteSpace(localTestResult))
            {
                // The result comes last. The separator is not reset afterwards because nothing
                // else is appended.
                _stringBuilderService.AppendWithPrefix(patientAndTestSummary, tagSeparator, $"{QuareVel.FieldLabelResources.SinglePatientScreeningResultBasicReport_Result_Column_Label}:");
                tagSeparator = tagSeparatorSpace;
                _stringBuilderService.AppendWithPrefix(patientAndTestSummary, tagSeparator, localTestResult);
            }

            return patientAndTestSummary.ToString();
        }

        #endregion


    }
}
