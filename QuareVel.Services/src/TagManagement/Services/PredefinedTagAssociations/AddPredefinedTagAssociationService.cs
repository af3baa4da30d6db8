/*
 * Adds one predefined tag association through the data access layer inside a transaction on the
 * patient-and-test data store, in sync and async forms. Each call fetches the store from the
 * factory, starts a transaction and calls data access. A finally block then commits or rolls back
 * according to a success flag. A DataStoreException becomes a failed DtoBusinessEntity carrying
 * the general database failure message ID, while any other exception is logged and rethrown.
 */
using QuareVel.DataAccessLayer.Contracts.TagManagement.Services.PredefinedTagAssociations;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Logger.Contracts.Services;
using QuareVel.TagManagement.Contracts.Services.PredefinedTagAssociations;
using QuareVel.TagManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.TagManagement.Services.PredefinedTagAssociations;

/// <summary>
/// Stores one predefined tag association in its own transaction on the patient-and-test store.
/// </summary>
internal class AddPredefinedTagAssociationService : IAddPredefinedTagAssociationService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IAddPredefinedTagAssociationDataAccessService _addPredefinedTagAssociationDataAccessService;

    public AddPredefinedTagAssociationService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        IAddPredefinedTagAssociationDataAccessService addPredefinedTagDataAccessService)
    {

        // The log factory is checked separately because only the logger it creates is kept, not
        // the factory itself.
        if (logFactoryService is null)
            throw new ArgumentNullException(nameof(logFactoryService));

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _addPredefinedTagAssociationDataAccessService = addPredefinedTagDataAccessService ?? throw new ArgumentNullException(nameof(addPredefinedTagDataAccessService));
        _logger = logFactoryService.Create(Constants.LoggerName);

    }

    /// <summary>
    /// A data store failure is returned as a failed result rather than thrown; any other exception
    /// is logged and rethrown.
    /// </summary>
    public DtoBusinessEntity Add(PredefinedTagAssociation predefinedTagAssociation)
    {

        // A null association throws before any store is fetched or transaction started, so there
        // is nothing to roll back.
        if (predefinedTagAssociation is null)
            throw new ArgumentNullException(nameof(predefinedTagAssociation));

        // The store is fetched outside the try, so an exception from the factory skips both catch
        // blocks and the finally.
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
        // Starts true and is cleared on any exception, so the finally rolls back on failure
        // and commits only on success.
        var isSuccessfully = true;
        try
        {

            databaseStoreService.StartTransaction();
            _addPredefinedTagAssociationDataAccessService.Add(predefinedTagAssociation);

            // The result is built before the finally runs, so the commit happens after the return
            // value is fixed. An exception thrown by Commit is not caught by the catch blocks
            // above and reaches the caller instead of this result.
            return new DtoBusinessEntity(true);

        }
        catch (DataStoreException)
        {

            isSuccessfully = false;
            return new DtoBusinessEntity(false, TagManagementMessageIds.GeneralDatabaseFailure);

        }
        catch (Exception ex)
        {

            isSuccessfully = false;
            _logger.Error(ex, "Failure while adding predefined tag association.");
            throw;

        }
        finally
        {

            if (isSuccessfully)
                databaseStoreService.Commit();
            else
                databaseStoreService.Rollback();

        }

    }

    /// <summary>
    /// Same transaction and error handling as Add, awaiting the data access call.
    /// </summary>
    public async Task<DtoBusinessEntity> AddAsync(PredefinedTagAssociation predefinedTagAssociation, CancellationToken cancellationToken)
    {

        if (predefinedTagAssociation is null)
            throw new ArgumentNullException(nameof(predefinedTagAssociation));

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
        var isSuccessfully = true;
        try
        {

            databaseStoreService.StartTransaction();
            // If the awaited call throws because the token was cancelled, that exception is not a
            // DataStoreException. It is therefore logged and rethrown, and the finally rolls the
            // transaction back.
            await _addPredefinedTagAssociationDataAccessService.AddAsync(predefinedTagAssociation, cancellationToken);

            return new DtoBusinessEntity(true);

        }
        catch (DataStoreException)
        {

            isSuccessfully = false;
            return new DtoBusinessEntity(false, TagManagementMessageIds.GeneralDatabaseFailure);

        }
        catch (Exception ex)
        {

            isSuccessfully = false;
            _logger.Error(ex, "Failure while adding predefined tag association (async).");
            throw;

        }
        finally
        {

            if (isSuccessfully)
                databaseStoreService.Commit();
            else
                databaseStoreService.Rollback();

        }

    }

}
