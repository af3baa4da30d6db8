/*
 * Reads user profiles, either the full list or one by ID, in blocking and async forms, each inside
 * its own data-store session. Every method gets a data-store service from the factory, calls
 * Start, delegates to the profile-list data-access service and, in finally, commits if the read
 * succeeded or rolls back if it threw. The isSuccessfully flag carries the outcome from catch to
 * finally, because the return inside try leaves no other marker there. Exceptions are logged and
 * rethrown unchanged.
 */
using QuareVel.Assembly.Contracts.Services;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.AuditTrail.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.IoC.Contracts.Model;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Model;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.ProfileManagement.Services;

/// <summary>
/// Provides service functions in order to load user profiles.
/// </summary>
/// <seealso cref="ILoadProfileListService"/>
internal class LoadProfilesService : ILoadProfileListService
{
    #region Fields

    private readonly ILogger _logger;

    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    /// <summary>
    /// All four load methods delegate their queries to this service.
    /// </summary>
    private readonly ILoadProfileListDataAccessService _loadUserProfileDataAccessService;

    #endregion

    #region Constructor

    /// <summary>
    /// All dependencies are required; the log factory is used only to create the logger and is not
    /// stored.
    /// </summary>
    public LoadProfilesService(ILogFactoryService logFactoryService,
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
    public IEnumerable<UserProfile> Load()
    {
        // Obtained before the try so finally can commit or roll back on it; if Get throws, finally
        // is not reached and nothing is logged.
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
        // Starts as true so that a normal return leads to Commit in finally.
        var isSuccessfully = true;
        try
        {
            // Opens the session with no audit-trail session attached.
            databaseStoreService.Start((AuditTrailSession)null);

            // The return value is computed before finally runs, so Commit follows the completed
            // LoadProfiles call.
            return _loadUserProfileDataAccessService.LoadProfiles();
        }
        catch (Exception ex)
        {
            // Logged here rather than in finally, because only catch has the exception.
            _logger.Error(ex, "Failure while loading complete user profile list.");
            isSuccessfully = false;
            throw;
        }
        finally
        {
            // Example: LoadProfiles throws, catch sets the flag to false, finally calls Rollback,
            // and the exception then goes on to the caller.
            if (isSuccessfully)
            {
                databaseStoreService.Commit();
            }
            else
            {
                databaseStoreService.Rollback();
            }
        }
    }

    /// <summary>
    /// Same steps as Load(); finally runs only after the awaited query completes, and a
    /// cancellation exception is caught, logged and rolled back like any other failure.
    /// </summary>
    public async Task<IEnumerable<UserProfile>> LoadAsync(CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
        var isSuccessfully = true;
        try
        {
            databaseStoreService.Start((AuditTrailSession)null);
            return await _loadUserProfileDataAccessService.LoadProfilesAsync(cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failure while loading complete user profile list async.");
            isSuccessfully = false;
            throw;
        }
        finally
        {
            if (isSuccessfully)
            {
                databaseStoreService.Commit();
            }
            else
            {
                databaseStoreService.Rollback();
            }
        }
    }

    /// <inheritdoc />
    public UserProfile Load(Guid profileId)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
        var isSuccessfully = true;
        try
        {
            databaseStoreService.Start((AuditTrailSession)null);

            return _loadUserProfileDataAccessService.LoadProfile(profileId);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Failure while loading user profile with ID {profileId}.");
            isSuccessfully = false;
            throw;
        }
        finally
        {
            if (isSuccessfully)
            {
                databaseStoreService.Commit();
            }
            else
            {
                databaseStoreService.Rollback();
            }
        }
    }

    /// <summary>
    /// Async form of the single-profile load; the session is committed or rolled back after the
    /// awaited query ends.
    /// </summary>
    public async Task<UserProfile> LoadAsync(Guid profileId, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
        var isSuccessfully = true;
        try
        {
            databaseStoreService.Start((AuditTrailSession)null);
            return await _loadUserProfileDataAccessService.LoadProfileAsync(profileId, cancellationToken);
        }
        catch (Exception ex)
        {
            // The message is the same as the blocking form's, so the log entry does not show which
            // form failed.
            _logger.Error(ex, $"Failure while loading user profile with ID {profileId}.");
            isSuccessfully = false;
            throw;
        }
        finally
        {
            if (isSuccessfully)
            {
                databaseStoreService.Commit();
            }
            else
            {
                databaseStoreService.Rollback();
            }
        }
    }

    #endregion
}
