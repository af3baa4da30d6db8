/*
 * Binds the entity reader to one SQL Server data store. The constructor resolves the SQL Server
 * reader creation service registered under the given data store id and exposes it as
 * DataReaderCreationService, which the base Get and GetAsync use. The column map and the value
 * converter are passed to the base unchanged.
 */
using PATH.Database.Contracts.Services.Map;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.Converter;
using QuareVel.AdoNetCore.Contracts.Services.DataReader;
using QuareVel.AdoNetCore.Services.Entity;
using QuareVel.AdoNetCore.SqlServer.Services.DataReader;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System;

namespace QuareVel.AdoNetCore.SqlServer.Services.Entity;

/// <summary>
/// Reads entities of one mapped table from the SQL Server data store it is bound to.
/// </summary>
internal class SqlServerEntitiesProviderService<T> : EntitiesProviderServiceBase<T> where T : class, new()
{
    public SqlServerEntitiesProviderService(Guid dataStoreId, ILogFactoryService logFactoryService, ILogDbCommandService logDbCommandService,
        ITypeResolverService typeResolverService, IProvideDatabaseColumnMapService<T> columnMappingService,
        IProvideDatabaseToEntityValueConverterService databaseToEntityValueConverterService)
        : base(logFactoryService, logDbCommandService, columnMappingService, databaseToEntityValueConverterService)
    {
        if (typeResolverService == null)
        {
            throw new ArgumentNullException(nameof(typeResolverService));
        }

        // The base constructor never reads this property, so setting it after base runs is enough;
        // resolving by key ties every read to that data store.
        DataReaderCreationService = typeResolverService.Resolve<SqlServerDataReaderCreationService>(dataStoreId);
    }

    public override ICreateDataReaderService DataReaderCreationService { get; }
}
