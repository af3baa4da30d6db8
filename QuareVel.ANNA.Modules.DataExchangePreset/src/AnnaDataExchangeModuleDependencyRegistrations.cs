/*
 * Registers the data exchange preset list view and its view model in the given type registration
 * service, each under its contract interface with lifetime scope.
 */
using QuareVel.ANNA.Modules.Contracts.DataExchange.ViewModels;
using QuareVel.ANNA.Modules.Contracts.DataExchange.Views;
using QuareVel.ANNA.Modules.DataExchangePreset.ViewModels;
using QuareVel.ANNA.Modules.DataExchangePreset.Views;
using QuareVel.IoC.Contracts.Services;
using System;

namespace QuareVel.ANNA.Modules.DataExchangePreset
{
    public static class AnnaDataExchangeModuleDependencyRegistrations
    {
        public static void RegisterDataExchangeDependencies(ITypeRegistrationService typeRegistrationService)
        {
            // A null service is rejected before anything is registered.
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // The view's constructor takes the view model contract, so both registrations are
            // needed to build the view.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDataExchangePresetListView, DataExchangePresetListView>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDataExchangePresetListViewModel, DataExchangePresetListViewModel>();
        }
    }
}
