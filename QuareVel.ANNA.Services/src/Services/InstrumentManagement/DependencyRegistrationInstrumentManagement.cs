/*
 * Registers the instrument image provider as a lifetime-scoped service under its contract, then
 * hands the same registrar to the measurement preset seeding registrations; a null registrar
 * throws before anything is registered.
 */
using QuareVel.ANNA.Services.Contracts;
using QuareVel.ANNA.Services.Services.InstrumentManagement.MeasurementPresetSeeding;
using QuareVel.IoC.Contracts.Services;
using System;

namespace QuareVel.ANNA.Services.Services.InstrumentManagement
{
    internal static class DependencyRegistrationInstrumentManagement
    {
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService is null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideInstrumentImage, InstrumentImageProviderService>();

            DependencyRegistrationMeasurementPresetSeeding.Register(typeRegistrationService);
        }
    }
}
