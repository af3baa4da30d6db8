/*
 * Saves a batch of combined test results for sequenced audiology tests in one transaction on the
 * patient-and-tests data store. The store is fetched, a transaction started and the whole batch
 * handed to the data access service in one call. Whether to commit or roll back is decided in a
 * finally block from a flag that only the catch clauses clear. A DataStoreException is logged and
 * returned as a failed DtoBusinessEntity with DataStoreSaveFailure; any other exception is logged
 * and rethrown. The finally block runs its rollback before either of these leaves the method.
 */
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest.CombinedTestResults;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Dto.PatientManagement;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.AudiologyTestManagement.Services.AudiologyTest;

/// <inheritdoc cref="ISaveSequencedAudiologyTestsTestResultService" />
internal class SaveSequencedAudiologyTestsTestResultInformationService : ISaveSequencedAudiologyTestsTestResultService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    private readonly ISaveSequencedAudiologyTestResultDataAccessService
        _saveSequencedAudiologyTestResultDataAccessService;


    public SaveSequencedAudiologyTestsTestResultInformationService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ISaveSequencedAudiologyTestResultDataAccessService saveSequencedAudiologyTestResultDataAccessService)
    {
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ??
                                   throw new ArgumentNullException(nameof(dataStoreFactoryService));

        _saveSequencedAudiologyTestResultDataAccessService = saveSequencedAudiologyTestResultDataAccessService ??
                                                 throw new ArgumentNullException(
                                                     nameof(saveSequencedAudiologyTestResultDataAccessService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <inheritdoc />
    public DtoBusinessEntity SaveTestResults(IEnumerable<DtoCombinedAudiologyTestResult> audiologyTestInformation)
    {
        if (audiologyTestInformation is null)
        {
            throw new ArgumentNullException(nameof(audiologyTestInformation));
        }

        var dataStore = _dataStoreFactoryService.Get<IProvideDataStoreService>(
            DependencyRegistrationServices.DataStorePatientAndTests);

        // Starts true and becomes false only in a catch, so the finally block commits exactly when
        // the try body ran without an exception. If StartTransaction itself throws, the flag is
        // cleared and Rollback runs.
        bool isOperationSuccessfully = true;

        try
        {
            dataStore.StartTransaction();

            // Commit is not inside this try; it runs later in the finally block, so an exception
            // from Commit is neither caught nor logged by this method.
            _saveSequencedAudiologyTestResultDataAccessService.Save(audiologyTestInformation);
        }
        catch (DataStoreException ex)
        {
            isOperationSuccessfully = false;
            _logger.Error(ex,
                "Data store failure while saving combined test result for sequenced audiology test.");

            // The finally block rolls back before this failed result reaches the caller.
            return new DtoBusinessEntity(false,
                AudiologyTestInformationManagementMessageIds.DataStoreSaveFailure);
        }
        catch (Exception ex)
        {
            isOperationSuccessfully = false;
            _logger.Error(ex, "Failure while saving combined test result for sequenced audiology test.");

            // The rollback in finally runs before the rethrown exception leaves the method.
            throw;
        }
        finally
        {
            if (isOperationSuccessfully)
            {
                // On success the transaction is committed here, after the try body and before the
                // success result below is returned.
                dataStore.Commit();
            }
            else
            {
                dataStore.Rollback();
            }
        }

        return new DtoBusinessEntity(true);
    }

    /// <inheritdoc />
    public async Task<DtoBusinessEntity> SaveTestResultsAsync(
        IEnumerable<DtoCombinedAudiologyTestResult> audiologyTestInformation, CancellationToken cancellationToken)
    {
        if (audiologyTestInformation is null)
        {
            throw new ArgumentNullException(nameof(audiologyTestInformation));
        }

        var databaseStoreService =
            _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices
                .DataStorePatientAndTests);

        bool isOperationSuccessfully = true;

        try
        {
            databaseStoreService.StartTransaction();

            // The token only reaches the data access call. A cancellation exception thrown there
            // goes to the general catch, clears the flag and causes a rollback before it is
            // rethrown.
            await _saveSequencedAudiologyTestResultDataAccessService.SaveAsync(audiologyTestInformation, cancellationToken);
        }
        catch (DataStoreException ex)
        {
            isOperationSuccessfully = false;
            _logger.Error(ex,
                "Data store failure while saving combined test result for sequenced audiology test.");

            return new DtoBusinessEntity(false,
                AudiologyTestInformationManagementMessageIds.DataStoreSaveFailure);
        }
        catch (Exception ex)
        {
            isOperationSuccessfully = false;
            _logger.Error(ex, "Failure while saving combined test result for sequenced audiology test.");

            throw;
        }
        finally
        {
            // Same decision as in SaveTestResults: commit only if neither catch ran, otherwise
            // roll back.
            if (isOperationSuccessfully)
            {
                databaseStoreService.Commit();
            }
            else
            {
                databaseStoreService.Rollback();
            }
        }


        // Reached only after the finally block has committed, so success is reported only for a
        // committed batch.
        return new DtoBusinessEntity(true);
    }
}
