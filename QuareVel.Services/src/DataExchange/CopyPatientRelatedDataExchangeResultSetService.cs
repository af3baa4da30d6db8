/*
 * Copies the part of a source data-exchange result set that belongs to a given set of patients
 * into a target result set. Entity types are first scanned in parallel: entities linked to one of
 * the patients, and the Patient records themselves, are copied, the ids of copied entities are
 * collected, and types carrying additional test detail data are only noted. After that scan,
 * detail entities whose reference id is among the collected ids are copied, and ABR Jewett markers
 * are attached to the ABR test information in the target. Failures other than cancellation are
 * logged and rethrown.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.DataExchange.Services;
using QuareVel.DataExchangeManagement.Extentsions.DataExchangeResultSets;
using QuareVel.DataExchangeManagement.Model.DataExchangeResultSets;
using QuareVel.Infrastructure.DataLayer.Contracts.Services;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;
using QuareVel.PatientManagement.Contracts.Model;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataExchange
{
    public class CopyPatientRelatedDataExchangeResultSetService : IProvidePatientRelatedDataExchangeResultSetCopyService
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        /// <summary>
        /// Requires non-null arguments and at least one patient id; asking to copy the patient
        /// result set as well throws NotImplementedException, so callers must pass false. The token
        /// is checked once per entity type and is also passed to Task.Run.
        /// </summary>
        public async Task CopyAsync(List<Guid> patientIds, DataExchangeResultSet sourceDataExchangeResultSet, DataExchangeResultSet targetDataExchangeResultSet, bool copyPatientResultSet, CancellationToken cancellationToken)
        {
            if(patientIds == null)
            {
                throw new ArgumentNullException(nameof(patientIds));
            }
            if(sourceDataExchangeResultSet == null)
            {
                throw new ArgumentNullException(nameof(sourceDataExchangeResultSet));
            }
            if(targetDataExchangeResultSet == null)
            {
                throw new ArgumentNullException(nameof(targetDataExchangeResultSet));
            }
            if(!patientIds.Any())
            {
                throw new ArgumentOutOfRangeException(nameof(patientIds));
            }

            if(copyPatientResultSet)
            {
                throw new NotImplementedException(nameof(copyPatientResultSet));
            }

            try
            {
                // Concurrent bags, because the parallel body adds to them from several threads at
                // once; the ids link copied entities to their detail data, and the types defer
                // detail entities until all ids are known.
                var relatedPatientDataPrimaryIds = new ConcurrentBag<Guid>();
                var additionalTestDataTypes = new ConcurrentBag<Type>();
                // The source enumerates entity types. Each type is handled on its own and only by
                // the first branch it matches, so a type carrying a patient reference and also
                // detail data is copied as patient-related and never reaches the detail branch.
                await Task.Run(() => Parallel.ForEach(sourceDataExchangeResultSet, 
                                                      entityType =>
                                                      {
                                                          // Cancellation is checked only when a type's
                                                          // iteration starts; work already running for other
                                                          // types is not interrupted by this check.
                                                          cancellationToken.ThrowIfCancellationRequested();
                                                          
                                                          var entityTypeInterfaces = entityType.GetInterfaces();
                                                          
                                                          try
                                                          {
                                                              if(entityTypeInterfaces.Contains(typeof(IProvidePatientReference)))
                                                              {
                                                                  // Keeps entities whose patient id is set and listed.
                                                                  // Example: with patient ids {P1}, entities with
                                                                  // PatientId P1, P2 and Guid.Empty yield only the P1
                                                                  // entity.
                                                                  var entityCollection = sourceDataExchangeResultSet.Get(entityType)
                                                                                                                     .Cast<IProvidePatientReference>()
                                                                                                                     .Where(t => (t.PatientId != Guid.Empty) && patientIds.Contains(t.PatientId))
                                                                                                                     .ToList();

                                                                  // Types with no matching entity add nothing to the
                                                                  // target.
                                                                  if(entityCollection.Any())
                                                                  {
                                                                      targetDataExchangeResultSet.TryAddResults(entityType, entityCollection);

                                                                      // Note: Save all referenced primary Ids needed for exchange
                                                                      if(entityTypeInterfaces.Contains(typeof(IProvideEntityWithId)))
                                                                      {
                                                                          // The ids of copied entities are matched later
                                                                          // against the ReferenceId of detail entities, so
                                                                          // they must be recorded before the second phase
                                                                          // runs.
                                                                          var entityIdCollection = entityCollection.Cast<IProvideEntityWithId>()
                                                                                                                   .Select(ewi => ewi.Id)
                                                                                                                   .ToList();

                                                                          // The collected ids end up in the bag and later
                                                                          // select the additional test detail data to copy.
                                                                          if(entityIdCollection.Any()) Parallel.ForEach(entityIdCollection, relatedPatientDataPrimaryIds.Add);
                                                                      }
                                                                  }
                                                              }
                                                              else if(entityTypeInterfaces.Contains(typeof(IProvideOptionalPatientReference)))
                                                              {
                                                                  // Same as above for optional references: entities
                                                                  // without a patient id are left out, and the rest
                                                                  // need a listed patient id.
                                                                  var entityCollection = sourceDataExchangeResultSet.Get(entityType)
                                                                                                                     .Cast<IProvideOptionalPatientReference>()
                                                                                                                     .Where(t => t.PatientId.HasValue && patientIds.Contains(t.PatientId.Value))
                                                                                                                     .ToList();

                                                                  if(entityCollection.Any())
                                                                  {
                                                                      targetDataExchangeResultSet.TryAddResults(entityType, entityCollection);

                                                                      // Note: Save all referenced primary Ids needed for exchange
                                                                      if(entityTypeInterfaces.Contains(typeof(IProvideEntityWithId)))
                                                                      {
                                                                          var entityIdCollection = entityCollection.Cast<IProvideEntityWithId>()
                                                                                                                   .Select(ewi => ewi.Id)
                                                                                                                   .ToList();

                                                                          // Ids from this branch feed the same bag, so detail
                                                                          // data can also refer to optionally patient-linked
                                                                          // entities.
                                                                          if(entityIdCollection.Any()) Parallel.ForEach(entityIdCollection, relatedPatientDataPrimaryIds.Add);
                                                                      }
                                                                  }
                                                              }
                                                              else if(entityTypeInterfaces.Contains(typeof(IProvideAdditionalTestDetailData)))
                                                              {
                                                                  // Detail entities cannot be filtered yet, since the
                                                                  // ids they refer to may still be added by other
                                                                  // types processed in parallel.
                                                                  additionalTestDataTypes.Add(entityType);
                                                              }
                                                              else if(entityType == typeof(Patient))
                                                              {
                                                                  // The Patient type itself is matched by its own Id
                                                                  // instead of a patient reference.
                                                                  var entityCollection = sourceDataExchangeResultSet.Get(entityType)
                                                                                                                    .Cast<Patient>()
                                                                                                                    .Where(t => patientIds.Contains(t.Id))
                                                                                                                    .ToList();

                                                                  // Unlike the other branches, this call runs even
                                                                  // when no patient matched.
                                                                  targetDataExchangeResultSet.TryAddResults(entityType, entityCollection);
                                                              }
                                                          }
                                                          catch(Exception exception) when (!(exception is OperationCanceledException))
                                                          {
                                                              // Logs which entity type failed, then rethrows so
                                                              // the parallel loop stops starting new iterations
                                                              // and reports the error; cancellation passes through
                                                              // without this log.
                                                              Logger.Error(exception, $"Failure while copying data of type {entityType}");

                                                              throw;
                                                          }
                                                      }),
                                 cancellationToken);

                // Find additional test data
                foreach(var dataType in additionalTestDataTypes)
                {
                    // Runs only after the whole parallel scan, so every id collected from any type
                    // is available. A detail entity is copied when its ReferenceId equals one of
                    // those ids, for example a row whose ReferenceId is the Id of an entity copied
                    // in the first phase.
                    var additionalTestData = sourceDataExchangeResultSet.Get(dataType)?
                                                                        .Cast<IProvideAdditionalTestDetailData>()
                                                                        .Where(t => relatedPatientDataPrimaryIds.Any(id => id == t.ReferenceId))
                                                                        .ToArray();
                    // A detail type with no entities in the source, or none matching, adds
                    // nothing.
                    if((additionalTestData != null) && additionalTestData.Any())
                    {
                        targetDataExchangeResultSet.TryAddResults(dataType, additionalTestData);
                    }
                }

                // Find missing data for abr master results
                foreach(var dataType in additionalTestDataTypes)
                {
                    // Only the Jewett marker type gets this extra step; other detail types stay as
                    // copied above.
                    if(dataType == typeof(AbrQuickJewettMarker))
                    {
                        // Takes every marker from the source, not only those copied above; markers
                        // whose test information is not in the target are dropped by the lookup
                        // below.
                        var abrJewettMarkers = sourceDataExchangeResultSet?.Get(dataType)?.Cast<AbrQuickJewettMarker>()?.ToArray();
                        if((abrJewettMarkers != null) && abrJewettMarkers.Any())
                        {
                            // Reads the ABR test information already present in the target, so
                            // markers can only be attached to tests that were copied or were there
                            // before.
                            var abrTestInformationCollection = targetDataExchangeResultSet.Get<AbrQuickTestInformation>().ToList();

                            foreach(var abrJewettMarker in abrJewettMarkers)
                            {
                                // Each marker goes to the test information whose Id equals its
                                // ReferenceId; with several matches the first one is used.
                                var abrTestInformation = abrTestInformationCollection?.FirstOrDefault(t => t.Id == abrJewettMarker.ReferenceId);
                                if(abrTestInformation != null)
                                {
                                    if(abrTestInformation?.AbrQuickJewettMarkers != null)
                                    {
                                        // This changes the test information object held by the
                                        // target, so the marker is reachable from its test as well
                                        // as, if copied above, as a separate result.
                                        abrTestInformation.AbrQuickJewettMarkers.Add(abrJewettMarker);
                                    }
                                    else
                                    {
                                        // A test without a marker collection gets a new observable
                                        // collection holding this marker.
                                        abrTestInformation.AbrQuickJewettMarkers = new System.Collections.ObjectModel.ObservableCollection<AbrQuickJewettMarker>{abrJewettMarker};
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception exception) when(!(exception is OperationCanceledException))
            {
                // Logs again at this level, including failures rethrown from the parallel scan,
                // then rethrows; an OperationCanceledException is rethrown without logging.
                Logger.Error(exception, $"Failure while copying result set.");

                throw;
            }
        }
    }
}
