using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DataReader;
using QuareVel.AdoNetCore.Services.Entity;
using QuareVel.AdoNetCore.VistaDb.Services.DataReader;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System;

namespace QuareVel.AdoNetCore.VistaDb.Services.Entity
{
    /// <summary>
    /// Enumerates a select statement against a data store using mapping by column names,
    /// dependent on the data transfer objects complexity
    /// </summary>
    /// <typeparam name="T">Model type</typeparam>
    internal class VistaDbSimpleEntitiesProviderService<T> : SimpleEntitiesProviderServiceBase<T> where T : new()
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataStoreId">Id of the data store in which this service is operating.</param>
        /// <param name="logFactoryService">DI</param>
        /// <param name="logDbCommandService">DI</param>
        /// <param name="typeResolverService">DI</param>
        public VistaDbSimpleEntitiesProviderService(Guid dataStoreId, ILogFactoryService logFactoryService, ILogDbCommandService logDbCommandService,
            ITypeResolverService typeResolverService) 
            : base(logFactoryService, logDbCommandService)
        {
            if (typeResolverService == null)
            {
                throw new ArgumentNullException(nameof(typeResolverService));
            }

            // The VistaDB reader creation service for this data store is resolved once here, and
            // it is what the base class uses to run its queries.
            DataReaderCreationService = typeResolverService.Resolve<VistaDbDataReaderCreationService>(dataStoreId);
        }

        /// <inheritdoc />
        public override ICreateDataReaderService DataReaderCreationService { get; }
    }
}
