/*
 * Maps each device management view and view model contract to its concrete class through the given
 * type registration service, so that a container built from it can supply these types. The single
 * static method checks its argument, then makes twelve registrations, one view and one view model
 * for each of six screens.
 */
using System;
using QuareVel.ANNA.Modules.DeviceManagement.ViewModels.Device;
using QuareVel.ANNA.Modules.DeviceManagement.ViewModels.Config;
using QuareVel.ANNA.Modules.DeviceManagement.ViewModels.Abr;
using QuareVel.ANNA.Modules.DeviceManagement.ViewModels.Aeps;
using QuareVel.ANNA.Modules.DeviceManagement.ViewModels.Assr;
using QuareVel.ANNA.Modules.DeviceManagement.ViewModels.Dpoae;
using QuareVel.ANNA.Modules.DeviceManagement.Views.Abr;
using QuareVel.ANNA.Modules.DeviceManagement.Views.Aeps;
using QuareVel.ANNA.Modules.DeviceManagement.Views.Assr;
using QuareVel.ANNA.Modules.DeviceManagement.Views.Config;
using QuareVel.ANNA.Modules.DeviceManagement.Views.Device;
using QuareVel.ANNA.Modules.DeviceManagement.Views.Dpoae;
using QuareVel.ANNA.Modules.Contracts.DeviceManagement.ViewModels;
using QuareVel.ANNA.Modules.Contracts.DeviceManagement.Views;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.ANNA.Modules.DeviceManagement;

public class AnnaDeviceManagementModuleDependencyRegistrations
{
    /// <summary>
    /// Call this before any of these views is resolved: each view's constructor takes a view model
    /// contract that is also registered here, so resolving a view through the container depends on
    /// that registration too.
    /// </summary>
    public static void RegisterDeviceManagementDependencies(ITypeRegistrationService typeRegistrationService)
    {
        // A null service fails here with the parameter name, rather than with a
        // NullReferenceException at the first registration call.
        if (typeRegistrationService is null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        // Each pair registers the view and then its view model, all with the same lifetime-scope
        // call, so a new screen needs both of its lines added.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeviceListView, DeviceListView>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeviceListViewModel, DeviceListViewModel>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAbrListView, AbrListView>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAbrListViewModel, AbrListViewModel>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAepsListView, AepsListView>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAepsListViewModel, AepsListViewModel>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAssrListView, AssrListView>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAssrListViewModel, AssrListViewModel>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDpoaeListView, DpoaeListView>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDpoaeListViewModel, DpoaeListViewModel>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeviceConfigView, DeviceConfigView>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeviceConfigViewModel, DeviceConfigViewModel>();
    }
}
