/*
 * Registers the patient and user statistics providers under their interfaces with lifetime-scope
 * registration, after rejecting a null registration service with ArgumentNullException.
 */
using System;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.Statistics;

internal static class DependencyRegistrationStatistics
{
    public static void Register(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService is null)
        { 
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvidePatientStatisticsService, PatientStatisticProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideUserStatisticsService, UserStatisticProviderService>();

    }
}
