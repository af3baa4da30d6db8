/*
 * Recomputes the HasComments flag on patient screening information records and saves only the
 * records whose flag changed, all inside one data store transaction. Evaluate and EvaluateAsync
 * follow the same path: load the stored records, get the predefined and free-text comment states
 * for all requested patients, let OverwriteChanged set the flags and collect the changed ids, then
 * save each changed record. A save that ends in a concurrency failure reloads that single record,
 * re-evaluates it and saves again, up to a fixed number of rounds. Any other save failure or a
 * DataStoreException rolls back and returns a failed result, other exceptions roll back, are
 * logged and rethrown, and otherwise the transaction commits.
 */
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientComment;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientScreeningInformation;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Dto.PatientManagement;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.PatientComment;
using QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Services.PatientComment;

internal class EvaluateOverallPatientCommentService : IEvaluateOverallPatientCommentService
{
    /// <summary>
    /// Created in the constructor from the log factory under the module's logger name; used only to
    /// log unexpected exceptions before they are rethrown.
    /// </summary>
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ILoadPatientScreeningInformationDataAccessService _patientScreeningInformationLoadService;
    private readonly ISavePatientScreeningInformationService _patientScreeningInformationSaveService;
    /// <summary>
    /// Gives, per patient, whether predefined comments are present; its states are combined with
    /// the free-text states to decide each record's flag.
    /// </summary>
    private readonly IEvaluateOverallPatientPredefinedCommentStateDataAccessService _overallPredefinedCommentAssociationEvaluationService;
    private readonly IEvaluatePatientFreeTextCommentStateDataAccessService _overallFreeTextCommentAssociationService;

    /// <summary>
    /// Every dependency is null-checked here, so the methods below never test the fields for null.
    /// </summary>
    public EvaluateOverallPatientCommentService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ILoadPatientScreeningInformationDataAccessService patientScreeningInformationLoadService,
        ISavePatientScreeningInformationService patientScreeningInformationSaveService,
        IEvaluateOverallPatientPredefinedCommentStateDataAccessService overallPredefinedCommentAssociationEvaluationService,
        IEvaluatePatientFreeTextCommentStateDataAccessService overallFreeTextCommentAssociationService)
    {
        // The log factory is checked separately because it is not kept; it only serves to create
        // the logger at the end of the constructor.
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ??
                                   throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _patientScreeningInformationLoadService = patientScreeningInformationLoadService ??
                                                  throw new ArgumentNullException(
                                                      nameof(patientScreeningInformationLoadService));
        _patientScreeningInformationSaveService = patientScreeningInformationSaveService ??
                                                  throw new ArgumentNullException(
                                                      nameof(patientScreeningInformationSaveService));
        _overallPredefinedCommentAssociationEvaluationService =
            overallPredefinedCommentAssociationEvaluationService ??
            throw new ArgumentNullException(nameof(overallPredefinedCommentAssociationEvaluationService));
        _overallFreeTextCommentAssociationService = overallFreeTextCommentAssociationService ??
                                                    throw new ArgumentNullException(
                                                        nameof(overallFreeTextCommentAssociationService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <inheritdoc />
    public DtoBusinessEntity Evaluate(IEnumerable<Guid> patientIds)
    {
        // A null id sequence is rejected before any data store or transaction is touched.
        if (patientIds is null)
        {
            throw new ArgumentOutOfRangeException(nameof(patientIds));
        }

        // Taken before the try block so that both catch blocks can roll back on the same store
        // that started the transaction.
        IProvideDataStoreService databaseStoreService =
            _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices
                .DataStorePatientAndTests);

        try
        {
            databaseStoreService.StartTransaction(null);

            // The ids go to three services, so an array is reused as it is and any other sequence
            // is copied once, which keeps a lazy sequence from being enumerated several times.
            var patientIdList = patientIds as Guid[] ?? patientIds.ToArray();

            List<Model.PatientScreeningInformation> existingPatientScreeningInformationList
                = _patientScreeningInformationLoadService.Load(patientIdList).ToList();

            List<DtoOverallPatientCommentState> dtoOverallPatientPredefinedCommentStates
                = _overallPredefinedCommentAssociationEvaluationService.Evaluate(patientIdList).ToList();

            List<DtoOverallPatientCommentState> dtoOverallFreeTextComments
                = _overallFreeTextCommentAssociationService.Evaluate(patientIdList).ToList();

            // Only records whose flag was set or changed come back here, so unchanged patients are
            // never saved.
            var changedPatientIds = OverwriteChanged(existingPatientScreeningInformationList,
                                                     dtoOverallPatientPredefinedCommentStates,
                                                     dtoOverallFreeTextComments);

            // Counts rounds, the first one included. Trace: round 0 saves the first-loaded record,
            // rounds 1 to 9 reload and save again after a concurrency failure, and round 10
            // reloads, sees 10 >= 10 and fails, so at most ten saves are tried per patient.
            const int maxUpdateOperations = 10;

            foreach (Guid patientId in changedPatientIds)
            {
                // Starts from the record object already changed by OverwriteChanged, so the first
                // save needs no further load or evaluation.
                Model.PatientScreeningInformation? patientScreeningInformation =
                    existingPatientScreeningInformationList.FirstOrDefault(psi => psi is not null && psi.Id == patientId);

                if (patientScreeningInformation is null)
                {
                    continue;
                }

                // Both counters are reset for each patient, so the try limit applies per patient
                // and not to the whole batch.
                var updateOperation = 0;
                var continueUpdateProcedure = true;

                do
                {
                    // The same one-element list feeds the reload and both re-evaluations in later
                    // rounds.
                    var patientIdListWithSinglePatient = new List<Guid> { patientId };

                    // Later rounds exist only after a concurrency failure, so the record is loaded
                    // again to work on the stored copy rather than the one whose save was refused.
                    if (updateOperation > 0)
                    {
                        patientScreeningInformation
                            = _patientScreeningInformationLoadService.Load(patientIdListWithSinglePatient)
                                                                     .FirstOrDefault();

                        // Skips the patient when the record is gone; reaching the try limit rolls
                        // back and reports failure.
                        if (patientScreeningInformation is null || updateOperation >= maxUpdateOperations)
                        {
                            // A missing record only stops work on this patient; a present record
                            // at the limit aborts the whole batch.
                            if (patientScreeningInformation is not null)
                            {
                                databaseStoreService.Rollback();

                                return new DtoBusinessEntity(false,
                                                             PatientManagementMessageIds.FailureWhileEvaluatingPatientScreeningInformation);
                            }

                            // The save is skipped and the do-while ends after the increment, so
                            // the foreach moves on to the next patient and the earlier saves stay
                            // in the transaction.
                            continueUpdateProcedure = false;
                        }

                        if (continueUpdateProcedure)
                        {
                            // Comment states are evaluated again because they may have changed
                            // since the batch evaluation.
                            List<DtoOverallPatientCommentState> updatedOverallPatientPredefinedCommentState =
                                _overallPredefinedCommentAssociationEvaluationService.Evaluate(
                                                       patientIdListWithSinglePatient)
                                                                                     .ToList();

                            List<DtoOverallPatientCommentState> updatedOverallFreeTextCommentState =
                                _overallFreeTextCommentAssociationService.Evaluate(
                                                              patientIdListWithSinglePatient)
                                                                          .ToList();

                            // The returned ids are discarded here; the reloaded record is saved
                            // below even when its flag did not change.
                            OverwriteChanged(new List<Model.PatientScreeningInformation>
                                             {
                                                 patientScreeningInformation
                                             },
                                             updatedOverallPatientPredefinedCommentState,
                                             updatedOverallFreeTextCommentState);
                        }
                    }

                    if (continueUpdateProcedure)
                    {
                        (var isTransactionSuccessful, Guid? messageId) =
                            _patientScreeningInformationSaveService.UpdatePatientScreeningInformation(
                                patientScreeningInformation);

                        // Only a concurrency failure leads to another round; success ends the loop
                        // for this patient and any other failure rolls back and reports failure.
                        if (isTransactionSuccessful)
                        {
                            continueUpdateProcedure = false;
                        }
                        else if (messageId != PatientManagementMessageIds.ConcurrencyFailure)
                        {
                            databaseStoreService.Rollback();

                            return new DtoBusinessEntity(false,
                                                         PatientManagementMessageIds.FailureWhileEvaluatingPatientScreeningInformation);
                        }
                    }

                    // Also counted after a successful save, which does no harm because the loop
                    // ends on that round.
                    updateOperation++;
                } while (continueUpdateProcedure);
            }

            // Reached only when every changed patient was saved or its record is gone.
            databaseStoreService.Commit();

            return new DtoBusinessEntity(true);
        }
        catch (DataStoreException)
        {
            databaseStoreService.Rollback();

            return new DtoBusinessEntity(false,
                                         PatientManagementMessageIds.FailureWhileEvaluatingPatientScreeningInformation);
        }
        catch (Exception exception)
        {
            // Anything else is rolled back, logged and rethrown with its original stack.
            databaseStoreService.Rollback();

            _logger.Error(exception, "Failure while evaluating overall patient risk indicator.");

            throw;
        }
    }

    /// <inheritdoc />
    public async Task<DtoBusinessEntity> EvaluateAsync(
        IEnumerable<Guid> patientIds,
        CancellationToken cancellationToken)
    {
        // Same guard as the synchronous method; the cancellation token is not checked before the
        // transaction starts.
        if (patientIds is null)
        {
            throw new ArgumentOutOfRangeException(nameof(patientIds));
        }

        IProvideDataStoreService databaseStoreService =
            _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices
                .DataStorePatientAndTests);

        try
        {
            // From here on every load, evaluation and save receives the cancellation token.
            databaseStoreService.StartTransaction(null);

            // Materialized once for the same reason as in Evaluate, since three asynchronous calls
            // use the ids.
            var patientIdList = patientIds as Guid[] ?? patientIds.ToArray();

            List<Model.PatientScreeningInformation> existingPatientScreeningInformationList = (
                await _patientScreeningInformationLoadService.LoadAsync(patientIdList, cancellationToken)).ToList();

            List<DtoOverallPatientCommentState> dtoOverallPatientPredefinedCommentStates
                = (await _overallPredefinedCommentAssociationEvaluationService.EvaluateAsync(patientIdList,
                                                                                             cancellationToken))
                .ToList();

            List<DtoOverallPatientCommentState>
                dtoOverallFreeTextComments = (await _overallFreeTextCommentAssociationService.EvaluateAsync(
                                                patientIdList,
                                                cancellationToken))
                                             .ToList();

            // Same batch decision as in Evaluate; only the returned ids are saved.
            var changedPatientIds = OverwriteChanged(existingPatientScreeningInformationList,
                                                     dtoOverallPatientPredefinedCommentStates,
                                                     dtoOverallFreeTextComments);

            // Same per-patient limit as in Evaluate: up to ten save attempts, with the tenth
            // reload round ending in rollback and a failed result.
            const int maxUpdateOperations = 10;

            foreach (Guid patientId in changedPatientIds)
            {
                Model.PatientScreeningInformation? patientScreeningInformation =
                    existingPatientScreeningInformationList.FirstOrDefault(psi => psi is not null && psi.Id == patientId);

                if (patientScreeningInformation is null)
                {
                    continue;
                }

                // Reset per patient, so one patient's retries do not use up another's.
                var updateOperation = 0;
                var continueUpdateProcedure = true;

                do
                {
                    var patientIdListWithSinglePatient = new List<Guid> { patientId };

                    if (updateOperation > 0)
                    {
                        // The record is loaded again after a concurrency failure so the next save
                        // works on the current stored copy.
                        patientScreeningInformation =
                            (await _patientScreeningInformationLoadService.LoadAsync(patientIdListWithSinglePatient,
                                                                                     cancellationToken)).
                            FirstOrDefault();

                        // Gives up on this patient when the record is gone; reaching the limit
                        // rolls back and reports failure.
                        if (patientScreeningInformation is null || updateOperation >= maxUpdateOperations)
                        {
                            // A gone record ends work on this patient only; hitting the limit with
                            // a record still present fails the whole call.
                            if (patientScreeningInformation is not null)
                            {
                                databaseStoreService.Rollback();

                                return new DtoBusinessEntity(false,
                                                             PatientManagementMessageIds.FailureWhileEvaluatingPatientScreeningInformation);
                            }

                            continueUpdateProcedure = false;
                        }

                        if (continueUpdateProcedure)
                        {
                            // Both states are re-evaluated for this patient alone, so the flag
                            // reflects comments added or removed since the first evaluation.
                            List<DtoOverallPatientCommentState> updatedOverallPatientPredefinedCommentState
                                = (await _overallPredefinedCommentAssociationEvaluationService.EvaluateAsync(
                                       patientIdListWithSinglePatient,
                                       cancellationToken)).
                                ToList();

                            List<DtoOverallPatientCommentState>
                                updatedOverallFreeTextCommentState =
                                    (await _overallFreeTextCommentAssociationService.EvaluateAsync(
                                        patientIdListWithSinglePatient,
                                        cancellationToken))
                                    .ToList();

                            // The ids returned here are ignored; the record is saved on this round
                            // whether or not its flag changed.
                            OverwriteChanged(new List<Model.PatientScreeningInformation>
                                             {
                                                 patientScreeningInformation
                                             },
                                             updatedOverallPatientPredefinedCommentState,
                                             updatedOverallFreeTextCommentState);
                        }
                    }

                    if (continueUpdateProcedure)
                    {
                        (bool isTransactionSuccessful, Guid? messageId) =
                            await _patientScreeningInformationSaveService.UpdatePatientScreeningInformationAsync(
                                patientScreeningInformation,
                                cancellationToken);

                        // Retries only on a concurrency failure; success ends the loop for this
                        // patient and any other failure rolls back and reports failure.
                        if (isTransactionSuccessful)
                        {
                            continueUpdateProcedure = false;
                        }
                        else if (messageId != PatientManagementMessageIds.ConcurrencyFailure)
                        {
                            databaseStoreService.Rollback();

                            return new DtoBusinessEntity(false,
                                                         PatientManagementMessageIds.FailureWhileEvaluatingPatientScreeningInformation);
                        }
                    }

                    // Raised after every round; only rounds after a concurrency failure read it.
                    updateOperation++;
                } while (continueUpdateProcedure);
            }

            // Reached only when every changed patient was saved or its record vanished during a
            // retry.
            databaseStoreService.Commit();

            return new DtoBusinessEntity(true);
        }
        catch (DataStoreException)
        {
            // A data store failure becomes a failed result, without logging or rethrowing.
            databaseStoreService.Rollback();

            return new DtoBusinessEntity(false,
                                         PatientManagementMessageIds.FailureWhileEvaluatingPatientScreeningInformation);
        }
        catch (Exception exception)
        {
            // A cancellation exception raised by an awaited call also lands here, so it rolls
            // back, is logged as a failure and is rethrown.
            databaseStoreService.Rollback();

            _logger.Error(exception, "Failure while evaluating overall patient risk indicator.");

            throw;
        }
    }

    /// <summary>
    /// Writes HasComments on each non-null record from the first predefined and first free-text
    /// state whose PatientId matches the record's Id, and returns the ids it touched. The records
    /// are changed in place, and callers save those same objects. Example: a record with true, a
    /// predefined state with HasComment false and no free-text state becomes false and is returned;
    /// a record with false and a free-text state with HasComment true becomes true and is returned.
    /// </summary>
    private HashSet<Guid> OverwriteChanged(
        List<Model.PatientScreeningInformation> existingPatientScreeningInformationList,
        List<DtoOverallPatientCommentState> dtoOverallPredefinedComments,
        List<DtoOverallPatientCommentState> dtoOverallFreeTextComments)
    {
        var returnValue = new HashSet<Guid>();

        foreach (Model.PatientScreeningInformation? existingPatientScreeningInformation in
                 existingPatientScreeningInformationList)
        {
            if (existingPatientScreeningInformation is null)
            {
                continue;
            }

            var dtoOverallPredefinedComment = dtoOverallPredefinedComments.FirstOrDefault(x => x?.PatientId ==
                existingPatientScreeningInformation.Id);

            var dtoOverallFreeTextComment = dtoOverallFreeTextComments.FirstOrDefault(x => x?.PatientId ==
                existingPatientScreeningInformation.Id);

            // With no state of either kind the flag is forced to false and the id is returned even
            // if it was already false, so such records are always saved.
            if (dtoOverallPredefinedComment is null && dtoOverallFreeTextComment is null)
            {
                existingPatientScreeningInformation.HasComments = false;

                returnValue.Add(existingPatientScreeningInformation.Id);

                continue;
            }

            var isItemModified = false;

            // A true flag stays true when at least one of the states reports a comment, and only
            // then is nothing saved for it.
            if (existingPatientScreeningInformation.HasComments == true)
            {
                if (dtoOverallPredefinedComment?.HasComment != true)
                {
                    if (dtoOverallFreeTextComment?.HasComment != true)
                    {
                        existingPatientScreeningInformation.HasComments = false;

                        isItemModified = true;
                    }
                }
            }
            else
            {
                // Any flag other than true becomes true when either state reports a comment;
                // otherwise it is left as it is and not returned.
                if (dtoOverallPredefinedComment?.HasComment == true || dtoOverallFreeTextComment?.HasComment == true)
                {
                    existingPatientScreeningInformation.HasComments = true;

                    isItemModified = true;
                }
            }

            if (isItemModified)
            {
                returnValue.Add(existingPatientScreeningInformation.Id);
            }
        }

        return returnValue;
    }
}
