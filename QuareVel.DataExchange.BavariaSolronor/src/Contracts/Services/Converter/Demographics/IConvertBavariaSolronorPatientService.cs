/*
 * Builds the whole patient section of a test record, MedicalRecordsPatientTestRecordPatient, from
 * one exported patient's data.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Demographics
{
    using global::QuareVel.DataExchange.BavariaSolronor.Model;
    using global::QuareVel.Dto.DataExchange;

    internal interface IConvertBavariaSolronorPatientService
    {
        public MedicalRecordsPatientTestRecordPatient Convert(DtoExportPatientData patient);
    }
}
