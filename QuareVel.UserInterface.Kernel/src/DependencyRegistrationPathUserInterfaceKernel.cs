/*
 * Validates the type registration service before passing it on to feature registrations. The user
 * interface entry only checks its argument and registers nothing, while the report entry forwards
 * to the report registrations.
 */
using System;
using QuareVel.IoC.Contracts.Services;
using QuareVel.UserInterface.Reports;

namespace QuareVel.UserInterface
{
    public static class DependencyRegistrationPathUserInterfaceKernel
    {
        public static void RegisterUserInterfaceDependencies(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }
        }

        public static void RegisterReportDependencies(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // The internal report registration repeats the null check, so it also holds when
            // called directly.
            DependencyRegistrationReports.RegisterReportDependencies(typeRegistrationService);
        }
    }
}
