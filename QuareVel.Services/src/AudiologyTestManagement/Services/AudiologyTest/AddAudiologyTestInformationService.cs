/*
 * Saves one audiology test record inside a transaction on the patient-and-tests data store. Add
 * and AddAsync follow the same steps: reject a null record, fetch the store from the factory,
 * start a transaction, hand the record to the data access service, then commit. A
 * DataStoreException is rolled back, logged and turned into a failed DtoBusinessEntity carrying
 * the DataStoreSaveFailure message id. Any other exception is rolled back, logged and rethrown.
 */
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.AudiologyTestManagement.Services.AudiologyTest;

/// <inheritdoc cref="IAddAudiologyTestInformationService" />
internal class AddAudiologyTestInformationService : IAddAudiologyTestInformationService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    private readonly IAddAudiologyTestInformationDataAccessService
        _addAudiologyTestInformationService;

    /// <summary>
    /// logFactoryService is null-checked on its own because it is not stored; it is only used to
    /// create the logger once the other arguments are checked.
    /// </summary>
    public AddAudiologyTestInformationService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        IAddAudiologyTestInformationDataAccessService addAudiologyTestInformationService)
    {
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ??
                                   throw new ArgumentNullException(nameof(dataStoreFactoryService));

        _addAudiologyTestInformationService = addAudiologyTestInformationService ??
                                  throw new ArgumentNullException(nameof(addAudiologyTestInformationService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <inheritdoc />
    public DtoBusinessEntity Add(AudiologyTestInformation audiologyTestInformation)
    {
        if (audiologyTestInformation is null)
        {
            throw new ArgumentNullException(nameof(audiologyTestInformation));
        }

        // The store is looked up per call by its registration key rather than kept in a field, so
        // each save works on whatever instance the factory returns at that moment.
        var dataStore = _dataStoreFactoryService.Get<IProvideDataStoreService>(
            DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            // Commit is reached only if the data access Add returns normally; any exception thrown
            // before it skips straight to a catch that rolls back.
            dataStore.StartTransaction();
            _addAudiologyTestInformationService.Add(audiologyTestInformation);
            dataStore.Commit();
        }
        catch (DataStoreException ex)
        {
            // Data store failures become a result, not an exception, so callers must check the
            // success flag of the returned entity.
            dataStore.Rollback();
            _logger.Error(ex,
                $"Data store failure while saving audiology test with ID \"{audiologyTestInformation.Id}\".");

            return new DtoBusinessEntity(false,
                AudiologyTestInformationManagementMessageIds.DataStoreSaveFailure);
        }
        catch (Exception ex)
        {
            dataStore.Rollback();
            _logger.Error(ex, $"Failure while saving audiology test with ID \"{audiologyTestInformation.Id}\".");

            // A bare throw keeps the original stack trace after the rollback and log entry.
            throw;
        }

        return new DtoBusinessEntity(true);
    }

    /// <inheritdoc />
    public async Task<DtoBusinessEntity> AddAsync(AudiologyTestInformation audiologyTestInformation,
        CancellationToken cancellationToken)
    {
        if (audiologyTestInformation is null)
        {
            throw new ArgumentNullException(nameof(audiologyTestInformation));
        }

        var databaseStoreService =
            _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices
                .DataStorePatientAndTests);

        try
        {
            databaseStoreService.StartTransaction();
            // The token only reaches the data access call. If that call throws
            // OperationCanceledException, it falls into the general catch, which rolls back and
            // rethrows.
            await _addAudiologyTestInformationService.AddAsync(audiologyTestInformation, cancellationToken);
            databaseStoreService.Commit();
        }
        catch (DataStoreException ex)
        {
            databaseStoreService.Rollback();
            _logger.Error(ex,
                $"Data store failure while saving audiology test with ID \"{audiologyTestInformation.Id}\" (async).");

            return new DtoBusinessEntity(false,
                AudiologyTestInformationManagementMessageIds.DataStoreSaveFailure);
        }
        catch (Exception ex)
        {
            databaseStoreService.Rollback();
            _logger.Error(ex, $"Failure while saving audiology test with ID \"{audiologyTestInformation.Id}\" (async).");

            throw;
        }

        return new DtoBusinessEntity(true);
    }
}
