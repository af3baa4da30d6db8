/*
 * Copies the entities in one data exchange result set that belong to a given set of patients into
 * another result set. A parallel pass over every entity type in the source copies patient
 * information, screening records and entities with a required or optional patient reference. The
 * same pass also collects the Ids of copied entities and the types that carry additional test
 * detail data, storing both in concurrent bags. Two sequential passes then use those bags: detail
 * data is copied when its ReferenceId matches a collected Id, and ABR Jewett markers are copied
 * when their ReferenceId matches an AbrQuickTestInformation already in the target. Failures are
 * logged and rethrown, except for cancellation.
 */
using System.Collections.Concurrent;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr;
using QuareVel.JALROVEX.Services.Contracts.DataExchange;
using QuareVel.JALROVEX.Services.Model;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.Dto.PatientManagement;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Model;
using QuareVel.PatientManagement.Model;

namespace QuareVel.JALROVEX.Services.DataExchange
{
    internal class CopyPatientRelatedDataExchangeResultSetService : IProvidePatientRelatedDataExchangeResultSetCopyService
    {
        /// <summary>
        /// Logger created once in the constructor and shared by the parallel loop bodies.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Throws on a null factory, so every instance has a usable logger.
        /// </summary>
        public CopyPatientRelatedDataExchangeResultSetService(ILogFactoryService logFactoryService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            this._logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Requires non-null result sets and a non-empty patient id list. The target must be filled
        /// by the parallel pass before the later passes run, because the Jewett marker pass reads
        /// its AbrQuickTestInformation entries back from the target.
        /// </summary>
        public async Task CopyAsync(List<Guid> patientIds, IDataExchangeResultSet sourceDataExchangeResultSet, IDataExchangeResultSet targetDataExchangeResultSet, bool copyPatientResultSet, CancellationToken cancellationToken)
        {
            if (patientIds == null)
            {
                throw new ArgumentNullException(nameof(patientIds));
            }

            if (sourceDataExchangeResultSet == null)
            {
                throw new ArgumentNullException(nameof(sourceDataExchangeResultSet));
            }

            if (targetDataExchangeResultSet == null)
            {
                throw new ArgumentNullException(nameof(targetDataExchangeResultSet));
            }

            if (!patientIds.Any())
            {
                throw new ArgumentOutOfRangeException(nameof(patientIds));
            }

            if (copyPatientResultSet)
            {
                throw new NotImplementedException(nameof(copyPatientResultSet));
            }

            try
            {
                // Concurrent collections, because the parallel loop bodies add to them from
                // several threads at once.
                var relatedPatientDataPrimaryIds = new ConcurrentBag<Guid>();
                var additionalTestDataTypes = new ConcurrentBag<Type>();

                // Parallel.ForEach blocks, so it runs on a pool thread to keep this method
                // awaitable. The token only stops the task from starting; once the loop runs,
                // cancellation is checked at the start of each entity type.
                await Task
                    .Run(() =>
                        {
                            Parallel
                                .ForEach(
                                    sourceDataExchangeResultSet.GetEntityTypes(),
                                    entityType =>
                                    {
                                        cancellationToken.ThrowIfCancellationRequested();

                                        // A null entity type yields null interfaces, so it matches
                                        // none of the checks below and is skipped.
                                        var interfaces = entityType?.GetInterfaces();

                                        try
                                        {
                                            // This is an exact type match, so derived types fall
                                            // through to the interface checks.
                                            if (entityType == typeof(DtoPatientInformation))
                                            {
                                                // An entry with a null Patient does not throw; it is
                                                // compared using the fallback id instead.
                                                var list = sourceDataExchangeResultSet
                                                    .GetEntities<DtoPatientInformation>()
                                                    .Where(t => patientIds.Contains(t.Patient?.Id ?? Guid.Empty))
                                                    .ToList();

                                                targetDataExchangeResultSet.AddEntityRange(entityType, list);
                                                return;
                                            }

                                            if (entityType == typeof(PatientScreeningInformation))
                                            {
                                                // Screening records are matched on their own Id,
                                                // which is compared against the patient ids.
                                                var list = sourceDataExchangeResultSet
                                                    .GetEntities<PatientScreeningInformation>()
                                                    .Where(t => patientIds.Contains(t.Id))
                                                    .ToList();

                                                targetDataExchangeResultSet.AddEntityRange(entityType, list);
                                                return;
                                            }

                                            // For example, with patientIds {A}, entities T1
                                            // (PatientId A, Id X) and T2 (PatientId B) yield only
                                            // T1, and X is collected for the detail data pass.
                                            if (interfaces != null && interfaces.Contains(typeof(IProvidePatientReference)))
                                            {
                                                var list = sourceDataExchangeResultSet
                                                    .GetEntities(entityType)
                                                    .Cast<IProvidePatientReference>()
                                                    .Where(t => t != null && t.PatientId != Guid.Empty && patientIds.Contains(t.PatientId))
                                                    .ToList();

                                                if (list.Any())
                                                {
                                                    targetDataExchangeResultSet.AddEntityRange(entityType, list);

                                                    // Returning here also skips the later interface
                                                    // checks for this type, including registration as
                                                    // additional test detail data.
                                                    if (!interfaces.Contains(typeof(IProvideEntityWithId)))
                                                    {
                                                        return;
                                                    }

                                                    var relatedEntityIds = list.Cast<IProvideEntityWithId>().Where(ewi => ewi != null).Select(ewi => ewi.Id).ToList();

                                                    if (relatedEntityIds.Any())
                                                    {
                                                        // The collected ids select the additional test
                                                        // detail data copied below.
                                                        Parallel.ForEach(relatedEntityIds, relatedPatientDataPrimaryIds.Add);
                                                    }
                                                }
                                            }

                                            // This branch is reached only when the
                                            // required-reference branch did not return early, for
                                            // example when it found no matching entities.
                                            if (interfaces != null && interfaces.Contains(typeof(IProvideOptionalPatientReference)))
                                            {
                                                var list = sourceDataExchangeResultSet
                                                    .GetEntities(entityType)
                                                    .Cast<IProvideOptionalPatientReference>()
                                                    .Where(t => t is { PatientId: not null } && patientIds.Contains(t.PatientId.Value))
                                                    .ToList();

                                                if (list.Any())
                                                {
                                                    targetDataExchangeResultSet.AddEntityRange(entityType, list);

                                                    if (!interfaces.Contains(typeof(IProvideEntityWithId)))
                                                    {
                                                        return;
                                                    }

                                                    var relatedEntityIds = list.Cast<IProvideEntityWithId>().Where(ewi => ewi != null).Select(ewi => ewi.Id).ToList();

                                                    if (relatedEntityIds.Any())
                                                    {
                                                        Parallel.ForEach(relatedEntityIds, relatedPatientDataPrimaryIds.Add);
                                                    }
                                                }
                                            }

                                            // Detail types are only recorded here and are filtered
                                            // after the loop, when every Id has been collected.
                                            if (interfaces != null && interfaces.Contains(typeof(IProvideAdditionalTestDetailData)))
                                            {
                                                additionalTestDataTypes.Add(entityType);
                                            }
                                        }
                                        catch (Exception ex) when (ex is not OperationCanceledException)
                                        {
                                            // The entity type is logged before rethrowing, so a
                                            // failure can be traced to the type that caused it.
                                            this._logger.Error(ex, $"Failure while copying data of type {entityType}");
                                            throw;
                                        }
                                    });
                        },
                        cancellationToken);

                // Runs after the parallel pass so the target already holds every patient-linked
                // entity; only entities whose ReferenceId is the Id of a copied entity are copied.
                // ABR Jewett markers are left to the pass below.
                foreach (var additionalTestDataType in additionalTestDataTypes)
                {
                    // Continuing this example, a detail entity with ReferenceId X is copied and
                    // one with ReferenceId Y is not.
                    if (additionalTestDataType == null || additionalTestDataType == typeof(AbrQuickJewettMarker))
                    {
                        continue;
                    }

                    var entities = sourceDataExchangeResultSet.GetEntities(additionalTestDataType)
                        .Cast<IProvideAdditionalTestDetailData>()
                        .Where(t => relatedPatientDataPrimaryIds.Contains(t.ReferenceId))
                        .ToArray();

                    if (entities.Any())
                    {
                        targetDataExchangeResultSet.AddEntityRange(additionalTestDataType, entities);
                    }
                }

                // Markers are skipped by the loop above; this pass adds only those whose
                // ReferenceId matches a copied AbrQuickTestInformation Id.
                foreach (var additionalTestDataType in additionalTestDataTypes)
                {
                    if (additionalTestDataType == typeof(AbrQuickJewettMarker))
                    {
                        // All markers in the source are loaded, and each is kept only if its test
                        // is present in the target.
                        var entities = sourceDataExchangeResultSet.GetEntities(additionalTestDataType).Cast<AbrQuickJewettMarker>().ToArray();

                        if (entities.Any())
                        {
                            // The first pass has already filled the target, so this list holds
                            // only the AbrQuickTestInformation entries that belong to the selected
                            // patients.
                            var abrQuickStimuliList = targetDataExchangeResultSet.GetEntities<AbrQuickTestInformation>().ToList();

                            var add = new List<AbrQuickJewettMarker>();

                            foreach (var abrJewettMarker in entities)
                            {
                                if (abrQuickStimuliList.FirstOrDefault(t => t?.Id == abrJewettMarker?.ReferenceId) is { } abrTestInformation)
                                {
                                    add.Add(abrJewettMarker);
                                }
                            }

                            if (add.Any())
                            {
                                // The typed overload is used here, whereas the earlier calls pass
                                // the entity type explicitly.
                                targetDataExchangeResultSet.AddEntityRange(add);
                            }
                        }
                    }

                }

                return;
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                // Failures already logged for a single type propagate to this level and are logged
                // again before being rethrown.
                this._logger.Error(ex, "Failure while copying result set.");
                throw;
            }
        }
    }
}
