/*
 * Produces the four built-in user profile hierarchy levels, from administrator down to screener,
 * with localized names and descriptions. GetSeed first calls a lazy, locked Initialize that
 * fetches the project's resource manager once. It then builds each level with a fixed id and rank.
 * Each text is looked up in the requested culture, then in English, and finally replaced by a
 * built-in English literal.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;

using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Model;

using PATH.DataExchange.PRISARIA.England.Model;
using PATH.DataExchange.PRISARIA.England.ResourceFiles;

namespace PATH.DataExchange.PRISARIA.England.Services.Seeding;

/// <see cref="IProvideUserProfileHierarchyLevelSeedsService" />
internal class S4HUserProfileHierarchyLevelsSeedProviderServices : IProvideUserProfileHierarchyLevelSeedsService
{
    private readonly ILogger _logger;
    /// <summary>
    /// Set only inside Initialize under the lock; once it is true, the resource manager is not
    /// fetched again.
    /// </summary>
    private bool _isInitialized;
    private readonly Object _initializationLocker = new object();
    /// <summary>
    /// Null until the first Initialize. The lookups below use ?. so that a null manager falls
    /// through to the literal texts.
    /// </summary>
    private ResourceManager _modelResourceManager;


    /// <summary>
    /// Rejects a null factory and creates the logger under the project's logger name.
    /// </summary>
    public S4HUserProfileHierarchyLevelsSeedProviderServices(ILogFactoryService logFactoryService)
    {
        if(logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));
        _logger = logFactoryService.Create(Constants.LoggerName);

        _isInitialized = false;
    }


    /// <inheritdoc cref="IProvideUserProfileHierarchyLevelSeedsService.GetSeed" />
    public IEnumerable<UserProfileHierarchyLevel> GetSeed(CultureInfo cultureInfo)
    {
        // Filled in rank order 400, 300, 200, 100, and returned only if every level was built.
        var levels = new List<UserProfileHierarchyLevel>();

        try
        {
            Initialize();

            // If the requested culture yields null for a key, the English lookup is tried. If that
            // also yields null, the literal is used, e.g. "Administrator". The administrator has
            // the highest rank, 400.
            var administratorUserProfileHierarchyLevel = new UserProfileHierarchyLevel {
                Id = QuareVel.Signatures.AdminUserProfileHierarchyLevelId,
                Name = _modelResourceManager?.GetString("UserProfileHierarchy_Admin_Name", cultureInfo) ?? _modelResourceManager?.GetString("UserProfileHierarchy_Admin_Name", new CultureInfo("en")) ?? "Administrator",
                Description = _modelResourceManager?.GetString("UserProfileHierarchy_Admin_Description", cultureInfo) ?? _modelResourceManager?.GetString("UserProfileHierarchy_Admin_Description", new CultureInfo("en")) ?? "Administrator user profile hierarchy level.",
                Level = 400,
                IsActive = true
            };
            levels.Add(administratorUserProfileHierarchyLevel);

            var localAdministratorUserProfileHierarchyLevel = new UserProfileHierarchyLevel {
                Id = QuareVel.Signatures.LocalAdminUserProfileHierarchyLevelId,
                Name = _modelResourceManager?.GetString("UserProfileHierarchy_LocalAdmin_Name", cultureInfo) ?? _modelResourceManager?.GetString("UserProfileHierarchy_LocalAdmin_Name", new CultureInfo("en")) ?? "Local Administrator",
                Description = _modelResourceManager?.GetString("UserProfileHierarchy_LocalAdmin_Description", cultureInfo) ?? _modelResourceManager?.GetString("UserProfileHierarchy_LocalAdmin_Description", new CultureInfo("en")) ?? "Local administrator user profile hierarchy level.",
                Level = 300,
                IsActive = true
            };
            levels.Add(localAdministratorUserProfileHierarchyLevel);

            var seniorScreenerUserProfileHierarchyLevel = new UserProfileHierarchyLevel {
                Id = QuareVel.Signatures.SeniorScreenerUserProfileHierarchyLevelId,
                Name = _modelResourceManager?.GetString("UserProfileHierarchy_SeniorScreener_Name", cultureInfo) ?? _modelResourceManager?.GetString("UserProfileHierarchy_SeniorScreener_Name", new CultureInfo("en")) ?? "Senior Screener",
                Description = _modelResourceManager?.GetString("UserProfileHierarchy_SeniorScreener_Description", cultureInfo) ?? _modelResourceManager?.GetString("UserProfileHierarchy_SeniorScreener_Description", new CultureInfo("en")) ?? "Senior screener user profile hierarchy level.",
                Level = 200,
                IsActive = true
            };
            levels.Add(seniorScreenerUserProfileHierarchyLevel);

            // The screener has the lowest rank, 100.
            var screenerUserProfileHierarchyLevel = new UserProfileHierarchyLevel {
                Id = QuareVel.Signatures.ScreenerUserProfileHierarchyLevelId,
                Name = _modelResourceManager?.GetString("UserProfileHierarchy_Screener_Name", cultureInfo) ?? _modelResourceManager?.GetString("UserProfileHierarchy_Screener_Name", new CultureInfo("en")) ?? "Screener",
                Description = _modelResourceManager?.GetString("UserProfileHierarchy_Screener_Description", cultureInfo) ?? _modelResourceManager?.GetString("UserProfileHierarchy_Screener_Description", new CultureInfo("en")) ?? "Screener user profile hierarchy level.",
                Level = 100,
                IsActive = true
            };
            levels.Add(screenerUserProfileHierarchyLevel);
        }
        catch(Exception exception)
        {
            // Any failure, including one from Initialize or a resource lookup, is logged and
            // rethrown, so callers never get a partial list.
            _logger.Error(exception, "Failure while providing seed for user profile hierarchy levels.");
            throw;
        }

        return levels;
    }


    /// <summary>Initializes this instance.</summary>
    private void Initialize()
    {
        // Fast path: after the first run this returns without taking the lock.
        if(_isInitialized) return;

        lock(_initializationLocker)
        {
            // Checked again inside the lock because another thread may have finished
            // initialization while this one waited.
            if(_isInitialized) return;

            _modelResourceManager = EspResources.ResourceManager;

            // Set last, after the manager is assigned.
            _isInitialized = true;
        }
    }
}
