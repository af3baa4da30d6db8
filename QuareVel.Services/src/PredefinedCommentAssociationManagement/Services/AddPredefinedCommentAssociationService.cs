/*
 * Saves a predefined comment association inside a transaction on the patient-and-tests data store,
 * with a blocking and an awaitable variant that follow the same steps. Each call gets the store
 * from the factory, starts a transaction, hands the association to the data access service, then
 * commits. A DataStoreException is rolled back and logged, and it comes back as an unsuccessful
 * DtoBusinessEntity carrying the add-failure message id; any other exception is rolled back,
 * logged and rethrown. A null association throws before any transaction is started.
 */
#region

using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.CommentManagement.Model;
using QuareVel.DataAccessLayer.Contracts.PredefinedCommentAssociationManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PredefinedCommentAssociationManagement.Contracts.Services;

#endregion

namespace QuareVel.PredefinedCommentAssociationManagement.Services;

/// <summary>
/// The service <see cref="IAddPredefinedCommentAssociationService"/>.
/// </summary>
internal class AddPredefinedCommentAssociationService : IAddPredefinedCommentAssociationService
{
    #region constructors

    /// <summary>
    /// Constructor - Creates an instance of <see cref="AddPredefinedCommentAssociationService" />.
    /// </summary>
    /// <param name="logFactoryService">The log factory service</param>
    /// <param name="dataStoreFactoryService">The data store factory service</param>
    /// <param name="addPredefinedCommentAssociationDataAccessService">The data access layer for adding predefined comment associations</param>
    public AddPredefinedCommentAssociationService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, IAddPredefinedCommentAssociationDataAccessService addPredefinedCommentAssociationDataAccessService)
    {
        // The log factory is only used to create the logger below, so it is checked here but not
        // kept in a field.
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        this._dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        this._addPredefinedCommentAssociationDataAccessService = addPredefinedCommentAssociationDataAccessService ?? throw new ArgumentNullException(nameof(addPredefinedCommentAssociationDataAccessService));

        // All log entries from this service go to the logger named by Constants.LoggerName.
        this._logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion

    #region

    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IAddPredefinedCommentAssociationDataAccessService _addPredefinedCommentAssociationDataAccessService;

    #endregion

    #region interface implementations

    #region IAddPredefinedCommentAssociationService

    /// <inheritdoc cref="IAddPredefinedCommentAssociationService.Add" />
    public DtoBusinessEntity Add(PredefinedCommentAssociation predefinedCommentAssociation)
    {
        if (predefinedCommentAssociation == null)
        {
            throw new ArgumentNullException(nameof(predefinedCommentAssociation));
        }

        // The store is resolved again on every call rather than cached, and it is always the store
        // registered under DataStorePatientAndTests.
        var databaseStoreService =
            this._dataStoreFactoryService.Get<IProvideDataStoreService>(
                DependencyRegistrationServices.DataStorePatientAndTests);
        try
        {
            // No audit trail session is passed, so the transaction is started without one; the
            // data access write and the Commit below fall inside it.
            databaseStoreService.StartTransaction(auditTrailSession: null);

            this._addPredefinedCommentAssociationDataAccessService.Add(predefinedCommentAssociation: predefinedCommentAssociation);

            databaseStoreService.Commit();
        }
        catch (DataStoreException ex)
        {
            // A data store failure is rolled back first so nothing partial stays, then logged; it
            // is reported to the caller through the result instead of as an exception.
            databaseStoreService.Rollback();

            this._logger.Error(exception: ex, message: $"Data store failure while saving predefiend comment assocation with ID \"{predefinedCommentAssociation.AssociationId}\".");
            return new DtoBusinessEntity(isOperationSuccessful: false,
                messageId: PredefinedCommentAssociationManagementMessageIds
                    .PredefinedCommentAssociationDataStoreAddFailure);
        }
        catch (Exception ex)
        {
            // Any other failure is also rolled back before logging, and the original exception is
            // rethrown unchanged with throw; so that its stack trace is kept.
            databaseStoreService.Rollback();

            this._logger.Error(exception: ex, message: $"Failure while saving predefiend comment assocation with ID \"{predefinedCommentAssociation.AssociationId}\".");
            throw;
        }

        // Reached only after Commit succeeded; the success result carries no message id.
        return new DtoBusinessEntity(isOperationSuccessful: true);
    }

    /// <inheritdoc cref="IAddPredefinedCommentAssociationService.AddAsync" />
    public async Task<DtoBusinessEntity> AddAsync(PredefinedCommentAssociation predefinedCommentAssociation, CancellationToken cancellationToken)
    {
        if (predefinedCommentAssociation == null)
        {
            throw new ArgumentNullException(nameof(predefinedCommentAssociation));
        }

        var databaseStoreService =
            this._dataStoreFactoryService.Get<IProvideDataStoreService>(
                DependencyRegistrationServices.DataStorePatientAndTests);
        try
        {
            databaseStoreService.StartTransaction(auditTrailSession: null);

            // Same order as Add: the awaited write must finish before Commit, and the cancellation
            // token is passed to the data access call only, not to the transaction calls.
            await this._addPredefinedCommentAssociationDataAccessService.AddAsync(predefinedCommentAssociation: predefinedCommentAssociation, cancellationToken: cancellationToken);

            databaseStoreService.Commit();
        }
        catch (DataStoreException ex)
        {
            databaseStoreService.Rollback();

            this._logger.Error(exception: ex, message: $"Data store failure while saving predefiend comment assocation with ID \"{predefinedCommentAssociation.AssociationId}\" (async).");
            return new DtoBusinessEntity(isOperationSuccessful: false,
                messageId: PredefinedCommentAssociationManagementMessageIds
                    .PredefinedCommentAssociationDataStoreAddFailure);
        }
        catch (Exception ex)
        {
            databaseStoreService.Rollback();

            this._logger.Error(exception: ex, message: $"Failure while saving predefiend comment assocation with ID \"{predefinedCommentAssociation.AssociationId}\" (async).");
            throw;
        }

        return new DtoBusinessEntity(isOperationSuccessful: true);
    }

    #endregion

    #endregion
}
