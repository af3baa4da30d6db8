using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.FreeTextCommentManagement.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.PatientAudiologyTest;
using QuareVel.PatientManagement.Contracts.Services.PatientContact;
using QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation;
using QuareVel.PatientManagement.Contracts.Services.PatientStatusInformation;
using QuareVel.PatientManagement.Model;
using QuareVel.PredefinedCommentAssociationManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Contracts.Services;

namespace QuareVel.PatientManagement.Services;

/// <summary>
/// This class deletes a <see cref="Patient"/> together with all items attached to it.
/// </summary>
public class DeletePatientService : IDeletePatientService
{
    #region fields

    /// <summary>
    /// The logger is created from the factory after all other dependencies are checked, so a null
    /// dependency throws before any logger exists.
    /// </summary>
    private readonly ILogger                                       _logger;
    private readonly IProvideDataStoreFactoryService               _dataStoreFactoryService;
    private readonly ILoadPatientContactService                    _loadPatientContactService;
    private readonly ILoadPatientAudiologyTestService              _loadPatientAudiologyTestService; 
    private readonly IDeletePatientRiskIndicatorService            _deletePatientRiskIndicatorService;
    private readonly IDeletePatientContactService                  _deletePatientContactService;
    private readonly IDeleteFreeTextCommentService                 _deleteFreeTextCommentService;
    private readonly IDeletePredefinedCommentAssociationService    _deletePredefinedCommentAssociationService;
    private readonly IDeletePatientStatusInformationService        _deletePatientStatusInformationService;
    private readonly IDeletePatientScreeningInformationService     _deletePatientScreeningInformationService;
    private readonly IDeletePatientAudiologyTestService            _deletePatientAudiologyTestService;
    private readonly IDeletePatientDataAccessService               _deletePatientDataAccessService;

    #endregion // fields

    #region constructor

    public DeletePatientService(ILogFactoryService logFactoryService,
                                IProvideDataStoreFactoryService dataStoreFactoryService,
                                ILoadPatientContactService loadPatientContactService,
                                ILoadPatientAudiologyTestService loadPatientAudiologyTestService,
                                IDeletePatientRiskIndicatorService deletePatientRiskIndicatorService,
                                IDeletePatientContactService deletePatientContactService,
                                IDeleteFreeTextCommentService deleteFreeTextCommentService,
                                IDeletePredefinedCommentAssociationService deletePredefinedCommentAssociationService,
                                IDeletePatientStatusInformationService deletePatientStatusInformationService,
                                IDeletePatientScreeningInformationService deletePatientScreeningInformationService,
                                IDeletePatientAudiologyTestService deletePatientAudiologyTestService,
                                IDeletePatientDataAccessService deletePatientDataAccessService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }
        _dataStoreFactoryService                   = dataStoreFactoryService               ??
            throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadPatientContactService                 = loadPatientContactService             ??
            throw new ArgumentNullException(nameof(loadPatientContactService));
        _loadPatientAudiologyTestService           = loadPatientAudiologyTestService ??
            throw new ArgumentNullException(nameof(loadPatientAudiologyTestService));
        _deletePatientRiskIndicatorService         = deletePatientRiskIndicatorService     ??
            throw new ArgumentNullException(nameof(deletePatientRiskIndicatorService));
        _deletePatientContactService               = deletePatientContactService           ??
            throw new ArgumentNullException(nameof(deletePatientContactService));
        _deleteFreeTextCommentService              = deleteFreeTextCommentService          ??
            throw new ArgumentNullException(nameof(deleteFreeTextCommentService));
        _deletePredefinedCommentAssociationService = deletePredefinedCommentAssociationService  ??
                                                     throw new ArgumentNullException(nameof(deletePredefinedCommentAssociationService));
        _deletePatientStatusInformationService     = deletePatientStatusInformationService ??
            throw new ArgumentNullException(nameof(deletePatientStatusInformationService));
        _deletePatientScreeningInformationService  = deletePatientScreeningInformationService ??
            throw new ArgumentNullException(nameof(deletePatientScreeningInformationService));
        _deletePatientAudiologyTestService         = deletePatientAudiologyTestService     ??
            throw new ArgumentNullException(nameof(deletePatientAudiologyTestService));
        _deletePatientDataAccessService            = deletePatientDataAccessService        ??
            throw new ArgumentNullException(nameof(deletePatientDataAccessService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    } // DeletePatientService

    #endregion // constructor

    #region IDeletePatientService implementation

    /// <summary>
    /// This method deletes a <see cref="Patient"/> and all items attached to it.
    /// </summary>
    /// <param name="patientId">The identifier of the <see cref="Patient"/> that shall be deleted.</param>
    /// <returns>A tuple containing information whether deleting the patient was successful and an optional message id.
    /// MessageId will only be set if operation failed.</returns>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public (bool isItemDeleted, Guid? patientId) DeletePatientAndAllItems(Guid patientId)
    {
        // Guid.Empty is rejected up front, so no transaction is started for an identifier that
        // cannot name a patient.
        if (patientId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(patientId));
        }

        // The store is fetched before the try block, so the catch blocks can roll back on the same
        // instance that started the transaction.
        IProvideDataStoreService databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            // Create a transaction that will automatically rollback if not committed. 
            // This is required because there are multiple delete operations in this method that target different entities.
            // We need to start the transaction outside of any delete methods because we don't want these methods to commit the
            // transaction by themselves.
            databaseStoreService.StartTransaction();

            // Load information about the patient contacts
            var contacts = _loadPatientContactService.LoadByPatient(patientId, null);
            // Each contact is deleted together with its own linked items; one failed contact
            // aborts the whole patient delete and returns that contact's message identifier.
            foreach (var contact in contacts)
            {
                var (success, messageId) = _deletePatientContactService.DeletePatientContactAndAllItems(contact.Id);
                if (!success)
                {
                    databaseStoreService.Rollback();

                    // The failing service's message identifier is passed through unchanged, so the
                    // caller sees the specific cause rather than a general database failure.
                    return (false, messageId); // We already have an error message identifier
                }
            }

            // Load information about the patient risk indicator and if present, delete risk indicator.
            var (deleteRiskIndicatorSuccess, deleteRiskIndicatorMessageId) = _deletePatientRiskIndicatorService.DeletePatientRiskIndicatorByPatientId(patientId);
            if (!deleteRiskIndicatorSuccess)
            {
                databaseStoreService.Rollback();

                return (false, deleteRiskIndicatorMessageId); // We already have an error message identifier
            }

            // Delete free text comments
            var (deleteFreeTextCommentSuccess, deleteFreeTextCommentMessageId) = _deleteFreeTextCommentService.DeleteByReferenceId(patientId);
            if (!deleteFreeTextCommentSuccess)
            {
                databaseStoreService.Rollback();

                return (false, deleteFreeTextCommentMessageId); // We already have an error message identifier
            }

            // Delete predefined comments attached to patient
            var (deletePredefinedCommentSuccess, deletePredefinedCommentMessageId) = _deletePredefinedCommentAssociationService.DeleteByReferenceId(patientId);
            if (!deletePredefinedCommentSuccess)
            {
                databaseStoreService.Rollback();

                return (false, deletePredefinedCommentMessageId); // We already have an error message identifier
            }

            // Load information about hearing loss monitoring status information and if present, delete status information.
            var (deleteInformationSuccess, deleteInformationMessageId) = _deletePatientStatusInformationService.DeletePatientStatusInformation(patientId);
            if (!deleteInformationSuccess)
            {
                databaseStoreService.Rollback();

                return (false, deleteInformationMessageId); // We already have an error message identifier
            }

            // Load information about the patient test results
            var audiologyTests = _loadPatientAudiologyTestService.LoadByPatientId(patientId);
            // Audiology tests are deleted after the status information and before the screening
            // information, keeping the shown order of dependent removals.
            foreach (var audiologyTest in audiologyTests)
            {
                var (success, messageId) = _deletePatientAudiologyTestService.DeletePatientAudiologyTestAndAllItems(audiologyTest.Id);
                if (!success)
                {
                    databaseStoreService.Rollback();

                    return (false, messageId); // We already have an error message identifier
                }
            }

            // Delete PatientScreeningInformation
            var (deleteScreeningInformationSuccess, deleteScreeningInformationMessageId) = _deletePatientScreeningInformationService.DeletePatientScreeningInformation(patientId);
            if (!deleteScreeningInformationSuccess)
            {
                databaseStoreService.Rollback();

                return (false, deleteScreeningInformationMessageId); // We already have an error message identifier
            }

            // Delete patient
            _deletePatientDataAccessService.DeletePatient(patientId);

            // Commit all operations
            databaseStoreService.Commit();

            return new(true, null);
        } // try
        catch (DataStoreException)
        {
            databaseStoreService.Rollback();

            return new(false, PatientManagementMessageIds.GeneralDatabaseFailure);
        } // catch
        catch (Exception exception)
        {
            databaseStoreService.Rollback();
                
            _logger.Error(exception, $"Failure while deleting patient with ID: {patientId}.");
            throw;
        } // catch
    } // DeletePatientAndAllItems

    /// <summary>
    /// This method deletes a <see cref="Patient"/> and all items attached to it asynchronously.
    /// </summary>
    /// <param name="patientId">The identifier of the <see cref="Patient"/> that shall be deleted.</param>
    /// <param name="cancellationToken">A token for cancellation of the asynchronous operation.</param>
    /// <returns>A tuple containing information whether deleting the patient was successful and an optional message id.
    /// MessageId will only be set if operation failed.</returns>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public async Task<(bool isItemDeleted, Guid? patientId)> DeletePatientAndAllItemsAsync(Guid patientId, CancellationToken cancellationToken)
    {
        if (patientId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(patientId));
        }

        IProvideDataStoreService databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            // Create a transaction that will automatically rollback if not committed. 
            // This is required because there are multiple delete operations in this method that target different entities.
            // We need to start the transaction outside of any delete methods because we don't want these methods to commit the
            // transaction by themselves.
            databaseStoreService.StartTransaction();

            // Load information about the patient contacts
            foreach (var contact in await _loadPatientContactService.LoadByPatientAsync(patientId, null, cancellationToken))
            {
                // A null contact is skipped rather than dereferenced, so its Id is never read.
                if (contact == null)
                {
                    continue;
                }

                var (success, messageId) = await _deletePatientContactService.DeletePatientContactAndAllItemsAsync(contact.Id, cancellationToken: cancellationToken);
                if (!success)
                {
                    databaseStoreService.Rollback();

                    return (false, messageId); // We already have an error message identifier
                }
            }

            // Load information about the patient risk indicator and if present, delete risk indicator.
            var (deleteRiskIndicatorSuccess, deleteRiskIndicatorMessageId) = await _deletePatientRiskIndicatorService.DeletePatientRiskIndicatorByPatientIdAsync(patientId, cancellationToken);
            if (!deleteRiskIndicatorSuccess)
            {
                databaseStoreService.Rollback();

                return (false, deleteRiskIndicatorMessageId); // We already have an error message identifier
            }

            // Delete free text comments
            var (deleteFreeTextCommentSuccess, deleteFreeTextCommentMessageId) = await _deleteFreeTextCommentService.DeleteByReferenceIdAsync(patientId, cancellationToken);
            if (!deleteFreeTextCommentSuccess)
            {
                databaseStoreService.Rollback();

                return (false, deleteFreeTextCommentMessageId); // We already have an error message identifier
            }

            // Delete predefined comments attached to patient
            var (deletePredefinedCommentSuccess, deletePredefinedCommentMessageId) = await _deletePredefinedCommentAssociationService.DeleteByReferenceIdAsync(patientId, cancellationToken);
            if (!deletePredefinedCommentSuccess)
            {
                databaseStoreService.Rollback();

                return (false, deletePredefinedCommentMessageId); // We already have an error message identifier
            }

            // Load information about hearing loss monitoring status information and if present, delete status information.
            var (deleteInformationSuccess, deleteInformationMessageId) = await _deletePatientStatusInformationService.DeletePatientStatusInformationAsync(patientId, cancellationToken);
            if (!deleteInformationSuccess)
            {
                databaseStoreService.Rollback();

                return (false, deleteInformationMessageId); // We already have an error message identifier
            }

            // Load information about the patient test results
            foreach (var audiologyTest in await _loadPatientAudiologyTestService.LoadByPatientIdAsync(patientId, cancellationToken: cancellationToken))
            {
                // A null test entry is skipped in the same way as null contacts.
                if (audiologyTest == null)
                {
                    continue;
                }

                var (success, messageId) = await _deletePatientAudiologyTestService.DeletePatientAudiologyTestAndAllItemsAsync(audiologyTest.Id, cancellationToken);
                if (!success)
                {
                    databaseStoreService.Rollback();

                    return (false, messageId); // We already have an error message identifier
                }
            }

            // Delete PatientScreeningInformation
            var (deleteScreeningInformationSuccess, deleteScreeningInformationMessageId) = await _deletePatientScreeningInformationService.DeletePatientScreeningInformationAsync(patientId, cancellationToken);
            if (!deleteScreeningInformationSuccess)
            {
                databaseStoreService.Rollback();

                return (false, deleteScreeningInformationMessageId); // We already have an error message identifier
            }

            // Delete patient
            await _deletePatientDataAccessService.DeletePatientAsync(patientId, cancellationToken);

            // Commit all operations
            databaseStoreService.Commit();

            return new(true, null);
        } // try
        catch (DataStoreException)
        {
            databaseStoreService.Rollback();

            return new(false, PatientManagementMessageIds.GeneralDatabaseFailure);
        } // catch
        catch (Exception exception)
        {
            databaseStoreService.Rollback();
                
            _logger.Error(exception, $"Failure while deleting patient with ID: {patientId}.");
            throw;
        } // catch
    } // DeletePatientAndAllItemsAsync

    #endregion // IDeletePatientService implementation
} // DeletePatientService
