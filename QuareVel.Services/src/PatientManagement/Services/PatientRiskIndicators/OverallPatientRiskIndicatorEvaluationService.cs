/*
 * Recomputes the overall risk indicator for a set of patients and writes it onto their stored
 * screening information, in a synchronous and an asynchronous form that follow the same steps.
 * Each call opens a transaction on the patient-and-tests data store, loads the current screening
 * records and asks the risk data access service for fresh values. OverwriteChanged then applies
 * those values in memory and reports which patients changed, and only those patients are saved.
 * Each save runs in a retry loop that reloads and re-evaluates after a concurrency failure. Data
 * store errors become a failed DtoBusinessEntity; other exceptions are logged and rethrown after
 * rollback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientRiskIndicators;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientScreeningInformation;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Dto.RiskIndicatorManagement;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation;
using QuareVel.PatientManagement.Model;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;

//====================================================================================================================
// Add namespaces for component specific exceptions before this line
//====================================================================================================================

namespace QuareVel.PatientManagement.Services.PatientRiskIndicators
{
  /// <summary>
  ///   The service that triggers evaluation of the overall patient risk indicator.
  /// </summary>
  internal class OverallPatientRiskIndicatorEvaluationService : IEvaluateOverallPatientRiskIndicatorService
  {
    /// <summary>
    /// Created in the constructor under Constants.LoggerName; used only on the path that logs and
    /// rethrows unexpected exceptions.
    /// </summary>
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ILoadPatientScreeningInformationDataAccessService _patientScreeningInformationLoadService;
    private readonly ISavePatientScreeningInformationService _patientScreeningInformationSaveService;
    /// <summary>
    /// Produces per-patient DtoPatientOverallRiskIndicator values, and is called again for a single
    /// patient during retries.
    /// </summary>
    private readonly IEvaluatePatientRiskIndicatorDataAccessService _evaluateOverallPatientRiskIndicatorDataAccessService;

    /// <summary>
    ///   Creates a new instance of <see cref="OverallPatientRiskIndicatorEvaluationService"/>.
    /// </summary>
    public OverallPatientRiskIndicatorEvaluationService(
      ILogFactoryService logFactoryService,
      IProvideDataStoreFactoryService dataStoreFactoryService,
      ILoadPatientScreeningInformationDataAccessService patientScreeningInformationLoadService,
      ISavePatientScreeningInformationService patientScreeningInformationSaveService,
      IEvaluatePatientRiskIndicatorDataAccessService evaluateOverallPatientRiskIndicatorDataAccessService)
    {
      // The factory is checked first but used last, after every other dependency has passed its
      // null check.
      if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));
      _dataStoreFactoryService = dataStoreFactoryService ?? 
                                 throw new ArgumentNullException(nameof(dataStoreFactoryService));
      _patientScreeningInformationLoadService = patientScreeningInformationLoadService ?? 
                                                throw new ArgumentNullException(nameof(patientScreeningInformationLoadService));
      _patientScreeningInformationSaveService = patientScreeningInformationSaveService ?? 
                                                throw new ArgumentNullException(nameof(patientScreeningInformationSaveService));
      _evaluateOverallPatientRiskIndicatorDataAccessService = evaluateOverallPatientRiskIndicatorDataAccessService ?? 
                                                              throw new ArgumentNullException(nameof(evaluateOverallPatientRiskIndicatorDataAccessService));

      _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <inheritdoc/>
    public DtoBusinessEntity Evaluate(IEnumerable<Guid> patientIds)
    {
      // A null sequence is rejected with ArgumentOutOfRangeException before any transaction is
      // opened.
      if (patientIds == null) throw new ArgumentOutOfRangeException(nameof(patientIds));

      var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
      // The try also covers StartTransaction, so a failure there reaches the same rollback
      // handling.
      try
      {
        databaseStoreService.StartTransaction();

        // Reuses the argument when it is already an array and otherwise materializes it once, so a
        // lazy sequence is not enumerated separately by the load and by the evaluation.
        var patientIdList = patientIds as Guid[] ?? patientIds.ToArray();
        // ToList fixes the loaded records; OverwriteChanged mutates these very objects, and the
        // loop below saves them.
        var existingPatientScreeningInformationList = _patientScreeningInformationLoadService.Load(patientIdList).ToList();
        var dtoOverallPatientRisks = _evaluateOverallPatientRiskIndicatorDataAccessService.Evaluate(patientIdList).ToList();

        var patientIdsThatWereChanged = OverwriteChanged(existingPatientScreeningInformationList, dtoOverallPatientRisks);
        
        // ensure best try
        int maxUpdateOperations = 10;
        
        // Patients whose indicator did not change are never saved. For each changed patient the
        // do-while makes at most ten save attempts. Pass 0 saves the already updated record, and
        // passes 1 to 9 reload, re-evaluate and save. Pass 10 reloads once more, sees
        // updateOperation >= maxUpdateOperations and stops without saving.
        foreach (var patientId in patientIdsThatWereChanged)
        {
          // Finds the record again by ID in the loaded list; null entries are passed over by the
          // ?. comparison, and if several records share the ID, the first is the one saved.
          var patientScreeningInformation = existingPatientScreeningInformationList.FirstOrDefault(psi => psi?.Id == patientId);

          // Every ID from OverwriteChanged belongs to a non-null record in this same list, so the
          // lookup finds it.
          if (patientScreeningInformation != null)
          {
            // Loop over all changes and trying to save changed objects on max. It is possible, that an other person uses the same patient as this instance
            // has loaded and changed but haven't commited yet.
            
            int updateOperation = 0;
            // The loop runs until a save succeeds, a non-concurrency failure occurs, the reload
            // finds no record, or the attempt limit is reached.
            bool continueUpdateProcedure = true;
            
            do
            {
              // A single-ID list, used for reloading and re-evaluating this patient only.
              List<Guid>  patientIdListWithSinglePatient = new List<Guid>() { patientId };
              
              // If there are multiple update operations and the test was modified earlier, reload the test information.
              if (updateOperation > 0)
              {
                // The reload happens before the limit check, so the final pass still reads the
                // record once even though it will not save it; a record that has disappeared ends
                // this patient's loop without an error.
                patientScreeningInformation = _patientScreeningInformationLoadService.Load(patientIdListWithSinglePatient).FirstOrDefault();
                if (patientScreeningInformation == null || updateOperation >= maxUpdateOperations)
                {
                  continueUpdateProcedure = false;
                }
                
                if (continueUpdateProcedure)
                {
                  var dtoOverallPatientRiskIndicatorList = _evaluateOverallPatientRiskIndicatorDataAccessService.Evaluate(patientIdListWithSinglePatient).ToList();
                  // Applies the fresh value to the reloaded record; the returned set is ignored,
                  // so the save below runs even when the reloaded record already holds the new
                  // value.
                  OverwriteChanged(new List<Model.PatientScreeningInformation>() { patientScreeningInformation }, dtoOverallPatientRiskIndicatorList); // because patientScreeningInformation are "root objects" the collection is overwritten
                }
              }

              // try to update
              if (continueUpdateProcedure)
              {
                (bool saveWasSuccessful, Guid? failureMessageId) = _patientScreeningInformationSaveService.UpdatePatientScreeningInformation(patientScreeningInformation);
                // Success ends the loop; on failure, the returned message ID decides whether
                // another pass follows.
                if (saveWasSuccessful)
                {
                  continueUpdateProcedure = false;
                }
                else
                {
                  // Only ConcurrencyFailure leads to another pass; any other failure ends this
                  // patient's attempts without throwing, and the remaining patients are still
                  // processed.
                  if (failureMessageId != PatientManagementMessageIds.ConcurrencyFailure)
                  {
                    // there is no harm in making at least one additional update. 
                    // Therefor this strategy is rather simple pragmatic threaded as a edge case. 
                    // Just make no update if there is only one
                    continueUpdateProcedure = false;
                  }
                }
              }
              
              // Counts passes, not successful saves; the value drives both the reload branch and
              // the limit check.
              updateOperation++;
            }
            while (continueUpdateProcedure);
          }
        }
        
        // A single commit after all patients, so every save in this call shares one transaction,
        // and the method reports success even for patients whose retries ended without a
        // successful save.
        databaseStoreService.Commit();

        return new DtoBusinessEntity(isOperationSuccessful: true);
      }
      catch (DataStoreException)
      {
        // DataStoreException becomes a result instead of an exception: rollback, then a failed
        // DtoBusinessEntity carrying FailureWhileEvaluatingPatientScreeningInformation, with
        // nothing logged.
        databaseStoreService.Rollback();
        
        return new DtoBusinessEntity(
          isOperationSuccessful: false, 
          messageId: PatientManagementMessageIds.FailureWhileEvaluatingPatientScreeningInformation);
      }
      catch (Exception e)
      {
        // Any other exception is rolled back, logged with its details and rethrown unchanged.
        databaseStoreService.Rollback();
        
        _logger.Error(exception: e, $"Failure while evaluating overall patient risk indicator.");
        throw;
      }
    }

    /// <inheritdoc/>
    public async Task<DtoBusinessEntity> EvaluateAsync(IEnumerable<Guid> patientIds, CancellationToken cancellationToken)
    {
      // Mirrors Evaluate step for step; only the data calls are awaited, and they receive the
      // cancellation token.
      if (patientIds == null) throw new ArgumentOutOfRangeException(nameof(patientIds));

      var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
      try
      {
        databaseStoreService.StartTransaction();

        var patientIdList = patientIds as Guid[] ?? patientIds.ToArray();
        var existingPatientScreeningInformationList = (await _patientScreeningInformationLoadService.LoadAsync(patientIdList, cancellationToken)).ToList();
        var dtoOverallPatientRisks = (await _evaluateOverallPatientRiskIndicatorDataAccessService.EvaluateAsync(patientIdList, cancellationToken)).ToList();

        var patientIdsThatWereChanged = OverwriteChanged(existingPatientScreeningInformationList, dtoOverallPatientRisks);
        
        // ensure best try
        int maxUpdateOperations = 10;
        
        foreach (var patientId in patientIdsThatWereChanged)
        {
          var patientScreeningInformation = existingPatientScreeningInformationList.FirstOrDefault(psi => psi?.Id == patientId);

          if (patientScreeningInformation != null)
          {
            // Loop over all changes and trying to save changed objects on max. It is possible, that an other person uses the same patient as this instance
            // has loaded and changed but haven't commited yet.
            
            int updateOperation = 0;
            bool continueUpdateProcedure = true;
            
            do
            {
              List<Guid>  patientIdListWithSinglePatient = new List<Guid>() { patientId };
              
              // If there are multiple update operations and the test was modified earlier, reload the test information.
              if (updateOperation > 0)
              {
                patientScreeningInformation = (await _patientScreeningInformationLoadService.LoadAsync(patientIdListWithSinglePatient, cancellationToken)).FirstOrDefault();
                if (patientScreeningInformation == null || updateOperation >= maxUpdateOperations)
                {
                  continueUpdateProcedure = false;
                }
                
                if (continueUpdateProcedure)
                {
                  var dtoOverallPatientRiskIndicatorList = (await _evaluateOverallPatientRiskIndicatorDataAccessService.EvaluateAsync(patientIdListWithSinglePatient, cancellationToken)).ToList();
                  OverwriteChanged(new List<Model.PatientScreeningInformation>() { patientScreeningInformation }, dtoOverallPatientRiskIndicatorList); // because patientScreeningInformation are "root objects" the collection is overwritten
                }
              }

              // try to update
              if (continueUpdateProcedure)
              {
                // Item1 is the success flag and Item2 the failure message ID, the same pair
                // Evaluate deconstructs.
                var result = await _patientScreeningInformationSaveService.UpdatePatientScreeningInformationAsync(patientScreeningInformation, cancellationToken);
                if (result.Item1)
                {
                  continueUpdateProcedure = false;
                }
                else
                {
                  // Same rule as in Evaluate: only a concurrency failure leads to a
                  // reload-and-retry pass.
                  if (result.Item2 != PatientManagementMessageIds.ConcurrencyFailure)
                  {
                    // there is no harm in making at least one additional update. 
                    // Therefor this strategy is rather simple pragmatic threaded as a edge case. 
                    // Just make no update if there is only one
                    continueUpdateProcedure = false;
                  }
                }
              }
              
              updateOperation++;
            }
            while (continueUpdateProcedure);
          }
        }
        
        // One commit for the whole batch, as in Evaluate.
        databaseStoreService.Commit();

        return new DtoBusinessEntity(isOperationSuccessful: true);
      }
      catch (DataStoreException)
      {
        databaseStoreService.Rollback();
        
        return new DtoBusinessEntity(
          isOperationSuccessful: false, 
          messageId: PatientManagementMessageIds.FailureWhileEvaluatingPatientScreeningInformation);
      }
      catch (Exception e)
      {
        // If cancellation surfaces as an OperationCanceledException, it arrives here: the
        // transaction is rolled back, the exception is logged as an error and rethrown.
        databaseStoreService.Rollback();
        
        _logger.Error(exception: e, $"Failure while evaluating overall patient risk indicator.");
        throw;
      }
    }
    
    /// <summary>
    /// Applies fresh risk values to the loaded records in place and returns the IDs of the records
    /// it modified. Only the value Yes is ever stored; any other value, a null value or a missing
    /// DTO leaves the indicator null. For example, stored null with DTO Yes becomes Yes and counts
    /// as changed. Stored Yes with DTO No is cleared and counts as changed. Stored null with DTO No
    /// is left untouched and does not count.
    /// </summary>
    private HashSet<Guid> OverwriteChanged(List<Model.PatientScreeningInformation> existingPatientScreeningInformationList, List<DtoPatientOverallRiskIndicator> dtoOverallPatientRisks)
    {
      // A set, so each patient ID appears once even if several records share it.
      HashSet<Guid> changedPatientIds = new HashSet<Guid>();
        
      foreach (var existingPatientScreeningInformation in existingPatientScreeningInformationList)
      {
        if (existingPatientScreeningInformation != null)
        {
          // Matches the DTO's PatientId against the record's Id; with several DTOs for one patient
          // the first wins, and null DTO entries are skipped.
          var matchingDtoOverallRiskIndicator = dtoOverallPatientRisks.FirstOrDefault(x => x?.PatientId == existingPatientScreeningInformation.Id);
          if (matchingDtoOverallRiskIndicator == null)
          {
            // With no DTO for this patient, the indicator is cleared and the ID is reported as
            // changed even when the indicator was already null, so such patients are always saved.
            existingPatientScreeningInformation.OverallRiskIndicator = null;
            changedPatientIds.Add(existingPatientScreeningInformation.Id);
          }
          else
          {
            bool changed = false;
            
            if (matchingDtoOverallRiskIndicator.OverallRiskIndicatorValueType != null &&
                matchingDtoOverallRiskIndicator.OverallRiskIndicatorValueType == RiskIndicatorValueType.Yes)
            {
              // Writing Yes over a stored Yes does not count as a change.
              if (existingPatientScreeningInformation.OverallRiskIndicator != matchingDtoOverallRiskIndicator.OverallRiskIndicatorValueType)
              {
                existingPatientScreeningInformation.OverallRiskIndicator = matchingDtoOverallRiskIndicator.OverallRiskIndicatorValueType;
                changed = true;
              }
            }
            else if (existingPatientScreeningInformation.OverallRiskIndicator != null)
            {
              // Any non-Yes result clears a stored indicator; an indicator that is already null is
              // left as it is, with no change reported.
              existingPatientScreeningInformation.OverallRiskIndicator = null;
              changed = true;
            }
            
            if (changed)
            {
              // Only records actually modified are reported, which keeps unchanged patients out of
              // the save loop.
              changedPatientIds.Add(existingPatientScreeningInformation.Id);
            }
          }
        }
      }
      
      return changedPatientIds;
    }
    
  }
}
