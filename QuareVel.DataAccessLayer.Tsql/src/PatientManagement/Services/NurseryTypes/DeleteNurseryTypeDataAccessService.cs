using System;
using System.Data;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.NurseryTypes;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.NurseryTypes;

/// <summary>
///     Represents a service to delete an existing <see cref="NurseryType"/> in a repository.
/// </summary>
internal class DeleteNurseryTypeDataAccessService : IDeleteNurseryTypeDataAccessService
{
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ILogger _logger;

    /// <summary>
    ///     Initializes a new instance of the <see cref="DeleteNurseryTypeDataAccessService"/> class.
    /// </summary>
    /// <param name="logFactoryService">
    /// Instance of type <see cref="ILogFactoryService" /> to create loggers for different platforms
    /// for the application globally.
    /// </param>
    /// <param name="dataStoreFactoryService">
    /// Instance of type <see cref="IProvideDataStoreFactoryService"/> to provide a repository service.<br />
    /// If the parameter is <b>null</b> an <seealso cref="ArgumentNullException" /> will be thrown.
    /// </param>
    public DeleteNurseryTypeDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Deletes the nursery type from the repository.
    /// </summary>
    /// <param name="nurseryTypeId">
    /// ID of type <see cref="Guid"/> of the nursery type.
    /// </param>
    public void Delete(Guid nurseryTypeId)
    {
        // The data store is obtained outside the try block, so start-up failures are not logged by
        // this method.
        IProvideDatabaseDataStoreService dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            IDbCommand dbCommand = GetDbCommand(dataStoreService, nurseryTypeId);
            // The affected row count is ignored, so deleting an Id that does not exist completes
            // without error.
            dataStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dbCommand);
        }
        catch (Exception e)
        {
            _logger.Error(e, $"Failure while deleting nursery type with ID \"{nurseryTypeId}\".");
            throw;
        }
    }

    /// <summary>
    /// Deletes the nursery type from the repository.
    /// </summary>
    /// <param name="nurseryTypeId">
    /// ID of type <see cref="Guid"/> of the nursery type.
    /// </param>
    /// <param name="cancellationToken">
    ///     Instance of <see cref="CancellationToken"/> to finish the task.
    /// </param>
    public async Task DeleteAsync(Guid nurseryTypeId, CancellationToken cancellationToken)
    {
        IProvideDatabaseDataStoreService dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            IDbCommand dbCommand = GetDbCommand(dataStoreService, nurseryTypeId);
            // As in Delete, a missing record is not reported; only command failures are logged and
            // rethrown.
            await dataStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dbCommand, cancellationToken);
        }
        catch (Exception e)
        {
            _logger.Error(e, $"Failure while deleting nursery type with ID \"{nurseryTypeId}\" (async).");
            throw;
        }
    }

    private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid nurseryTypeId)
    {
        if (databaseStoreService == null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }

        IProvideDataManipulationCommandService<NurseryType> dmlCommandService = databaseStoreService.GetDataManipulationService<NurseryType>();
        // The only condition is the Id, so at most the records with that Id are removed.
        IDbCommand dbCommand = dmlCommandService.UseAllColumns()
                                                .WhereColumnValue(nt => nt.Id, nurseryTypeId)
                                                .GetDeleteCommand(databaseStoreService);

        return dbCommand;
    }
}
