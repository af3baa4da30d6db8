/*
 * Seeds predefined tags into the configurations store: resolves a seed provider by id, loads the
 * existing predefined tags, and adds each seed whose id is not stored yet. All of it runs inside
 * one transaction on the configurations store. The success flag starts true, so the early returns
 * for an unresolvable provider, a failed load or nothing to add still commit, and only exceptions
 * lead to rollback. A failed individual add is logged and neither stops the loop nor causes
 * rollback.
 */
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.TagManagement.Contracts.Services.PredefinedTags;
using QuareVel.TagManagement.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.TagManagement.Services.PredefinedTags;

internal class SeedPredefinedTagsService : ISeedDataService
{

    private readonly ILogger _logger;
    private readonly ITypeResolverService _typeResolverService;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ILoadPredefinedTagService _loadPredefinedTagsService;
    private readonly IAddPredefinedTagService _addPredefinedTagsService;

    public SeedPredefinedTagsService(
        ILogFactoryService logFactoryService,
        ITypeResolverService typeResolverService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ILoadPredefinedTagService loadPredefinedTagsService,
        IAddPredefinedTagService addPredefinedTagsService)
    {
        if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));

        _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadPredefinedTagsService = loadPredefinedTagsService ?? throw new ArgumentNullException(nameof(loadPredefinedTagsService));
        _addPredefinedTagsService = addPredefinedTagsService ?? throw new ArgumentNullException(nameof(addPredefinedTagsService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    public async Task SeedAsync(Guid seedProviderServiceId, CancellationToken cancellationToken)
    {

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
        // Starts true, so only the two catch blocks can switch the outcome to rollback.
        var isSeedingSuccessfully = true;
        try
        {

            databaseStoreService.StartTransaction();

            // Checking resolvability first makes an unknown provider id end seeding quietly with a
            // commit instead of a resolve exception.
            var resolvedProvider = _typeResolverService.IsResolvable<IProvidePredefinedTagSeedsService>(seedProviderServiceId);
            if (!resolvedProvider)
                return;

            var predefinedTagSeedProviderService = _typeResolverService.Resolve<IProvidePredefinedTagSeedsService>(seedProviderServiceId);

            var predefinedTagIdsToAdd = new List<Guid>();
            var loadPredefinedTagItems = await _loadPredefinedTagsService.LoadAsync(cancellationToken);

            // A failed load is logged and ends seeding; the flag stays true, so the finally block
            // still commits.
            if (!loadPredefinedTagItems.IsOperationSuccessful)
            {
                _logger.Error("Failure while loading predefined tags for seeding operation.");
                return;
            }

            var dbPredefinedTags = loadPredefinedTagItems.Entities.ToList();

            // Get is called once and materialized, so the search pass and the add pass work on the
            // same seeds.
            var seedPredefinedTags = predefinedTagSeedProviderService.Get().ToList();
            foreach (var predefinedTag in seedPredefinedTags)
            {

                if (predefinedTag is null)
                    continue;

                // Example: stored ids {A, B}, seeds {B, C, null}: null is skipped, B is found, C
                // is queued, so only C is added; the null-conditional also tolerates null stored
                // entries.
                var dbValue = dbPredefinedTags
                    .FirstOrDefault(x => x?.Id == predefinedTag.Id);

                if (dbValue is null)
                    predefinedTagIdsToAdd.Add(predefinedTag.Id);

            }

            // Nothing queued means every seed already exists; returning here commits the empty
            // transaction.
            if (!predefinedTagIdsToAdd.Any())
                return;

            // A seed id listed twice and not stored is queued twice, so AddAsync is called twice
            // for it, both times with the first matching seed.
            foreach (var predefinedTagId in predefinedTagIdsToAdd)
            {

                // The null check inside the lambda skips null seeds so the id comparison never
                // dereferences null.
                var predefinedTag = seedPredefinedTags?.FirstOrDefault(sdt => sdt is not null ? sdt.Id == predefinedTagId : false);
                if (predefinedTag is not null)
                {

                    var addingResult = await _addPredefinedTagsService.AddAsync(predefinedTag, cancellationToken);
                    // A failed add is only logged; remaining seeds are still added and the
                    // transaction still commits.
                    if (!addingResult.IsOperationSuccessful)
                        _logger.Error($"Unable to seed predefiened tag {predefinedTagId}");

                }
            }

            return;

        }
        catch (DataStoreException dsException)
        {

            _logger.Error(dsException, "Data store failure while seeding predefined tags.");
            isSeedingSuccessfully = false;

            // Rethrown after clearing the flag, so the finally block rolls back before the
            // exception reaches the caller.
            throw;

        }
        catch (Exception sysEx)
        {

            _logger.Error(sysEx, "Failure while seeding predefined tags.");
            isSeedingSuccessfully = false;

            throw;

        }
        finally
        {

            if (!isSeedingSuccessfully)
                databaseStoreService.Rollback();
            else
                databaseStoreService.Commit();

        }

    }
}
