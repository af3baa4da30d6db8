/*
 * Registers CopyPatientRelatedDataExchangeResultSetService as the lifetime-scoped implementation
 * of IProvidePatientRelatedDataExchangeResultSetCopyService in the given type registration
 * service.
 */
using System;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Services;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.IoC.Contracts.Services;

namespace QuareVel.DataExchange
{
    internal static class DependencyRegistrationDataExchange
    {
        internal static void Register([NotNull] ITypeRegistrationService typeRegistrationService)
        {
            // Fails fast with ArgumentNullException on a null registration service, before
            // anything is registered.
            if(typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Module scoped Services
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvidePatientRelatedDataExchangeResultSetCopyService, CopyPatientRelatedDataExchangeResultSetService>();
        }
    }
}
