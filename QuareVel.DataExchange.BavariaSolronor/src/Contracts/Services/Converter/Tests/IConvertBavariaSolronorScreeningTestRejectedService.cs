/*
 * Produces a whole test section rather than a single measurement.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Tests
{
    using System;
    using global::QuareVel.DataExchange.BavariaSolronor.Model;
    using global::QuareVel.Dto.DataExchange;

    internal interface IConvertBavariaSolronorScreeningTestRejectedService
    {
        /// <summary>
        /// Takes the patient's data, a caller-supplied unique test id, a test group id and the
        /// clinic number as an int.
        /// </summary>
        public MedicalRecordsPatientTestRecordTest Convert(
            DtoExportPatientData patientData,
            Guid singleUniqueTestId,
            Guid testGroupId,
            int clinicNumber);
    }
}
