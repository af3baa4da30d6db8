/*
 * Builds the DemographicDataType part of the export from one exported patient's data.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Demographics
{
    using global::QuareVel.DataExchange.BavariaSolronor.Model;
    using global::QuareVel.Dto.DataExchange;

    internal interface IConvertDemographicDataTypeService
    {
        public DemographicDataType Convert(DtoExportPatientData exportPatient);
    }
}
