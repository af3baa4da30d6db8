/*
 * Asks the data access layer whether any audiology test exists, within a Start/Commit scope on the
 * patient-and-tests data store, and wraps the answer in a DtoBusinessResultEntity<bool>. The
 * synchronous and asynchronous methods handle errors the same way. A DataStoreException is rolled
 * back, logged and returned as a failed result. Any other exception is rolled back, logged and
 * rethrown.
 */
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.AudiologyTestManagement.Services.AudiologyTest;

/// <inheritdoc cref="IVerifyIsAnyAudiologyTestAvailableService" />
internal class IsAnyAudiologyTestAvailableVerificationService : IVerifyIsAnyAudiologyTestAvailableService
{
    private readonly ILogger _logger;

    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    private readonly IVerifyIsAnyTestAvailableDataAccessService
        _isAnyTestAvailableVerificationDataAccessService;

    public IsAnyAudiologyTestAvailableVerificationService(ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        IVerifyIsAnyTestAvailableDataAccessService isAnyTestAvailableVerificationDataAccessService)
    {
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ??
                                   throw new ArgumentNullException(nameof(dataStoreFactoryService));

        _isAnyTestAvailableVerificationDataAccessService = isAnyTestAvailableVerificationDataAccessService ??
                                  throw new ArgumentNullException(nameof(isAnyTestAvailableVerificationDataAccessService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <inheritdoc />
    public DtoBusinessResultEntity<bool> IsAnyAudiologyTestAvailable()
    {
        var dataStore = _dataStoreFactoryService.Get<IProvideDataStoreService>(
            DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            // This read opens the store with Start rather than the StartTransaction used by the
            // save services, then closes with Commit.
            dataStore.Start();

            var availableTestResult = _isAnyTestAvailableVerificationDataAccessService.IsAnyAudiologyTestAvailable();

            dataStore.Commit();

            // The first argument is the success flag and the second the answer from the data
            // access layer.
            return new DtoBusinessResultEntity<bool>(true, availableTestResult);
        }
        catch (DataStoreException ex)
        {
            dataStore.Rollback();
            _logger.Error(ex, "Data store failure while verifying if any audiology test is available.");

            // On a data store failure the value is still true, alongside a false success flag. A
            // caller that reads only the value would therefore think tests exist, so the flag must
            // be checked first.
            return new DtoBusinessResultEntity<bool>(false, true);
        }
        catch (Exception ex)
        {
            dataStore.Rollback();
            _logger.Error(ex, "Failure while verifying if any audiolgoy test is available.");

            // A bare throw rethrows after rollback and logging, keeping the original stack trace.
            throw;
        }
    }

    /// <inheritdoc />
    public async Task<DtoBusinessResultEntity<bool>> IsAnyAudiologyTestAvailableAsync(
        CancellationToken cancellationToken)
    {
        var databaseStoreService =
            _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices
                .DataStorePatientAndTests);

        try
        {
            databaseStoreService.Start();

            // The token only reaches the data access call. A cancellation exception thrown there
            // lands in the general catch and is rethrown after rollback.
            var availableTest =
                await _isAnyTestAvailableVerificationDataAccessService.IsAnyAudiologyTestAvailableAsync(
                    cancellationToken);

            databaseStoreService.Commit();

            return new DtoBusinessResultEntity<bool>(true, availableTest);
        }
        catch (DataStoreException ex)
        {
            databaseStoreService.Rollback();
            _logger.Error(ex, "Data store failure while verifying if any audiology test is available.");

            // As in the synchronous method, failure reports true as the value, so the success flag
            // decides whether it can be relied on.
            return new DtoBusinessResultEntity<bool>(false, true);
        }
        catch (Exception ex)
        {
            databaseStoreService.Rollback();
            _logger.Error(ex, "Failure while verifying if any audiolgoy test is available.");

            throw;
        }
    }
}
