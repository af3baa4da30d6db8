/*
 * Loads audit trail sessions for a set of session ids, together with their data entries and each
 * entry's entity fields, and returns them as session-shaped DTOs. The synchronous path and the
 * async path both fetch three lists through separate data access services between a Start and a
 * Commit on the audit trail data store. On failure they roll the store back and rethrow. The lists
 * are then joined in memory: fields onto entries by entry id, then entries onto sessions by
 * session id. The async path repeats this for each chunk of ids and streams the results chunk by
 * chunk.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using QuareVel.ANNA.Services.Contracts.AuditTrail;
using QuareVel.ANNA.Services.Model;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.ANNA.Services.Services.AuditTrail;

/// <summary>
/// Resolves the audit trail data store by signature on every call, so one instance can serve
/// several loads.
/// </summary>
internal class AuditTrailDataLoadService : ILoadAuditTrailDataService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ILoadAuditTrailSessionListDataAccessService _loadAuditTrailSessionListDataAccessService;
    private readonly ILoadAuditTrailDataEntryListDataAccessService _loadAuditTrailDataEntryListDataAccessService;
    private readonly ILoadAuditTrailEntityFieldListDataAccessService _loadAuditTrailEntityFieldListDataAccessService;

    /// <summary>
    /// Chunk size LoadAsync uses when the caller passes null, zero or a negative value.
    /// </summary>
    private const int DefaultReadingChunkSize = 500;

    public AuditTrailDataLoadService(ILogFactoryService logFactoryService,
                                     IProvideDataStoreFactoryService dataStoreFactoryService,
                                     ILoadAuditTrailSessionListDataAccessService loadAuditTrailSessionListDataAccessService,
                                     ILoadAuditTrailDataEntryListDataAccessService loadAuditTrailDataEntryListDataAccessService,
                                     ILoadAuditTrailEntityFieldListDataAccessService loadAuditTrailEntityFieldListDataAccessService)
    {
        // The log factory is needed only to create the logger and is not kept, so it is checked
        // separately from the stored dependencies.
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadAuditTrailSessionListDataAccessService = loadAuditTrailSessionListDataAccessService ?? throw new ArgumentNullException(nameof(loadAuditTrailSessionListDataAccessService));
        _loadAuditTrailDataEntryListDataAccessService = loadAuditTrailDataEntryListDataAccessService ?? throw new ArgumentNullException(nameof(loadAuditTrailDataEntryListDataAccessService));
        _loadAuditTrailEntityFieldListDataAccessService = loadAuditTrailEntityFieldListDataAccessService ?? throw new ArgumentNullException(nameof(loadAuditTrailEntityFieldListDataAccessService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    public IEnumerable<DtoAuditTrailInformation> Load(IEnumerable<Guid> auditTrailSessionIds)
    {
        // The ids are copied once, so the caller's sequence is enumerated a single time and the
        // same list goes to both id-based queries.
        var ids = auditTrailSessionIds.ToList();
        // The null check sits inside the try, so the catch below uses ?. because the store can
        // still be null there.
        var dataStoreService = _dataStoreFactoryService.Get(Signatures.DataStoreAuditTrail);

        try
        {
            if (dataStoreService is null)
            {
                throw new InvalidOperationException($"Undefined data store for \"{Signatures.DataStoreAuditTrail}\"");
            }

            if (ids.Any())
            {
                // The store is started only when there are ids. Empty input returns the empty
                // array below without touching the store.
                dataStoreService.Start(null);

                var sessions = _loadAuditTrailSessionListDataAccessService.LoadAuditTrailSessionsBySessionIds(ids).ToList();
                var dataEntries = _loadAuditTrailDataEntryListDataAccessService.LoadAuditTrailDataEntriesBySessionIds(ids).ToList();
                // Null entries are dropped before their ids go to the field query. This sequence
                // is lazy and is enumerated by that call.
                var dataEntryIds = dataEntries.Where(de => de != null).Select(de => de.Id);
                var fields = _loadAuditTrailEntityFieldListDataAccessService.LoadAuditTrailEntityFieldsByDataEntryIds(dataEntryIds).ToList();

                // All three lists are materialised before Commit, so the joins below work only on
                // in-memory data.
                dataStoreService.Commit();

                // Pairs every entry with the fields whose DataEntryId equals its Id. An entry with
                // no fields gets an empty group, and a null entry yields null.
                var joinedDataEntries = dataEntries.GroupJoin(fields,
                                                              de => de?.Id,
                                                              f => f?.DataEntryId,
                                                              (de, f) =>
                                                              {
                                                                  if (de is null)
                                                                  {
                                                                      return null;
                                                                  }

                                                                  return new DtoAuditTrailDataEntry(de)
                                                                  {
                                                                      Fields = f ?? Array.Empty<AuditTrailEntityField>()
                                                                  };
                                                              });

                // Each session receives the joined entries with a matching SessionId. A session
                // without entries still appears with an empty Entries sequence, and a null session
                // becomes a null element of the result.
                var joinedSessions = sessions.GroupJoin(joinedDataEntries,
                                                        s => s?.Id,
                                                        e => e?.SessionId,
                                                        (s, es) =>
                                                        {
                                                            if (s is null || es is null)
                                                            {
                                                                return null;
                                                            }
                                                            return new DtoAuditTrailInformation()
                                                            {
                                                                Session = s,
                                                                Entries = es
                                                            };
                                                        });

                // The joins are deferred: they run when the caller enumerates, and every
                // enumeration builds new DTO instances.
                return joinedSessions;
            }

            return Array.Empty<DtoAuditTrailInformation>();
        }
        catch (Exception)
        {
            // Rollback runs for any failure after the store was looked up, including a failed data
            // access call. The original exception is then rethrown unchanged.
            dataStoreService?.Rollback();
            throw;
        }
    }

    /// <summary>
    /// As an async iterator, the body does not run until the first MoveNextAsync. A missing store
    /// or a failing id sequence therefore surfaces there rather than at the call.
    /// </summary>
    public async IAsyncEnumerable<DtoAuditTrailInformation> LoadAsync(IEnumerable<Guid> auditTrailSessionIds,
                                                                      int? chunkSize,
                                                                      [EnumeratorCancellation] CancellationToken cancellationToken)
    {
        var ids = auditTrailSessionIds.ToList();
        // With a null chunkSize the lifted comparison is false, so null, 0 and negative values all
        // fall back to DefaultReadingChunkSize.
        var readingChunkSize = chunkSize > 0 ? chunkSize.Value : DefaultReadingChunkSize;

        _logger.Debug($"Start loading {ids.Count:N0} in chunks of {readingChunkSize}");

        var wholeStopWatch = new Stopwatch();
        wholeStopWatch.Start();

        var dataStoreService = _dataStoreFactoryService.Get(Signatures.DataStoreAuditTrail);

        if (dataStoreService is null)
        {
            throw new InvalidOperationException($"Undefined data store for \"{Signatures.DataStoreAuditTrail}\"");
        }

        if (ids.Any())
        {
            var chunkStopWatch = new Stopwatch();
            var chunkCount = 0;
            var dataCount = ids.Count;

            // Example: 1200 ids with a chunk size of 500 give offsets 0, 500 and 1000, and chunks
            // of 500, 500 and 200 ids.
            for (var offset = 0; offset < dataCount; offset += readingChunkSize)
            {
                chunkCount++;
                chunkStopWatch.Start();

                // Despite its name, endOffset is the number of ids in this chunk, capped by how
                // many remain after offset.
                var endOffset = Math.Min(readingChunkSize, dataCount - offset);
                var chunkIds = ids.Skip(offset).Take(endOffset).ToArray();

                _logger.Debug($"Loading chunk range {offset}-{offset + endOffset} of {dataCount}");

                List<AuditTrailSession> sessions;
                List<AuditTrailDataEntry> dataEntries;
                List<AuditTrailEntityField> fields;

                try
                {
                    _logger.Debug("Starting audit trail data store");
                    // Each chunk gets its own Start and Commit. A failure rolls back only the
                    // current chunk, while earlier chunks have already been yielded to the caller.
                    dataStoreService.Start(null);

                    _logger.Debug("Loading audit trail sessions from DB");
                    sessions = (await _loadAuditTrailSessionListDataAccessService.LoadAuditTrailSessionsBySessionIdsAsync(chunkIds, cancellationToken)).ToList();
                    _logger.Debug($"Loaded {sessions.Count} audit trail sessions from DB");

                    _logger.Debug($"Loading audit trail entries for {sessions.Count} sessions from DB");
                    dataEntries = (await _loadAuditTrailDataEntryListDataAccessService.LoadAuditTrailDataEntriesBySessionIdsAsync(chunkIds, cancellationToken)).ToList();
                    _logger.Debug($"Loaded {dataEntries.Count} audit trail entries from DB");

                    var dataEntryIds = dataEntries.Where(de => de != null).Select(de => de.Id);

                    _logger.Debug($"Loading audit trail fields for {dataEntries.Count} entries from DB");
                    fields = (await _loadAuditTrailEntityFieldListDataAccessService.LoadAuditTrailEntityFieldsByDataEntryIdsAsync(dataEntryIds, cancellationToken)).ToList();
                    _logger.Debug($"Loaded {fields.Count} audit trail fields from DB");

                    _logger.Debug("Committing audit trail data store");
                    dataStoreService.Commit();
                }
                catch (OperationCanceledException e)
                {
                    // Cancellation is logged at debug level rather than as an error, but the store
                    // is still rolled back before the exception propagates.
                    _logger.Debug(e, "LoadAsync canceled");
                    dataStoreService.Rollback();
                    throw;
                }
                catch (Exception e)
                {
                    _logger.Error(e, "Rolling back audit trail data store");
                    dataStoreService.Rollback();
                    throw;
                }

                // These are the same joins as in Load, applied to this chunk's lists only. Entries
                // and sessions were both loaded with the same chunkIds, so every match stays
                // within the chunk.
                var joinedDataEntries = dataEntries.GroupJoin(fields,
                                                              de => de?.Id,
                                                              f => f?.DataEntryId,
                                                              (de, f) =>
                                                              {
                                                                  if (de is null)
                                                                  {
                                                                      return null;
                                                                  }

                                                                  return new DtoAuditTrailDataEntry(de)
                                                                  {
                                                                      Fields = f ?? Array.Empty<AuditTrailEntityField>()
                                                                  };
                                                              });

                var joinedSessions = sessions.GroupJoin(joinedDataEntries,
                                                        s => s?.Id,
                                                        e => e?.SessionId,
                                                        (s, es) =>
                                                        {
                                                            if (s is null || es is null)
                                                            {
                                                                return null;
                                                            }
                                                            return new DtoAuditTrailInformation()
                                                            {
                                                                Session = s,
                                                                Entries = es
                                                            };
                                                        });

                // The joins are deferred and execute during the foreach below, so this figure
                // covers the store round trips and their cost shows up in the delivery time
                // instead.
                _logger.Debug($"Loading data for chunk {chunkCount:N0} took {chunkStopWatch.ElapsedMilliseconds:N0} ms");
                chunkStopWatch.Restart();

                foreach (var info in joinedSessions)
                {
                    // Cancellation is checked before every yielded item. By then the chunk's store
                    // work is already committed, so stopping here needs no rollback.
                    cancellationToken.ThrowIfCancellationRequested();
                    yield return info;
                }

                _logger.Debug($"Delivering data for chunk {chunkCount:N0} took {chunkStopWatch.ElapsedMilliseconds:N0} ms");
                chunkStopWatch.Stop();
            }
        }

        // The total includes time the consumer spent between items, because each yield suspends
        // this method while the stopwatch keeps running.
        wholeStopWatch.Stop();

        _logger.Debug($"Finished loading {ids.Count:N0} in {wholeStopWatch.ElapsedMilliseconds:N0} ms");
    }
}
