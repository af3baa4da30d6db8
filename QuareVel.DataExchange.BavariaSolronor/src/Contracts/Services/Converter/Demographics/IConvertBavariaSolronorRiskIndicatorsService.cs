/*
 * Converts a patient's risk indicators as one set rather than one at a time.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Demographics
{
    using System.Collections.Generic;
    using global::QuareVel.DataExchange.BavariaSolronor.Model;
    using global::QuareVel.RiskIndicatorManagement.Model;

    internal interface IConvertBavariaSolronorRiskIndicatorsService
    {
        /// <summary>
        /// Returns the converted entries together with one presence value for the whole set; these
        /// correspond to the RiskFactor and RiskFactorsPresence members of the patient record.
        /// </summary>
        public (IEnumerable<MedicalRecordsPatientTestRecordPatientRiskFactor> medicalRecordsRiskFactors, RiskFactorsPresenceValueType riskFactorsPresence) Convert(IEnumerable<PatientRiskIndicator> patientRiskIndicators);
    }
}
