/*
 * Supplies the base reader creation logic with the VistaDB command execution service of one data
 * store, resolved under that data store's id.
 */
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Services.DataReader;
using QuareVel.AdoNetCore.VistaDb.Services.Command;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System;

namespace QuareVel.AdoNetCore.VistaDb.Services.DataReader;

/// <summary>
/// Builds data readers through the VistaDB command executor of one data store.
/// </summary>
internal class VistaDbDataReaderCreationService : DataReaderCreationServiceBase
{
    /// <inheritdoc/>
    public override IExecuteDbCommandService DbCommandExecutionService { get; }

    public VistaDbDataReaderCreationService(Guid dataStoreId, ILogFactoryService logFactoryService, ITypeResolverService typeResolverService)
        : base(logFactoryService)
    {
        if (typeResolverService == null)
        {
            throw new ArgumentNullException(nameof(typeResolverService));
        }

        // The executor is resolved by the data store id, so this instance uses the executor
        // registered for that store.
        DbCommandExecutionService = typeResolverService.Resolve<VistaDbCommandExecutionService>(dataStoreId);
    }
}
