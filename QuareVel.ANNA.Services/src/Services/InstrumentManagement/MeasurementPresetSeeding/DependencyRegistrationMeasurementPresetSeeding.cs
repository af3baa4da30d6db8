/*
 * Wires up measurement preset seeding. It registers the seeding service under a service signature
 * key, and two implementations of the supported device type provider contract, each keyed by a
 * different application system. The key given at resolve time selects the implementation, so the
 * one with an empty map and the one with a populated map never compete. A null registrar throws
 * before any registration.
 */
using QuareVel.ANNA.Services.Contracts.InstrumentManagement.MeasurementPresetSeeding;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.IoC.Contracts.Services;
using System;

namespace QuareVel.ANNA.Services.Services.InstrumentManagement.MeasurementPresetSeeding
{
    internal static class DependencyRegistrationMeasurementPresetSeeding
    {
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService is null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISeedDataService, SeedMeasurementPresetsService>(ServiceSignature.MeasurementPresetDataSeedingService);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideSupportedMeasurementPresetDeviceTypesService, DefaultSupportedMeasurementPresetDeviceTypesProviderService>(ApplicationSystem.QAnalytics);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideSupportedMeasurementPresetDeviceTypesService, QLinkSupportedMeasurementPresetDeviceTypesProviderService>(ApplicationSystem.QLink);
        }
    }
}
