/*
 * Binds the user interface's service contracts to concrete implementations through the supplied
 * registration service, using a lifetime-scope registration for every pair. One menu provider
 * class is registered under three contracts, and two icon pack providers are registered under one
 * contract, told apart by a key.
 */
using QuareVel.ANNA.UserInterface.Infrastructure.Contracts;
using QuareVel.ANNA.UserInterface.Infrastructure.Services;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.ANNA.UserInterface.Services.IconPacks;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.IoC.Contracts.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.Theme;

using System;

using QuareVel.ANNA.UserInterface.Contracts.Application.Services;
using QuareVel.ANNA.UserInterface.Services;

namespace QuareVel.ANNA.UserInterface;

public static class AnnaUserInterfaceDependencyRegistrations
{
    public static void RegisterUserInterfaceDependencies(ITypeRegistrationService typeRegistrationService)
    {
        // Throws before any registration is attempted, so a null argument leaves nothing partly
        // registered.
        if (typeRegistrationService == null) throw new ArgumentNullException(nameof(typeRegistrationService));

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IFrameNavigationServiceViewLocatorService, FrameNavigationServiceViewLocatorService>();
        // ModuleMenuItemsProviderService is registered here and under the next two contracts, so
        // menu items, module name type mappings and device navigation item creation all come from
        // the same class.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideMenuItemsService, ModuleMenuItemsProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideModuleNameTypeMappingService, ModuleMenuItemsProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDeviceNavigationItemModelCreationService, ModuleMenuItemsProviderService>();

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAudiologyTestResultImageBytesService, ProvideAudiologyTestResultImageBytesService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideModuleNameUserInterfaceStringService, ModuleNameUserInterfaceStringProviderService>();

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IApplyApplicationIconPackService, IconResources>();

        // Both icon pack providers share IProvideIconPackService, so a consumer picks one by
        // resolving with its IconPackSignatures key.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideIconPackService, ZalrorioIconPackProviderService>(key: IconPackSignatures.ZalrorioIconPack);
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideIconPackService, QuareVelIconPackProviderService>(key: IconPackSignatures.QuareVelIconPack);
    }
}
