/*
 * Builds a map from profile ID to profile name for all user profiles, in a blocking and an async
 * form. Each method opens a data-store session, loads the profile list through the data-access
 * service, builds the dictionary, and commits only after the dictionary is complete. Any exception
 * while loading or building is rolled back, logged and rethrown. Only the async form drops null
 * entries before the map is built.
 */
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Model;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.ProfileManagement.Services;

/// <summary>
/// Provides service functions in order to provide profile information.
/// </summary>
/// <seealso cref="IProvideProfileInformationService"/>
internal class ProfileInformationProviderService : IProvideProfileInformationService
{
    #region Fields

    private readonly ILogger _logger;

    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    private readonly ILoadProfileListDataAccessService _loadUserProfileDataAccessService;

    #endregion

    #region Constructor

    public ProfileInformationProviderService(ILogFactoryService logFactoryService,
                                           IProvideDataStoreFactoryService dataStoreFactoryService,
                                           ILoadProfileListDataAccessService loadUserProfileDataAccessService)
    {
        if (logFactoryService == null) { throw new ArgumentNullException(nameof(logFactoryService)); }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadUserProfileDataAccessService = loadUserProfileDataAccessService ?? throw new ArgumentNullException(nameof(loadUserProfileDataAccessService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion

    #region Methods

    /// <inheritdoc />
    public Dictionary<Guid, string> GetProfiles()
    {
        // Obtained before the try so the catch block can roll back on it.
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
        try
        {
            databaseStoreService.Start((AuditTrailSession)null);

            // ToDictionary throws ArgumentException on a repeated Id; for example, two profiles
            // sharing one Id make the whole call fail and the session roll back, not just skip the
            // second entry.
            var availableProfiles = _loadUserProfileDataAccessService.LoadProfiles()
                .ToDictionary(x => x.Id, x => x.Name);

            // Commit is called only after the map is complete, so a failure while building it
            // still takes the rollback path.
            databaseStoreService.Commit();

            return availableProfiles;
        }
        catch (Exception ex)
        {
            // There is no finally, so the Commit above is the only success path and this rollback
            // is the only failure path.
            databaseStoreService.Rollback();
            _logger.Error(ex, "Failure while loading complete user profile list.");
            throw;
        }
    }

    /// <inheritdoc />
    public async Task<Dictionary<Guid, string>> GetProfilesAsync(CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
        try
        {
            databaseStoreService.Start((AuditTrailSession)null);

            var allProfiles = await _loadUserProfileDataAccessService.LoadProfilesAsync(cancellationToken);
            // Null entries are filtered out first, so they cannot fail in the key selector;
            // repeated Ids still throw as in the blocking form.
            var availableProfiles = allProfiles.Where(x => x != null).ToDictionary(x => x.Id, x => x.Name);

            databaseStoreService.Commit();

            return availableProfiles;
        }
        catch (Exception ex)
        {
            // The rollback comes before logging, and the same exception is then rethrown to the
            // caller.
            databaseStoreService.Rollback();
            _logger.Error(ex, "Failure while loading complete user profile list (async).");
            throw;
        }
    }

    #endregion
}
