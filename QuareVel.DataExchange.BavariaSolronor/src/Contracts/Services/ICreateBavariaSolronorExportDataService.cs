/*
 * Builds the export data object for a whole run from the run context and the sequence of exported
 * patients.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services
{
    using System.Collections.Generic;
    using global::QuareVel.DataExchange.BavariaSolronor.Model;
    using global::QuareVel.Dto.DataExchange;

    internal interface ICreateBavariaSolronorExportDataService
    {
        /// <summary>
        /// The full name ties the result to the Model namespace's DtoExportData, whatever the
        /// imported Dto namespace also contains.
        /// </summary>
        global::QuareVel.DataExchange.BavariaSolronor.Model.DtoExportData Create(Contracts.Model.ISolronorDataExchangeContext dataExchangeContext, IEnumerable<DtoExportPatientData> patientData);
    }
}
