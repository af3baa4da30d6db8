/*
 * Stores a free tag inside a data-store transaction, in a blocking and an awaitable form. Both
 * methods fetch the patient-and-tests store from the factory, start a transaction, hand the tag to
 * the data access service, and let a finally block commit or roll back according to a local
 * success flag. A data store exception is logged and turned into a failed result carrying a
 * save-failure message id. Any other exception is logged and rethrown, after which the transaction
 * is rolled back. The tag is checked only for null.
 */
using QuareVel.DataAccessLayer.Contracts.TagManagement.Services.FreeTags;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement;
using QuareVel.TagManagement.Contracts.Services.FreeTags;
using QuareVel.TagManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.TagManagement.Services.FreeTags;

internal class AddFreeTagsService : IAddFreeTagsService
{

    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IAddFreeTagDataAccessService _addFreeTagDataAccessService;

    public AddFreeTagsService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        IAddFreeTagDataAccessService addFreeTagDataAccessService)
    {

        // The log factory is only used to create the logger at the end of the constructor, so it
        // is checked here rather than stored.
        if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _addFreeTagDataAccessService = addFreeTagDataAccessService ?? throw new ArgumentNullException(nameof(addFreeTagDataAccessService));
        _logger = logFactoryService.Create(Constants.LoggerName);

    }

    public DtoBusinessEntity Add(FreeTag freeTag)
    {

        if (freeTag is null)
            throw new ArgumentNullException(nameof(freeTag));

        // The store is fetched per call, and the same object starts the transaction and later
        // commits or rolls it back.
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
        // Starting at false means every path that does not reach the success assignment ends in a
        // rollback.
        var isOperationSuccessful = false;
        try
        {

            databaseStoreService.StartTransaction();
            _addFreeTagDataAccessService.Add(freeTag);

            // Set only after the data access call returns without throwing; setting it before the
            // call would commit a failed insert.
            isOperationSuccessful = true;

            // The result object is built before the finally block runs, so an exception thrown by
            // Commit propagates in place of this success result.
            return new DtoBusinessEntity(true);

        }
        catch (DataStoreException dataStoreEx)
        {

            _logger.Error(dataStoreEx, $"Data store failure while storing free tag with ID {freeTag.Id} (sync).");

            isOperationSuccessful = false;

            // Data store failures reach the caller as a failed result rather than an exception;
            // the finally block still rolls back.
            return new DtoBusinessEntity(false, PatientManagementMessageIds.DataStoreSaveFailure);

        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Failure while storing free tag with ID {freeTag.Id} (sync).");

            isOperationSuccessful = false;

            // The bare throw keeps the original stack trace; the rollback in finally runs as the
            // exception leaves the method.
            throw;

        }
        finally
        {

            if (isOperationSuccessful)
                databaseStoreService.Commit();
            else
                databaseStoreService.Rollback();

        }

    }

    /// <summary>
    /// Same flow as Add with the data access call awaited, so commit or rollback follow its real
    /// outcome; a cancellation exception from the token is not a DataStoreException, so it is
    /// logged and rethrown after rollback.
    /// </summary>
    public async Task<DtoBusinessEntity> AddAsync(FreeTag freeTag, CancellationToken cancellationToken)
    {

        if (freeTag is null)
            throw new ArgumentNullException(nameof(freeTag));

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
        var isOperationSuccessful = false;
        try
        {

            databaseStoreService.StartTransaction();
            await _addFreeTagDataAccessService.AddAsync(freeTag, cancellationToken);

            isOperationSuccessful = true;

            return new DtoBusinessEntity(true);

        }
        catch (DataStoreException dataStoreEx)
        {

            _logger.Error(dataStoreEx, $"Data store failure while storing free tag with ID {freeTag.Id} (sync).");

            isOperationSuccessful = false;

            return new DtoBusinessEntity(false, PatientManagementMessageIds.DataStoreSaveFailure);

        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Failure while storing free tag with ID {freeTag.Id} (sync).");

            isOperationSuccessful = false;

            throw;

        }
        finally
        {

            if (isOperationSuccessful)
                databaseStoreService.Commit();
            else
                databaseStoreService.Rollback();

        }

    }

}
