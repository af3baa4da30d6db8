/*
 * Registers the patient-related result set copy service with the IoC container, so the copy
 * service interface resolves to its internal implementation.
 */
using QuareVel.IoC.Contracts.Services;
using System;
using QuareVel.JALROVEX.Services.Contracts.DataExchange;

namespace QuareVel.JALROVEX.Services.DataExchange;

internal static class DependencyRegistrationDataExchange
{
    internal static void Register(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService == null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        // It is registered with a lifetime scope, so resolutions within one scope share a single
        // instance.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvidePatientRelatedDataExchangeResultSetCopyService, CopyPatientRelatedDataExchangeResultSetService>();
    }
}
