/*
 * Registers the transducer services through TryRegisterTypeAsLifetimeScope: the ASAG provider
 * under two contracts, then the detail provider, then the generic provider that depends on it.
 */
using QuareVel.JALROVEX.Services.Contracts.TransducerManagement;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.JALROVEX.Services.TransducerManagement;

internal static class DependencyRegistrationTransducerManagement
{
    public static void Register(ITypeRegistrationService typeRegistrationService)
    {
        // A null container throws before any of the four registrations below.
        if (typeRegistrationService == null)
            throw new ArgumentNullException(nameof(typeRegistrationService));

        // The ASAG provider registered here also serves the general transducer information
        // contract that the reports' test headers ask for.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsagTransducerInformationService, AsagTransducerInformationProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVel.TransducerManagement.IProvideTransducerInformationService, AsagTransducerInformationProviderService>();
        // GenericTransducerInformationProviderService takes this detail service in its constructor
        // and throws without it, so both registrations are needed for it to resolve.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideTransducerDetailInformationService, TransducerDetailInformationProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideGenericTransducerInformationService, GenericTransducerInformationProviderService>();

    }

}
