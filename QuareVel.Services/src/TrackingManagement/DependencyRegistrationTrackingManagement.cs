/*
 * Registers, by lifetime scope, the services that load and save the tracking-system configuration.
 * Saving maps to SaveTrackingSystemConfigurationService, and loading maps to
 * LoadTrackingSystemConfigurationService for both TrackingSystemConfiguration and
 * SystemConfigurationCapabilitiesTrackingSystem. The static Register must run before these
 * interfaces are resolved.
 */
using System;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TrackingManagement.Contracts;
using QuareVel.TrackingManagement.Model;
using QuareVel.Serialization.Json.Contracts.Services;
using QuareVel.Serialization.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.Settings.Contracts.Services;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace QuareVel.TrackingManagement
{
    /// <summary>
    /// Registers the tracking-system configuration services; TryRegister keeps any registration
    /// already present.
    /// </summary>
    internal class DependencyRegistrationTrackingManagement
    {
        internal static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // A null argument throws before anything is registered, so no registration is left
            // half done.
            if (typeRegistrationService == null) throw new ArgumentNullException(nameof(typeRegistrationService));

            // Load and save are registered as a pair, because the save class writes under the key
            // constants that the load class defines.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadConfigurationService<TrackingSystemConfiguration>, LoadTrackingSystemConfigurationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveConfigurationService<TrackingSystemConfiguration>, SaveTrackingSystemConfigurationService>();
            // One implementation serves both load interfaces, so both read the same stored
            // setting.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadConfigurationService<SystemConfigurationCapabilitiesTrackingSystem>, LoadTrackingSystemConfigurationService>();
        }
    }
}
