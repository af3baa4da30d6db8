/*
 * Deletes one audiology test and everything attached to it within a single transaction on the
 * patient-and-tests data store, in a synchronous and an asynchronous form that run the same steps.
 * The test is loaded first, so that its patient, test type and sequence group are still known
 * after it is gone. Then its free-text comments, predefined comments and tag associations are
 * removed, followed by the test itself. Any failed step rolls back and returns that step's message
 * id. A DataStoreException becomes the general database failure id, and any other exception is
 * logged and rethrown after rollback. The screening information is evaluated again before the
 * commit, inside the same transaction.
 */
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientAudiologyTest;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.PatientAudiologyTest;
using QuareVel.PatientManagement.Contracts.Services.PatientAudiologyTest.PatientAudiologyTestComment;
using QuareVel.TagManagement.Contracts.Services.PredefinedTagAssociations;

namespace QuareVel.PatientManagement.Services.PatientAudiologyTest;

/// <summary>
///     Implements the patient audiology test service methods.
/// </summary>
internal class DeletePatientAudiologyTestService : IDeletePatientAudiologyTestService
{
    private readonly ILogger _logger;
    private readonly ITypeResolverService _typeResolverService;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    /// <summary>
    /// Provides the test record before deletion; the record's PatientId, TestType and
    /// SequenceGroupType feed the screening re-evaluation.
    /// </summary>
    private readonly ILoadPatientAudiologyTestService _loadPatientAudiologyTestService;
    /// <summary>
    /// Receives the deleted test's patient, test type and sequence types so that the screening
    /// information can be worked out again without that test.
    /// </summary>
    private readonly IEvaluatePatientScreeningInformationService _evaluatePatientScreeningInformationService;

    private readonly IDeletePatientAudiologyTestDataAccessService _deletePatientAudiologyTestDataAccessService;

    private readonly IDeletePatientAudiologyTestFreeTextCommentService
        _deletePatientAudiologyTestFreeTextCommentService;

    private readonly IDeletePatientAudiologyTestPredefinedCommentService
        _deletePatientAudiologyTestPredefinedCommentService;

    private readonly IDeletePredefinedTagAssociationService _predefinedTagAssociationDeleteService;

    /// <summary>
    /// Every dependency is required; a null argument throws ArgumentNullException naming that
    /// parameter.
    /// </summary>
    public DeletePatientAudiologyTestService(
        ILogFactoryService logFactoryService,
        ITypeResolverService typeResolverService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ILoadPatientAudiologyTestService loadPatientAudiologyTestService,
        IEvaluatePatientScreeningInformationService evaluatePatientScreeningInformationService,
        IDeletePatientAudiologyTestDataAccessService deletePatientAudiologyTestDataAccessService,
        IDeletePatientAudiologyTestFreeTextCommentService deletePatientAudiologyTestFreeTextCommentService,
        IDeletePatientAudiologyTestPredefinedCommentService deletePatientAudiologyTestPredefinedCommentService,
        IDeletePredefinedTagAssociationService predefinedTagAssociationDeleteService)
    {
        // The log factory is only used to create the logger and is not kept, so it is checked
        // here, before the fields are assigned.
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
        _dataStoreFactoryService =
            dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

        _loadPatientAudiologyTestService = loadPatientAudiologyTestService ??
                                           throw new ArgumentNullException(nameof(loadPatientAudiologyTestService));
        _evaluatePatientScreeningInformationService = evaluatePatientScreeningInformationService
                                                      ?? throw new ArgumentNullException(
                                                          nameof(evaluatePatientScreeningInformationService));

        _deletePatientAudiologyTestDataAccessService =
            deletePatientAudiologyTestDataAccessService ??
            throw new ArgumentNullException(nameof(deletePatientAudiologyTestDataAccessService));
        _deletePatientAudiologyTestFreeTextCommentService =
            deletePatientAudiologyTestFreeTextCommentService ??
            throw new ArgumentNullException(nameof(deletePatientAudiologyTestFreeTextCommentService));
        _deletePatientAudiologyTestPredefinedCommentService =
            deletePatientAudiologyTestPredefinedCommentService ??
            throw new ArgumentNullException(nameof(deletePatientAudiologyTestPredefinedCommentService));
        _predefinedTagAssociationDeleteService = predefinedTagAssociationDeleteService ??
                                                 throw new ArgumentNullException(
                                                     nameof(predefinedTagAssociationDeleteService));

        // Uses the shared logger name of this assembly, so entries from this service are grouped
        // with the other patient management services.
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Deletes the test with its comments and tag associations in one transaction, then evaluates
    /// the patient's screening information again for the test's type and sequence type.
    /// </summary>
    public (bool, Guid?) DeletePatientAudiologyTestAndAllItems(Guid audiologyTestInformationId)
    {
        // Guid.Empty is rejected before the store is fetched or a transaction started, so this
        // throw needs no rollback.
        if (audiologyTestInformationId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(audiologyTestInformationId));

        // The same store instance starts the transaction and later receives exactly one Rollback
        // or Commit on every path through the try block.
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
        try
        {
            databaseStoreService.StartTransaction();

            // Must run before any delete, because afterwards the test's fields can no longer be
            // read; a null result does not stop the deletes but skips the re-evaluation further
            // down.
            var audiologyTest = _loadPatientAudiologyTestService.LoadByTestId(audiologyTestInformationId);

            // Comments are deleted before the test itself; on failure the comment service's own
            // message id is returned unchanged, even when it is null.
            var (freeTextSuccess, freeTextMessageId) = _deletePatientAudiologyTestFreeTextCommentService.DeletePatientAudiologyTestFreeTextComment(audiologyTestInformationId);
            if (!freeTextSuccess)
            {
                databaseStoreService.Rollback();
                return (false, freeTextMessageId);
            }

            // Same pattern as the free-text comments: a false result rolls back and passes the
            // service's message id through.
            var (predefinedSuccess, predefinedMessageId) = _deletePatientAudiologyTestPredefinedCommentService.DeletePatientAudiologyTestPredefinedComment(audiologyTestInformationId);
            if (!predefinedSuccess)
            {
                databaseStoreService.Rollback();
                return (false, predefinedMessageId);
            }

            var tagResult = _predefinedTagAssociationDeleteService.DeleteByReferenceId(audiologyTestInformationId);
            // Comparing with true treats a null result the same as an unsuccessful one, so both
            // roll back.
            if (tagResult?.IsOperationSuccessful != true)
            {
                databaseStoreService.Rollback();
                // Falls back to the general database failure id when the result or its MessageId
                // is null, so the caller always gets an id on this path.
                return (false, tagResult?.MessageId ?? PatientManagementMessageIds.GeneralDatabaseFailure);
            }

            // Its outcome is not inspected; only an exception thrown from here prevents the
            // commit.
            _deletePatientAudiologyTestDataAccessService.DeletePatientAudiologyTest(audiologyTestInformationId);

            if (audiologyTest != null)
            {
                // Runs before Commit, so an exception during evaluation also rolls back the
                // deletions. TestType is cast from its stored value to the enum, and
                // SequenceTypesOf gives zero or one sequence type.
                _evaluatePatientScreeningInformationService.Evaluate(new[] { audiologyTest.PatientId }, new[] { (TestType)audiologyTest.TestType }, SequenceTypesOf(audiologyTest));
            }

            // Reached only when every step succeeded; the caller then receives true with a null
            // message id.
            databaseStoreService.Commit();
            return (true, null);
        }
        catch (DataStoreException)
        {
            // A DataStoreException is not logged or rethrown; it is reported only as the general
            // database failure id.
            databaseStoreService.Rollback();
            return (false, PatientManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception exception)
        {
            databaseStoreService.Rollback();
            // The message includes the test id, and the bare throw rethrows the original exception
            // with its stack trace intact.
            _logger.Error(exception, $"Failure while deleting audiology test with ID: {audiologyTestInformationId}.");
            throw;
        }
    }

    /// <summary>
    /// Same steps as the synchronous version.
    /// </summary>
    public async Task<(bool, Guid?)> DeletePatientAudiologyTestAndAllItemsAsync(Guid audiologyTestInformationId, CancellationToken cancellationToken)
    {
        // Validation and ordering match the synchronous method; only the calls below are awaited
        // and receive the cancellation token.
        if (audiologyTestInformationId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(audiologyTestInformationId));

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
        try
        {
            databaseStoreService.StartTransaction();

            // The token is passed to every awaited call; a cancellation raised by any of them
            // lands in the catch blocks below, so the transaction is rolled back.
            var audiologyTest = await _loadPatientAudiologyTestService.LoadByTestIdAsync(audiologyTestInformationId, cancellationToken);

            var (freeTextSuccess, freeTextMessageId) = await _deletePatientAudiologyTestFreeTextCommentService.DeletePatientAudiologyTestFreeTextCommentAsync(audiologyTestInformationId, cancellationToken);
            if (!freeTextSuccess)
            {
                databaseStoreService.Rollback();
                return (false, freeTextMessageId);
            }

            var (predefinedSuccess, predefinedMessageId) = await _deletePatientAudiologyTestPredefinedCommentService.DeletePatientAudiologyTestPredefinedCommentAsync(audiologyTestInformationId, cancellationToken);
            if (!predefinedSuccess)
            {
                databaseStoreService.Rollback();
                return (false, predefinedMessageId);
            }

            var tagResult = await _predefinedTagAssociationDeleteService.DeleteByReferenceIdAsync(audiologyTestInformationId, cancellationToken);
            // As in the synchronous method, a null tag result counts as failure.
            if (tagResult?.IsOperationSuccessful != true)
            {
                databaseStoreService.Rollback();
                return (false, tagResult?.MessageId ?? PatientManagementMessageIds.GeneralDatabaseFailure);
            }

            // Deletes the test row last, after all items that refer to its id are gone.
            await _deletePatientAudiologyTestDataAccessService.DeletePatientAudiologyTestAsync(audiologyTestInformationId, cancellationToken);

            if (audiologyTest != null)
            {
                // The evaluation is awaited before the commit, so the screening data and the
                // deletion are committed together.
                await _evaluatePatientScreeningInformationService.EvaluateAsync(new[] { audiologyTest.PatientId }, new[] { (TestType)audiologyTest.TestType }, SequenceTypesOf(audiologyTest), cancellationToken);
            }

            databaseStoreService.Commit();
            return (true, null);
        }
        catch (DataStoreException)
        {
            databaseStoreService.Rollback();
            return (false, PatientManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception exception)
        {
            // Rollback happens before logging, so a failing logger cannot leave the transaction
            // open.
            databaseStoreService.Rollback();
            _logger.Error(exception, $"Failure while deleting audiology test with ID: {audiologyTestInformationId}.");
            throw;
        }
    }

    /// <summary>
    /// Turns the nullable sequence group into an array: a value of 3 gives a one-element array
    /// holding (TestSequenceType)3, and null gives an empty array, so the evaluation receives no
    /// sequence type.
    /// </summary>
    private static TestSequenceType[] SequenceTypesOf(AudiologyTestInformation audiologyTest)
    {
        return audiologyTest.SequenceGroupType.HasValue ? new[] { (TestSequenceType)audiologyTest.SequenceGroupType.Value } : new TestSequenceType[0];
    }
}
