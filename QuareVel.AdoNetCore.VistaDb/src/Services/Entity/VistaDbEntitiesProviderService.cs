/*
 * Adapts the shared entity-enumeration base to VistaDB. The constructor passes logging, command
 * logging, column mapping and value conversion to EntitiesProviderServiceBase. It then resolves a
 * VistaDbDataReaderCreationService for the given data store id and exposes it through the
 * overridden DataReaderCreationService property.
 */
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.Converter;
using QuareVel.AdoNetCore.Contracts.Services.DataReader;
using QuareVel.AdoNetCore.Services.Converter;
using QuareVel.AdoNetCore.Services.Entity;
using QuareVel.AdoNetCore.VistaDb.Services.DataReader;
using PATH.Database.Contracts.Services.Map;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System;

namespace QuareVel.AdoNetCore.VistaDb.Services.Entity
{
    /// <summary>
    /// Provides IEnumerable on an entity model
    /// </summary>
    /// <typeparam name="T">Model type</typeparam>
    internal class VistaDbEntitiesProviderService<T> : EntitiesProviderServiceBase<T> where T : class, new()
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataStoreId">Id of the data store in which this service is operating.</param>
        /// <param name="logFactoryService">DI</param>
        /// <param name="logDbCommandService">DI</param>
        /// <param name="typeResolverService">DI</param>
        /// <param name="columnMappingService">DI</param>
        /// <param name="databaseToEntityToEntityValueConverterService">DI</param>
        public VistaDbEntitiesProviderService(Guid dataStoreId, ILogFactoryService logFactoryService, ILogDbCommandService logDbCommandService,
            ITypeResolverService typeResolverService, IProvideDatabaseColumnMapService<T> columnMappingService,
            IProvideDatabaseToEntityValueConverterService databaseToEntityToEntityValueConverterService) 
            : base(logFactoryService, logDbCommandService, columnMappingService, databaseToEntityToEntityValueConverterService)
        {
            // The resolver is checked here because the base constructor never receives it, and it
            // is dereferenced two lines below.
            if (typeResolverService == null)
            {
                throw new ArgumentNullException(nameof(typeResolverService));
            }

            // Resolved once per instance and keyed by dataStoreId, so each instance stays bound to
            // the reader creation service of that one store for its lifetime; the get-only
            // property can only be set here.
            DataReaderCreationService = typeResolverService.Resolve<VistaDbDataReaderCreationService>(dataStoreId);
        }

        /// <inheritdoc />
        public override ICreateDataReaderService DataReaderCreationService { get; }
    }
}
