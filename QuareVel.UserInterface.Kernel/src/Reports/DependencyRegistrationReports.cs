/*
 * Registers the report services with the container. The parameter creation contract is mapped to
 * its internal implementation with a lifetime-scoped registration.
 */
using System;
using QuareVel.IoC.Contracts.Services;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Reports.Services;

namespace QuareVel.UserInterface.Reports
{
    internal static class DependencyRegistrationReports
    {
        internal static void RegisterReportDependencies(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateReportParameterService, ReportParameterCreationService>();
        }
    }
}
