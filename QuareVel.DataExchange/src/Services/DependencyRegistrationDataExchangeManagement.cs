/*
 * Registers the entity-information and data-type-information services against their contracts
 * through the given registration service, throwing ArgumentNullException before anything is
 * registered if that service is null.
 */
using QuareVel.DataExchange.Contracts.Services.EntityInfo;
using QuareVel.IoC.Contracts.Services;
using System;

namespace QuareVel.DataExchange.Services
{
    static class DependencyRegistrationDataExchangeManagement
    {
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
                throw new ArgumentNullException(nameof(typeRegistrationService));

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDataExchangeDataTypeInformationService, DataExchangeDataTypeInformationProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideEntityInformationService, EntityInformationProviderService>();
        }
    }
}
