/*
 * Async-only contract that evaluates an imported IDataExchangeResultSet alongside an IClient and
 * reports through a DtoBusinessEntity.
 */
using QuareVel.Dto;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.InstrumentManagement.Contracts.Model;

namespace QuareVel.PatientManagement.Contracts.Services.WorkLists;

public interface IEvaluateDeviceImportWorkListService
{
    Task<DtoBusinessEntity> EvaluateAsync(
        IDataExchangeResultSet dataExchangeResultSet,
        IClient client,
        CancellationToken cancellationToken);
}
