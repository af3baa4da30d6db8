/*
 * Registers the data exchange services with a type registration service: management registrations
 * first, then export support and result-set creation, each bound per lifetime scope.
 */
using System;
using QuareVel.IoC.Contracts.Services;
using QuareVel.DataExchange.Contracts.Services.Export;
using QuareVel.DataExchange.Contracts.Services.DataExchangeResultSets;
using QuareVel.DataExchange.Services;
using QuareVel.DataExchange.Services.Export;
using QuareVel.DataExchange.Services.DataExchangeResultSets;

namespace QuareVel.DataExchange;

public static class DependencyRegistrationDataExchangeServices
{
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
    {
        // A null service is rejected before any registration call, so nothing is left partly
        // registered.
        if (typeRegistrationService == null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        DependencyRegistrationDataExchangeManagement.Register(typeRegistrationService);

        // Export support service
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IExportSupporter, ExportSupportService>();

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateDataExchangeResultSetService, CreateDataExchangeResultSetService>();
    }
}
