/*
 * Serializes the MedicalRecords root object into bytes, with the run context also passed to the
 * serializer.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Xml
{
    using global::QuareVel.DataExchange.BavariaSolronor.Contracts.Model;
    using global::QuareVel.DataExchange.BavariaSolronor.Model;

    internal interface ISerializeBavariaSolronorExportDataService
    {
        public byte[] Serialize(ISolronorDataExchangeContext dataExchangeContext, MedicalRecords bavariaSolronorExportRecords);
    }
}
