/*
 * Creates synchronization contexts that all share one settings object, which is loaded from
 * configuration on the first Create call rather than when the factory is built.
 */
namespace QuareVel.JALROVEX.Services.DeviceSynchronization;

using System;
using System.Collections.Concurrent;
using QuareVel.JALROVEX.Model.Diagnostic;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;
using Configuration.Contracts.Services;

internal class AsagDeviceSynchronizationContextFactoryService : IAsagDeviceSynchronizationContextFactoryService
{
    private readonly Lazy<AsagDeviceSynchronizationSettings> _lazyAsagDeviceSynchronizationSettings;

    public AsagDeviceSynchronizationContextFactoryService(ILoadConfigurationService<AsagDeviceSynchronizationSettings> loadAsagDeviceSynchronizationSettingsService)
    {
        if (loadAsagDeviceSynchronizationSettingsService is null)
        {
            throw new ArgumentNullException(nameof(loadAsagDeviceSynchronizationSettingsService));
        }

        // Lazy in its default mode runs Load at most once, even when Create is called
        // concurrently. If Load throws, later accesses rethrow that same exception.
        _lazyAsagDeviceSynchronizationSettings = new Lazy<AsagDeviceSynchronizationSettings>(loadAsagDeviceSynchronizationSettingsService.Load);
    }

    public IAsagDeviceSynchronizationContext Create(QuareVel.Device.Communication.Model.IDevice device, string deviceConnectionString, Guid messageServiceContainerId)
    {
        // The context constructor rejects a null device or connection string, and that check runs
        // only after the settings have been loaded.
        return new AsagDeviceSynchronizationContext(device, deviceConnectionString, _lazyAsagDeviceSynchronizationSettings.Value, messageServiceContainerId);
    }
}
