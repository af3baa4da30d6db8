/*
 * Seeds location types when none exist yet, and links them to facilities that have no
 * location-type associations. SeedAsync opens a transaction on a data store obtained from the
 * factory. It stops early if any location type already exists or if no seed provider resolves for
 * the given id. Otherwise it adds each usable seed, then loads all facilities, active or not, and
 * adds one association per collected seed id to each facility that has none. The finally block
 * then commits or rolls back the transaction started at the top.
 */
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.FacilityManagement.Contracts.Services;
using QuareVel.FacilityManagement.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.LocationManagement.Contracts.Services;
using QuareVel.LocationManagement.Model;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static QuareVel.Constants;
using static QuareVel.DependencyRegistrationServices;

namespace QuareVel.LocationManagement.Services.Seeds
{
    /// <summary>
    /// Keeps no state between calls: all fields are readonly dependencies set in the constructor,
    /// and SeedAsync works only with locals.
    /// </summary>
    internal class SeedLocationTypesService : ISeedDataService
    {
        #region Fields

        private readonly ILogger _logger;
        /// <summary>
        /// Used to check for and resolve the seed provider by the id passed to SeedAsync.
        /// </summary>
        private readonly ITypeResolverService _typeResolverService;
        /// <summary>
        /// Supplies the data store whose transaction wraps the whole seeding run.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly ILoadFacilityListService _loadFacilitiesService;
        private readonly ILoadLocationListService _loadLocationTypesService;
        private readonly ISaveLocationService _saveLocationTypeService;
        private readonly ILoadFacilityLocationTypeAssociationListService _loadFacilityLocationTypeAssociationService;
        private readonly ISaveFacilityLocationTypeAssociationService _facilityLocationTypeSaveService;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="logFactoryService"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public SeedLocationTypesService(ILogFactoryService logFactoryService, ITypeResolverService typeResolverService, IProvideDataStoreFactoryService dataStoreFactoryService,
            ILoadFacilityListService loadFacilitiesService, ILoadLocationListService loadLocationTypesService, ISaveLocationService saveLocationTypeService,
            ILoadFacilityLocationTypeAssociationListService loadFacilityLocationTypeAssociationService, ISaveFacilityLocationTypeAssociationService saveFacilityLocationTypeAssociationService)
        {
            // The log factory is needed only to create the logger, so it is checked separately and
            // not kept as a field.
            if (logFactoryService is null)
                throw new ArgumentNullException(nameof(logFactoryService));

            this._typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
            this._dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            this._loadFacilitiesService = loadFacilitiesService ?? throw new ArgumentNullException(nameof(loadFacilitiesService));
            this._loadLocationTypesService = loadLocationTypesService ?? throw new ArgumentNullException(nameof(loadLocationTypesService));
            this._saveLocationTypeService = saveLocationTypeService ?? throw new ArgumentNullException(nameof(saveLocationTypeService));
            this._loadFacilityLocationTypeAssociationService = loadFacilityLocationTypeAssociationService ?? throw new ArgumentNullException(nameof(loadFacilityLocationTypeAssociationService));
            this._facilityLocationTypeSaveService = saveFacilityLocationTypeAssociationService ?? throw new ArgumentNullException(nameof(saveFacilityLocationTypeAssociationService));

            this._logger = logFactoryService.Create(LoggerName);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Seed location types
        /// </summary>
        /// <param name="seedProviderServiceId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        /// <exception cref="DataStoreException"></exception>
        public async Task SeedAsync(Guid seedProviderServiceId, CancellationToken cancellationToken)
        {
            // Obtained before the try block so the finally block can reach it; if this call
            // throws, no transaction is started and neither commit nor rollback runs.
            IProvideDataStoreService databaseStoreService = this._dataStoreFactoryService.Get<IProvideDataStoreService>(DataStoreConfigurations);

            // Starts true, so the early returns below leave it set and the finally block commits.
            // Any exception or a failed association save clears it and causes a rollback.
            // Cancellation also rolls back, because OperationCanceledException is a
            // SystemException.
            bool isSeedingSuccessfully = true;

            try
            {
                // No audit trail session is attached. Because this call is inside the try, a
                // failure here still clears the flag and leads to Rollback.
                databaseStoreService.StartTransaction(auditTrailSession: null);

                // Materialised into a list so it can be searched repeatedly below.
                List<LocationType> currentLocationTypes = (await this._loadLocationTypesService.LoadAsync(false, cancellationToken)).ToList();

                // Seeding runs only when no location type exists; with even one, the method
                // returns and the finally block commits without this method having written
                // anything.
                if (currentLocationTypes.Any())
                {
                    return;
                }

                // An unknown provider id is not treated as an error: the method returns and
                // commits, seeding nothing.
                if (!this._typeResolverService.IsResolvable<IProvideLocationTypeSeedsService>(seedProviderServiceId)) return;

                IProvideLocationTypeSeedsService provideLocationTypeSeedsService = this._typeResolverService.Resolve<IProvideLocationTypeSeedsService>(seedProviderServiceId);

                List<Guid> newLocationTypeIds = new List<Guid>();

                // Materialised once so the provider's Get is enumerated a single time and every
                // later lookup searches the same list.
                List<LocationType> seeding = provideLocationTypeSeedsService.Get().ToList();

                foreach (LocationType seed in seeding)
                {
                    // Null seeds are skipped here and filtered again in the lookup below.
                    if (seed is null)
                    {
                        continue;
                    }

                    // A seed whose id matches an existing type is not collected; the
                    // null-conditional access tolerates null entries in the loaded list.
                    LocationType currentLocationType = currentLocationTypes.FirstOrDefault(s => s?.Id == seed.Id);

                    if (currentLocationType is null)
                    {
                        newLocationTypeIds.Add(seed.Id);
                    }
                }

                if (newLocationTypeIds.Any())
                {
                    foreach (Guid locationTypeId in newLocationTypeIds)
                    {
                        // Looks up the seed object again by its id; if several seeds share an id,
                        // the first one is used.
                        LocationType newLocationType = seeding.FirstOrDefault(x => x is not null && x.Id == locationTypeId);
                        // Only seeds with a non-empty id and a non-blank name are saved. Other
                        // seeds are skipped without logging, but their ids stay in
                        // newLocationTypeIds and are still used for the associations below.
                        if (newLocationType is not null && !(newLocationType.Id == Guid.Empty) && !string.IsNullOrWhiteSpace(newLocationType.Name))
                        {
                            // Codes are compared ordinally, so the match is case-sensitive; two
                            // null codes count as equal, because CompareOrdinal returns 0 for two
                            // nulls.
                            LocationType matchingName = currentLocationTypes.FirstOrDefault(s => string.CompareOrdinal(s?.Code, newLocationType.Code) == 0);

                            if (matchingName is null)
                            {
                                await this._saveLocationTypeService.AddLocationAsync(newLocationType, cancellationToken);
                            }
                        }
                    }
                }


                // Loads facilities including inactive ones, so inactive facilities can also
                // receive the new associations.
                List<Facility> existingFacilities = (await this._loadFacilitiesService.LoadAsync(loadActiveFacilitiesOnly: false, cancellationToken)).ToList();

                // Example: with no new ids but two facilities, the outer loop runs but the inner
                // loop adds nothing; with new ids and no facilities, nothing is linked.
                if (newLocationTypeIds.Any() || existingFacilities.Any())
                {
                    foreach (Facility existingFacility in existingFacilities)
                    {
                        if (existingFacility is null)
                        {
                            continue;
                        }

                        // Associations are loaded including inactive ones, so a facility with any
                        // association, active or not, is left unchanged.
                        IEnumerable<FacilityLocationTypeAssociation> existingAssociation = await this._loadFacilityLocationTypeAssociationService.LoadAsync(existingFacility.Id, loadActiveLocationTypesOnly: false, cancellationToken);

                        if (!existingAssociation.Any())
                        {
                            foreach (Guid newLocationTypeId in newLocationTypeIds)
                            {
                                // One association is created per collected id: three new ids and
                                // two unlinked facilities give six add calls.
                                FacilityLocationTypeAssociation facilityLocationTypeAssociation = new FacilityLocationTypeAssociation()
                                {
                                    FacilityId = existingFacility.Id,
                                    LocationTypeId = newLocationTypeId
                                };

                                (bool success, Guid? newId) = await this._facilityLocationTypeSaveService.AddFacilityLocationTypeAssociationAsync(facilityLocationTypeAssociation, cancellationToken);

                                // A failed add ends the run at once: the flag is cleared, the
                                // return skips the remaining facilities, and finally rolls back
                                // the transaction. No exception is thrown, so the caller sees a
                                // normal completion.
                                if (!success)
                                {
                                    this._logger.Error("Failed to link a location type to a site while seeding.");
                                    isSeedingSuccessfully = false;
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            catch (DataStoreException ex)
            {
                // Data store errors are logged with their own message; the catch runs first, then
                // finally rolls back, then the exception propagates.
                this._logger.Error(ex, "Data store failure while seeding sites.");
                isSeedingSuccessfully = false;
                throw;
            }
            catch (Exception ex)
            {
                // Catches everything the DataStoreException block did not; the bare throw keeps
                // the original stack trace.
                this._logger.Error(ex, "Failure while seeding sites");
                isSeedingSuccessfully = false;
                throw;
            }
            finally
            {
                if (!isSeedingSuccessfully)
                {
                    // Rollback runs after a caught exception, which is rethrown afterwards, or
                    // after a failed association save.
                    databaseStoreService.Rollback();
                }
                else
                {
                    // Reached on full success and on every early return, including runs that wrote
                    // nothing.
                    databaseStoreService.Commit();
                }
            }
        }


        #endregion
    }
}
