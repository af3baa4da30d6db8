using System.Data;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.AdoNetCore.Contracts.Services.Templates;
using QuareVel.DataStore.Contracts.Services;

namespace QuareVel.AdoNetCore.Contracts.Services.DataStore;

/// <summary>
/// A data store backed by a relational database; the connection and transaction exist between
/// Start or StartTransaction and the matching Commit or Rollback.
/// </summary>
public interface IProvideDatabaseDataStoreService : IProvideDataStoreService
{
    IDbConnection GetDbConnection();

    IDbTransaction? GetDbTransaction();

    /// <summary>
    /// Gives the command the open transaction, or else the open connection.
    /// </summary>
    void AssignTransactionOrConnection(IDbCommand dbCommand);

    IDataAdapter CreateDataAdapter(IDbCommand dbCommand);

    IDataReader CreateDataReader(IDbCommand dbCommand);

    Task<IDataReader> GetDataReaderServiceAsync(IDbCommand dbCommand, CancellationToken cancellationToken);

    System.Data.DataSet CreateDataSet(IDbCommand dbCommand);

    Task<System.Data.DataSet> CreateDataSetAsync(IDbCommand dbCommand, CancellationToken cancellationToken);

    ICreateDbCommandService GetDbCommandCreationService();

    ICreateDbCommandParameterService GetDbCommandParameterService();

    IAddDefaultCommandParametersService GetAddDefaultCommandParametersService();

    IExecuteDbCommandService GetDbCommandExecutionService();

    IProvideEntitiesService<T> GetEntitiesProviderService<T>() where T : class, new();

    IProvideSimpleEntitiesService<T> GetSimpleEntitiesProviderService<T>() where T : new();

    IProvideHashSetService<T> GetHashsetProviderService<T>() where T : new();

    IProvideSqlStatementTemplateService GetSqlStatementTemplateService();

    IProvideDataManipulationCommandService<T> GetDataManipulationService<T>();
}
