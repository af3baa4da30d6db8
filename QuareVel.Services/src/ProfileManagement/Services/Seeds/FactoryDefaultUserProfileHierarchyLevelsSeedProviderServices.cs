/*
 * Supplies the built-in user profile hierarchy levels as seeds: an administrator level with Level
 * 200 and a screener level with Level 100, both active and with fixed Ids. When the application
 * capabilities do not report hierarchical user profile support, an empty sequence is returned
 * instead. Each name and description is read from the model resources for the requested culture,
 * then for "en", and finally falls back to a literal English string. Any failure while building
 * the levels is logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Resources;

using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.ProfileManagement.Services.Seeds
{
  internal class FactoryDefaultUserProfileHierarchyLevelsSeedProviderServices : Contracts.Services.IProvideUserProfileHierarchyLevelSeedsService
  {
    private readonly Logger.Contracts.Services.ILogger _logger;

    private readonly IApplicationSystemInformationService _applicationSystemInformationService;

    /// <summary>
    /// The resource manager is created on first use, which happens in the first GetSeed call that
    /// gets past the capability check.
    /// </summary>
    private readonly Lazy<ResourceManager> _lazyModelResourceManager;

    public FactoryDefaultUserProfileHierarchyLevelsSeedProviderServices(
      ILogFactoryService logFactoryService,
      IApplicationSystemInformationService applicationSystemInformationService)
    {
      if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));
      _applicationSystemInformationService = applicationSystemInformationService ?? throw new ArgumentNullException(nameof(applicationSystemInformationService));

      _lazyModelResourceManager = new Lazy<ResourceManager>(() => ModelResources.ResourceManager);

      _logger = logFactoryService.Create(Constants.LoggerName);
    }

    public IEnumerable<Model.UserProfileHierarchyLevel> GetSeed(System.Globalization.CultureInfo cultureInfo)
    {
      // Missing capabilities, or a null flag, count as no support.
      bool supportsHierarchicalUserProfiles = _applicationSystemInformationService.Get().SystemConfigurationCapabilities?.SupportsHierarchicalUserProfile
        ?? false;
      // Returning an empty sequence lets the level seeding service deactivate every active stored
      // level that is not seeded.
      if (!supportsHierarchicalUserProfiles) { return Array.Empty<Model.UserProfileHierarchyLevel>(); }

      var userProfileHierarchyLevels = new List<Model.UserProfileHierarchyLevel>();
      try
      {
        // ResourceManager.GetString returns null when a key has no value for the culture or its
        // fallbacks, so each "??" moves to the next source; for example, a missing admin name in
        // both lookups yields "Administrator".
        Model.UserProfileHierarchyLevel administratorUserProfileHierarchyLevel = new Model.UserProfileHierarchyLevel
        {
          Id = Signatures.AdminUserProfileHierarchyLevelId,
          Name = _lazyModelResourceManager.Value.GetString("UserProfileHierarchy_Admin_Name", cultureInfo)
            ?? _lazyModelResourceManager.Value.GetString("UserProfileHierarchy_Admin_Name", new System.Globalization.CultureInfo("en")) ?? "Administrator",
          Description = _lazyModelResourceManager.Value.GetString("UserProfileHierarchy_Admin_Description", cultureInfo)
            ?? _lazyModelResourceManager.Value.GetString("UserProfileHierarchy_Admin_Description", new System.Globalization.CultureInfo("en")) ?? "Administrator user profile hierarchy level.",
          Level = 200,
          IsActive = true,
        };
        userProfileHierarchyLevels.Add(administratorUserProfileHierarchyLevel);

        Model.UserProfileHierarchyLevel screenerUserProfileHierarchyLevel = new Model.UserProfileHierarchyLevel
        {
          Id = Signatures.ScreenerUserProfileHierarchyLevelId,
          Name = _lazyModelResourceManager.Value.GetString("UserProfileHierarchy_Screener_Name", cultureInfo)
            ?? _lazyModelResourceManager.Value.GetString("UserProfileHierarchy_Screener_Name", new System.Globalization.CultureInfo("en")) ?? "Screener",
          Description = _lazyModelResourceManager.Value.GetString("UserProfileHierarchy_Screener_Description", cultureInfo)
            ?? _lazyModelResourceManager.Value.GetString("UserProfileHierarchy_Screener_Description", new System.Globalization.CultureInfo("en")) ?? "Screener user profile hierarchy level.",
          Level = 100,
          IsActive = true,
        };
        userProfileHierarchyLevels.Add(screenerUserProfileHierarchyLevel);
      }
      catch (Exception ex)
      {
        // A resource lookup failure, such as missing resource data, ends up here and is rethrown
        // so that the seeding service's transaction rolls back.
        _logger.Error(ex, "Failure while providing seed for user profile hierarchy levels.");
        throw;
      }

      return userProfileHierarchyLevels;
    }
  }
}
