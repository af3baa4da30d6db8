/*
 * Binds the simple value reader to one SQL Server data store by resolving the SQL Server reader
 * creation service registered under the given data store id; the base class turns each row into a
 * value or a name-matched object.
 */
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DataReader;
using QuareVel.AdoNetCore.Services.Entity;
using QuareVel.AdoNetCore.SqlServer.Services.DataReader;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System;

namespace QuareVel.AdoNetCore.SqlServer.Services.Entity;

/// <summary>
/// Reads objects mapped by column names from the SQL Server data store it is bound to.
/// </summary>
internal class SqlServerSimpleEntitiesProviderService<T> : SimpleEntitiesProviderServiceBase<T> where T : new()
{
    public SqlServerSimpleEntitiesProviderService(Guid dataStoreId, ILogFactoryService logFactoryService, ILogDbCommandService logDbCommandService,
        ITypeResolverService typeResolverService)
        : base(logFactoryService, logDbCommandService)
    {
        if (typeResolverService == null)
        {
            throw new ArgumentNullException(nameof(typeResolverService));
        }

        // The service is resolved with the data store id as key, so every Get and GetAsync call on
        // this instance reads from that store.
        DataReaderCreationService = typeResolverService.Resolve<SqlServerDataReaderCreationService>(dataStoreId);
    }

    public override ICreateDataReaderService DataReaderCreationService { get; }
}
