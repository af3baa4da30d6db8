// The device discovery of the device synchronization module and the settings it reads, as the
// program registers them, shared by the test projects that resolve it.
using QuareVel.Algo3I.Contracts.Model;
using QuareVel.ANNA.Modules.DeviceSynchronization;
using QuareVel.ANNA.Modules.DeviceSynchronization.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Configuration.Json.Services;
using QuareVel.Device.Communication.Contracts.Discovery;
using QuareVel.IoC.Contracts.Model;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.Tests.Shared;

internal static class DeviceDiscoveryRegistration
{
    /// <summary>
    /// The device synchronization module's registration line for its internal discovery service (the module's registration touches
    /// WPF), the loader of its detection settings, and the Algo3i settings file loader that the
    /// bootstrap registers (the discovery resolves the Algo3i device service).
    /// </summary>
    public static void RegisterServices(ITypeRegistrationService typeManagementService, TypeRegistrationParameter[] fileNameParameters)
    {
        typeof(ITypeRegistrationService).GetMethod(nameof(ITypeRegistrationService.TryRegisterTypeAsSingleton))!
            .MakeGenericMethod(typeof(IProvideDeviceDiscoveryService), typeof(DependencyRegistrationUiDeviceSynchronization).Assembly
                .GetType("QuareVel.ANNA.Modules.DeviceSynchronization.Services.DeviceDiscoveryService", true))
            .Invoke(typeManagementService, new object?[] { null, null });
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<DeviceDetectionConfiguration>,
            LoadFileConfigurationService<DeviceDetectionConfiguration>>(fileNameParameters);
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<Algo3IConfigurationSetting>,
            LoadFileConfigurationService<Algo3IConfigurationSetting>>(fileNameParameters);
    }
}
