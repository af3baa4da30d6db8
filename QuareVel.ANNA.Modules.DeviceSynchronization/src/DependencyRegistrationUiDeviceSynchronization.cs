/*
 * Registers the device-synchronization UI types with the container passed in: device discovery as
 * singletons, and the connected-device view, its view model and the summary-result mapping
 * provider per lifetime scope.
 */
using QuareVel.ANNA.Modules.Contracts.ConnectedDevice.ViewModels;
using QuareVel.ANNA.Modules.Contracts.ConnectedDevice.Views;
using QuareVel.ANNA.Modules.DeviceSynchronization.Services;
using QuareVel.ANNA.Modules.DeviceSynchronization.ViewModels;
using QuareVel.ANNA.Modules.DeviceSynchronization.Views;
using QuareVel.ANNA.Services.Contracts.DeviceSynchronizationManagement;
using QuareVel.Device.Communication.Contracts.Discovery;
using QuareVel.IoC.Contracts.Services;
using System;

namespace QuareVel.ANNA.Modules.DeviceSynchronization
{
    public static class DependencyRegistrationUiDeviceSynchronization
    {
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // A null service is rejected up front, before any registration takes place.
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Discovery is registered under both its interface and its own class, so consumers can
            // resolve it by either type.
            typeRegistrationService.TryRegisterTypeAsSingleton<IProvideDeviceDiscoveryService, DeviceDiscoveryService>();
            typeRegistrationService.TryRegisterTypeAsSingleton<DeviceDiscoveryService, DeviceDiscoveryService>();

            // The view, view model and mapping provider are scoped per lifetime scope rather than
            // shared application-wide.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConnectedDeviceInformationViewModel, DeviceSynchronizationMainViewModel>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConnectedDeviceInformationView, ConnectedDeviceInformationHomeView>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDeviceSynchronizationSummaryResultMapping, DeviceSynchronizationSummaryResultMappingProviderService>();
        }
    }
}
