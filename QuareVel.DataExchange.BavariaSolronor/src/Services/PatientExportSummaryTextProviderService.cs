/*
 * Maps a patient export summary value to a short display text made of an ear's test-object name
 * and a localized status. Get handles four values, screening missing or waiting for screening for
 * the left or right ear, and takes the ear name from the injected name service.
 */
using System;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services;
using QuareVel.DataExchange.BavariaSolronor.Model;
using QuareVel.DataExchange.BavariaSolronor.Resources;

namespace QuareVel.DataExchange.BavariaSolronor.Services
{
    internal class PatientExportSummaryTextProviderService
        : IProvidePatientExportSummaryText
    {
        private readonly IProvideAudiologyTestObjectNameService _testObjectNameService;

        public PatientExportSummaryTextProviderService(
            IProvideAudiologyTestObjectNameService testObjectNameService
        )
        {
            _testObjectNameService = testObjectNameService ?? throw new ArgumentNullException(nameof(testObjectNameService));
        }

        public string Get(PatientExportSummary patientExportSummary)
        {
            // The switch matches exact values only, so a summary carrying several flags at once
            // matches none of the cases.
            switch (patientExportSummary)
            {
                case PatientExportSummary.PatientScreeningLeftEarMissing:
                    // For a missing left-ear screening the text is the left-ear name, a space, a
                    // hyphen and a space, then the screening-missing resource string.
                    return _testObjectNameService.GetTestObjectName(TestObject.LeftEar) + " - " +
                           StringResources.PatientExportSummary_ScreeningMissing;

                case PatientExportSummary.PatientScreeningRightEarMissing:
                    return _testObjectNameService.GetTestObjectName(TestObject.RightEar) + " - " +
                           StringResources.PatientExportSummary_ScreeningMissing;

                case PatientExportSummary.PatientWaitingForLeftEarScreening:
                    return _testObjectNameService.GetTestObjectName(TestObject.LeftEar) + " - " +
                           StringResources.PatientExportSummary_WaitingForScreening;

                case PatientExportSummary.PatientWaitingForRightEarScreening:
                    return _testObjectNameService.GetTestObjectName(TestObject.RightEar) + " - " +
                           StringResources.PatientExportSummary_WaitingForScreening;
            }

            // Every other value, including combined flags, yields an empty string rather than an
            // exception.
            return string.Empty;
        }
    }
}
