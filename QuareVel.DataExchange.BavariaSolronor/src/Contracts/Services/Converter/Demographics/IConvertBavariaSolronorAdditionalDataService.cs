/*
 * Declares how one exported patient's data becomes the AdditionalDataType record of the export
 * XML.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Demographics
{
    using global::QuareVel.DataExchange.BavariaSolronor.Model;
    using global::QuareVel.Dto.DataExchange;

    internal interface IConvertBavariaSolronorAdditionalDataService
    {
        public AdditionalDataType Convert(DtoExportPatientData exportPatient);
    }
}
