using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.Converter;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.AdoNetCore.Contracts.Services.Transaction;
using QuareVel.AdoNetCore.Services.Command;
using QuareVel.AdoNetCore.Services.Converter;
using QuareVel.AdoNetCore.Services.DML;
using QuareVel.AdoNetCore.Services.Transaction;
using QuareVel.IoC.Contracts.Model;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.AdoNetCore;

/// <summary>
/// Registers the provider independent ADO.NET services; the per data store services are keyed by
/// the data store id.
/// </summary>
public static class DataLayerAdoNetRegistrationFactory
{
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService, IEnumerable<Guid> dataStoreIds)
    {
        if (typeRegistrationService == null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }
        if (dataStoreIds == null)
        {
            throw new ArgumentNullException(nameof(dataStoreIds));
        }

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILogDbCommandService, DbCommandLogService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDatabaseToEntityValueConverterService, DatabaseToEntityValueConverterService>();

        foreach (var dataStoreId in dataStoreIds)
        {
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITrackDataStoreNestedOperationManagerService, TrackDataStoreNestedOperationManagerService>(dataStoreId);
            RegisterDataManipulationCommandServiceForDataStore(typeRegistrationService, dataStoreId);
        }
    }

    /// <summary>
    /// The command service of a data store reads its tables from the schema information service
    /// registered under the same data store id.
    /// </summary>
    public static bool RegisterDataManipulationCommandServiceForDataStore(ITypeRegistrationService typeRegistrationService, Guid dataStoreId)
    {
        if (typeRegistrationService == null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        // A command service collects the columns and where values of one command, so every
        // resolution gets a new one.
        return typeRegistrationService.TryRegisterGenericTypeWithParametersAsPerDependency(
            new[] { TypeRegistrationParameter.Create("dataStoreId", dataStoreId) },
            typeof(IProvideDataManipulationCommandService<>), typeof(DataManipulationCommandService<>), dataStoreId);
    }
}
