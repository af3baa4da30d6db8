/*
 * Deletes stored resource sets, either all cultures of a resource name or a single culture, in
 * synchronous and asynchronous forms that follow one pattern. Each method fetches a data store
 * from the factory, opens a transaction on it and then calls the data access service, which is
 * expected to work inside that transaction. A boolean flag, cleared only by the catch blocks,
 * decides in the finally block whether the store commits or rolls back. Data store failures are
 * returned as a (false, message id) result, and any other exception is logged and rethrown.
 */
using QuareVel.DataAccessLayer.Contracts.ResourceManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.ResourceManagement.Model;
using System.Globalization;

namespace QuareVel.ResourceManagement.Services;

/// <summary>
/// Class for deleting a resource set.
/// </summary>
internal class DeleteResourceSetService : IDeleteResourceSetService
{
    /// <summary>
    /// Created in the constructor under Constants.LoggerName and used only for unexpected
    /// exceptions, not for data store failures.
    /// </summary>
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IDeleteResourceSetDataAccessService _deleteResourceSetDataAccessService;

    /// <summary>
    /// Constructor for IoC.
    /// </summary>
    /// <param name="logFactoryService">Service for providing loggers.</param>
    /// <param name="deleteResourceSetDataAccessService">Service for deleting resources by name.</param>
    /// <param name="dataStoreFactoryService">Service for providing data stores.</param>
    /// <exception cref="ArgumentNullException">Thrown if one of the parameters is null.</exception>
    public DeleteResourceSetService(ILogFactoryService logFactoryService,
                                    IProvideDataStoreFactoryService dataStoreFactoryService,
                                    IDeleteResourceSetDataAccessService deleteResourceSetDataAccessService)
    {
        // The log factory is needed only to create the logger, so it is checked here but not
        // stored.
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _deleteResourceSetDataAccessService = deleteResourceSetDataAccessService ?? throw new ArgumentNullException(nameof(deleteResourceSetDataAccessService));
        
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <inheritdoc />
    public (bool, Guid?) DeleteResourceSetAllCultures(string resourceName)
    {
        // An empty name is rejected before any data store is fetched or transaction opened, so
        // there is nothing to roll back.
        if (resourceName == string.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(resourceName));
        }

        // The store is fetched on each call by this configuration key, so each call runs its own
        // transaction on whatever store the factory returns.
        var dataStore = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
        // Stays true unless a catch block clears it, and the finally block reads it after the
        // return value has been set.
        var operationSuccessfully = true;

        try
        {
            dataStore.StartTransaction();
            // Runs inside the transaction opened above, and nothing is persisted until Commit runs
            // in the finally block.
            _deleteResourceSetDataAccessService.DeleteResource(resourceName);

            // A null message id means success. The finally block commits before the caller gets
            // this tuple, and an exception from Commit would replace it.
            return (true, null);
        }
        catch (DataStoreException)
        {
            // Data store failures become a result rather than an exception and are not logged.
            operationSuccessfully = false;

            dataStore.Rollback();

            // Callers use this id to report a general database failure.
            return (false, ResourceSetManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception e)
        {
            // Clearing the flag makes the finally block roll back before the exception leaves the
            // method.
            operationSuccessfully = false;

            _logger.Error(e, $"Failure while deleting resource set with resource name: {resourceName}.");

            // A bare throw keeps the original stack trace for the caller.
            throw;
        }
        finally
        {
            if (!operationSuccessfully)
            {
                dataStore.Rollback();
            }
            else
            {
                dataStore.Commit();
            }
        }
    }

    /// <inheritdoc />
    public async Task<(bool, Guid?)> DeleteResourceSetAllCulturesAsync(string resourceName, CancellationToken cancellationToken)
    {
        if (resourceName == string.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(resourceName));
        }

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
        var isOperationSuccessfully = true;

        try
        {
            databaseStoreService.StartTransaction();

            // The call is awaited inside try, so a faulted task reaches the catch blocks and the
            // finally block runs only after the delete has finished.
            await _deleteResourceSetDataAccessService.DeleteResourceAsync(resourceName, cancellationToken);

            return (true, null);
        }
        catch (DataStoreException)
        {
            isOperationSuccessfully = false;
            databaseStoreService.Rollback();

            // The same message id as the synchronous form, so callers can treat both forms alike.
            return (false, ResourceSetManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception e)
        {
            isOperationSuccessfully = false;

            _logger.Error(e, $"Failure while deleting resource set with resource name: {resourceName}.");

            throw;
        }
        finally
        {
            if (!isOperationSuccessfully)
            {
                databaseStoreService.Rollback();
            }
            else
            {
                databaseStoreService.Commit();
            }
        }
    }

    /// <inheritdoc />
    public (bool, Guid?) DeleteResourceSetByCulture(string resourceName, CultureInfo cultureInfo)
    {
        if (resourceName == string.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(resourceName));
        }

        // A null culture is reported as ArgumentOutOfRangeException, like the empty name.
        if (cultureInfo == null)
        {
            throw new ArgumentOutOfRangeException(nameof(cultureInfo));
        }

        var dataStore = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
        var operationSuccessfully = true;

        try
        {
            dataStore.StartTransaction();
            // Only the culture name, for example "de-DE", reaches the data access layer, which
            // limits the delete to that culture of the resource.
            _deleteResourceSetDataAccessService.DeleteResourceByCulture(resourceName, cultureInfo.Name);

            return (true, null);
        }
        catch (DataStoreException)
        {
            // For this method the rollback after a data store failure happens only in the finally
            // block, through this flag.
            operationSuccessfully = false;

            return (false, ResourceSetManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception e)
        {
            operationSuccessfully = false;

            // The log text includes both the resource name and the culture name, so the failing
            // pair can be identified.
            _logger.Error(e, $"Failure while deleting resource set with resource name \"{resourceName}\" and culture \"{cultureInfo.Name}\".");

            throw;
        }
        finally
        {
            if (!operationSuccessfully)
            {
                dataStore.Rollback();
            }
            else
            {
                dataStore.Commit();
            }
        }
    }

    /// <inheritdoc />
    public async Task<(bool, Guid?)> DeleteResourceSetByCultureAsync(string resourceName, CultureInfo cultureInfo, CancellationToken cancellationToken)
    {
        if (resourceName == string.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(resourceName));
        }

        if (cultureInfo == null)
        {
            throw new ArgumentOutOfRangeException(nameof(cultureInfo));
        }

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
        var isOperationSuccessfully = true;

        try
        {
            databaseStoreService.StartTransaction();
            // Awaited inside try so that its failures are handled by the catch blocks below.
            await _deleteResourceSetDataAccessService.DeleteResourceByCultureAsync(resourceName, cultureInfo.Name, cancellationToken);

            return (true, null);
        }
        catch (DataStoreException)
        {
            isOperationSuccessfully = false;

            return (false, ResourceSetManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception e)
        {
            isOperationSuccessfully = false;

            // The "(async)" suffix tells this log entry apart from the synchronous variant.
            _logger.Error(e, $"Failure while deleting resource set with resource name \"{resourceName}\" and culture \"{cultureInfo.Name}\" (async).");

            throw;
        }
        finally
        {
            if (!isOperationSuccessfully)
            {
                databaseStoreService.Rollback();
            }
            else
            {
                databaseStoreService.Commit();
            }
        }
    }
}
