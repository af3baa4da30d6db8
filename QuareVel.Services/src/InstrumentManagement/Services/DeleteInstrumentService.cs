/*
 * Deletes an instrument inside transactions on two data stores, one for patients and tests and one
 * for configurations, and refuses the delete while any audiology test still references the
 * instrument. The synchronous and asynchronous methods run the same steps in the same order: check
 * the identifier, get both store services, start both transactions, check test references, delete
 * user associations, delete facility associations, delete the instrument, then commit both stores.
 * Data-store failures are logged, both stores are rolled back, and the caller gets a failed
 * DtoBusinessEntity carrying a message id. Any other exception is logged, both stores are rolled
 * back, and the exception is rethrown.
 */
namespace QuareVel.InstrumentManagement.Services;

using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Dto;
using QuareVel.Logger.Contracts.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentFacilityAssociations;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentUserAssociations;
using QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.InstrumentManagement.Model;

/// <summary>
/// Implements the <see cref="IDeleteInstrumentService" /> interface.
/// </summary>
/// <seealso cref="IDeleteInstrumentService" />
#pragma warning disable CA1812 // Avoid uninstantiated internal classes
internal class DeleteInstrumentService : IDeleteInstrumentService
#pragma warning restore CA1812 // Avoid uninstantiated internal classes
{
    #region Fields

    /// <summary>The logger.</summary>
    private readonly ILogger _logger;

    /// <summary>
    /// Gives the two store services whose transactions wrap each delete.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    /// <summary>
    /// Deletes the instrument record itself, after its associations are gone.
    /// </summary>
    private readonly IDeleteInstrumentDataAccessService _deleteInstrumentDataAccessService;

    /// <summary>
    /// Removes facility links for an instrument.
    /// </summary>
    private readonly IDeleteInstrumentFacilityAssociationDataAccessService _deleteInstrumentFacilityAssociationDataAccessService;

    /// <summary>
    /// Removes user links for an instrument.
    /// </summary>
    private readonly IDeleteInstrumentUserAssociationDataAccessService _deleteInstrumentUserAssociationDataAccessService;

    /// <summary>
    /// Answers whether any audiology test still uses an instrument; a true answer blocks the
    /// delete.
    /// </summary>
    private readonly IVerifyIsInstrumentReferencedInAudiologyTestDataAccessService _verifyInstrumentReferenceInAudiologyTestDataAccessService;

    #endregion Fields

    #region Constructors

    /// <summary>Initializes a new instance of the <see cref="DeleteInstrumentService" /> class.</summary>
    /// <param name="logFactoryService">The logger.</param>
    /// <param name="dataStoreFactoryService">The data store factory service.</param>
    /// <param name="deleteInstrumentDataAccessService">The delete instrument data access service.</param>
    /// <param name="deleteInstrumentFacilityAssociationDataAccessService">The delete instrument facility association data access service.</param>
    /// <param name="deleteInstrumentUserAssociationDataAccessService">The delete instrument user association data access service.</param>
    /// <param name="verifyInstrumentReferenceInAudiologyTestDataAccessService">The verify that an instrument is not referenced in a test data access service.</param>
    public DeleteInstrumentService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService,
                                   IDeleteInstrumentDataAccessService deleteInstrumentDataAccessService,
                                   IDeleteInstrumentFacilityAssociationDataAccessService deleteInstrumentFacilityAssociationDataAccessService,
                                   IDeleteInstrumentUserAssociationDataAccessService deleteInstrumentUserAssociationDataAccessService,
                                   IVerifyIsInstrumentReferencedInAudiologyTestDataAccessService verifyInstrumentReferenceInAudiologyTestDataAccessService)
    {
        // The log factory is not stored; it is only used below to build the logger, so it gets its
        // own null check instead of the ?? form.
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        // Each dependency is null-checked in turn, so the ArgumentNullException names the first
        // missing parameter in this order.
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _deleteInstrumentDataAccessService = deleteInstrumentDataAccessService ?? throw new ArgumentNullException(nameof(deleteInstrumentDataAccessService));
        _deleteInstrumentFacilityAssociationDataAccessService = deleteInstrumentFacilityAssociationDataAccessService ?? throw new ArgumentNullException(nameof(deleteInstrumentFacilityAssociationDataAccessService));
        _deleteInstrumentUserAssociationDataAccessService = deleteInstrumentUserAssociationDataAccessService ?? throw new ArgumentNullException(nameof(deleteInstrumentUserAssociationDataAccessService));
        _verifyInstrumentReferenceInAudiologyTestDataAccessService = verifyInstrumentReferenceInAudiologyTestDataAccessService ?? throw new ArgumentNullException(nameof(verifyInstrumentReferenceInAudiologyTestDataAccessService));

        // The logger is created only after every dependency check has passed.
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion

    #region IDeleteInstrumentService Members

    /// <summary>Deletes the specified instrument.</summary>
    /// <param name="instrumentId">The instrument identifier to delete.</param>
    /// <returns>The delete result.</returns>
    public DtoBusinessEntity DeleteInstrument(Guid instrumentId)
    {
        // An empty identifier is a caller error and throws, unlike business failures below, which
        // come back as a failed DtoBusinessEntity.
        if (instrumentId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(instrumentId));
        }

        // Both store services are fetched before the try block, so every catch handler can roll
        // them back; an exception from Get escapes without any rollback.
        var patientDataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            // The patient store's transaction starts first, then the configurations store's, and
            // the commits further down use the same order.
            patientDataStoreService.StartTransaction();
            databaseStoreService.StartTransaction();

            // The reference check runs inside the open transactions and before any delete, so a
            // blocked instrument leaves no partial deletions.
            var isReferencedInAudiologyTest = _verifyInstrumentReferenceInAudiologyTestDataAccessService.IsInstrumentReferencedInAnyTest(instrumentId);

            if (isReferencedInAudiologyTest)
            {
                // Nothing has been written yet, but both transactions are still rolled back so
                // that neither is left open on this early return.
                patientDataStoreService.Rollback();
                databaseStoreService.Rollback();

                // A referenced instrument is a normal business outcome, a false result with
                // InstrumentReferencedInAudiologyTest, not an exception.
                return new DtoBusinessEntity(false, InstrumentManagementMessageIds.InstrumentReferencedInAudiologyTest);
            }

            // User and facility associations are removed before the instrument row, so no
            // association row is left pointing at a deleted instrument.
            _deleteInstrumentUserAssociationDataAccessService.DeleteInstrumentUserAssociationsByInstrumentId(instrumentId);
            _deleteInstrumentFacilityAssociationDataAccessService.DeleteInstrumentFacilityAssociationsByInstrumentId(instrumentId);

            _deleteInstrumentDataAccessService.DeleteInstrument(instrumentId);

            patientDataStoreService.Commit();
            databaseStoreService.Commit();
        }
        catch (DataStoreConcurrencyException exception)
        {
            // A concurrency conflict is logged with the identifier, both stores are rolled back,
            // and the caller gets ConcurrencyFailure instead of an exception.
            _logger.Error(exception, $"Data store concurrency failure while deleting instrument with ID \"{instrumentId}\".");

            patientDataStoreService.Rollback();
            databaseStoreService.Rollback();

            return new DtoBusinessEntity(false, InstrumentManagementMessageIds.ConcurrencyFailure);
        }
        catch (DataStoreException exception)
        {
            // Other data-store errors are turned into DataStoreDeleteFailure after logging and
            // rolling back both stores.
            _logger.Error(exception, $"Data store failure while deleting instrument with ID \"{instrumentId}\".");

            patientDataStoreService.Rollback();
            databaseStoreService.Rollback();

            return new DtoBusinessEntity(false, InstrumentManagementMessageIds.DataStoreDeleteFailure);
        }
        catch (Exception exception)
        {
            // Unexpected exceptions still roll back both stores, then "throw;" rethrows them with
            // their original stack trace.
            _logger.Error(exception, $"Failure while deleting instrument with ID \"{instrumentId}\".");

            patientDataStoreService.Rollback();
            databaseStoreService.Rollback();

            throw;
        }

        // Success is returned only after both commits have finished without an exception.
        return new DtoBusinessEntity(true);
    }

    /// <summary>Deletes the specified instrument.</summary>
    /// <param name="instrumentId">The instrument identifier to delete.</param>
    /// <param name="cancellationToken">A cancellation token if the operation should be cancelled.</param>
    /// <returns>The delete result.</returns>
    public async Task<DtoBusinessEntity> DeleteInstrumentAsync(Guid instrumentId, CancellationToken cancellationToken)
    {
        // The same guard as the synchronous method: an empty identifier throws before any store is
        // touched.
        if (instrumentId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(instrumentId));
        }

        var patientDataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            patientDataStoreService.StartTransaction();
            databaseStoreService.StartTransaction();

            // The cancellation token is passed to the reference check and to each delete. A
            // cancellation exception matches neither data-store handler, so it reaches the general
            // catch, which rolls back both stores and rethrows.
            var isReferencedInAudiologyTest = await _verifyInstrumentReferenceInAudiologyTestDataAccessService.IsInstrumentReferencedInAnyTestAsync(instrumentId, cancellationToken);

            if (isReferencedInAudiologyTest)
            {
                patientDataStoreService.Rollback();
                databaseStoreService.Rollback();

                return new DtoBusinessEntity(false, InstrumentManagementMessageIds.InstrumentReferencedInAudiologyTest);
            }

            // The deletes are awaited one at a time in the same order as the synchronous path:
            // user associations, facility associations, then the instrument.
            await _deleteInstrumentUserAssociationDataAccessService.DeleteInstrumentUserAssociationsByInstrumentIdAsync(instrumentId, cancellationToken);
            await _deleteInstrumentFacilityAssociationDataAccessService.DeleteInstrumentFacilityAssociationsByInstrumentIdAsync(instrumentId, cancellationToken);
            await _deleteInstrumentDataAccessService.DeleteInstrumentAsync(instrumentId, cancellationToken);

            // Commit and Rollback are synchronous and take no token, so once the deletes finish,
            // cancelling the token cannot stop the commits.
            patientDataStoreService.Commit();
            databaseStoreService.Commit();
        }
        catch (DataStoreConcurrencyException exception)
        {
            _logger.Error(exception, $"Data store concurrency failure while deleting instrument with ID \"{instrumentId}\".");

            patientDataStoreService.Rollback();
            databaseStoreService.Rollback();

            // This returns the same ConcurrencyFailure outcome as the synchronous path, so callers
            // can treat both methods alike.
            return new DtoBusinessEntity(false, InstrumentManagementMessageIds.ConcurrencyFailure);
        }
        catch (DataStoreException exception)
        {
            _logger.Error(exception, $"Data store failure while deleting instrument with ID \"{instrumentId}\".");

            patientDataStoreService.Rollback();
            databaseStoreService.Rollback();

            return new DtoBusinessEntity(false, InstrumentManagementMessageIds.DataStoreDeleteFailure);
        }
        catch (Exception exception)
        {
            _logger.Error(exception, $"Failure while deleting instrument with ID \"{instrumentId}\".");

            patientDataStoreService.Rollback();
            databaseStoreService.Rollback();

            throw;
        }

        // This point is reached only when the reference check was false and both stores committed.
        return new DtoBusinessEntity(true);
    }

    #endregion
}
