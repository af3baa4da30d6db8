/*
 * Builds the test section of one patient's record for one test group from that patient's audiology
 * test information.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Tests
{
    using System;
    using System.Collections.Generic;
    using global::QuareVel.AudiologyTestManagement.Model;
    using global::QuareVel.DataExchange.BavariaSolronor.Contracts.Model;
    using global::QuareVel.DataExchange.BavariaSolronor.Model;

    internal interface IConvertBavariaSolronorMedicalRecordsPatientTestRecordTestService
    {
        /// <summary>
        /// The missed-screening dates are separate per ear and each may be null, so one ear can
        /// carry a missed date while the other carries none.
        /// </summary>
        MedicalRecordsPatientTestRecordTest ConvertToSolronorTest(
            ISolronorDataExchangeContext dataExchangeContext,
            Guid patientId,
            Guid testGroupId,
            IEnumerable<AudiologyTestInformation> audiologyTestInformationList,
            DateTime? leftEarScreeningMissedDate,
            DateTime? rightEarScreeningMissedDate);
    }
}
