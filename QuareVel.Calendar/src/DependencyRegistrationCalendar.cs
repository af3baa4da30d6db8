/*
 * Registers the calendar module's date and time provider, binding IProvideDateTimeInformation to
 * DateTimeInformationProviderService through a lifetime-scope registration on the given service.
 */
using QuareVel.Calendar;
using QuareVel.Calendar.Contracts;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.IoC.Contracts;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Calendar.Services;

namespace QuareVel.Calendar;

public static class DependencyRegistrationCalendar
{
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
    {
        // A null registration service throws ArgumentNullException here, before any registration
        // is attempted.
        if (typeRegistrationService is null)
            throw new ArgumentNullException(nameof(typeRegistrationService));

        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<IProvideDateTimeInformation, DateTimeInformationProviderService>();
    }
}
