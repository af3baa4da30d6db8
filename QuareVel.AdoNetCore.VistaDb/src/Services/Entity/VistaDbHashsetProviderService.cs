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
    /// Computes a simple hash set not dependent on a database table structure/column mapping
    /// </summary>
    /// <typeparam name="T">Type of the column value to compute a hash set of</typeparam>
    internal class VistaDbHashsetProviderService<T> : HashSetProviderServiceBase<T> where T : new()
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataStoreId">Id of the data store in which this service is operating.</param>
        /// <param name="logFactoryService">DI</param>
        /// <param name="logDbCommandService">DI</param>
        /// <param name="typeResolverService">DI</param>
        public VistaDbHashsetProviderService(Guid dataStoreId, ILogFactoryService logFactoryService, ILogDbCommandService logDbCommandService,
            ITypeResolverService typeResolverService)
            : base(logFactoryService, logDbCommandService)
        {
            if (typeResolverService == null)
            {
                throw new ArgumentNullException(nameof(typeResolverService));
            }

            // The reader creation service is resolved by data store id, which ties the hash set
            // queries to that store. The value is assigned once in the constructor.
            DataReaderCreationService = typeResolverService.Resolve<VistaDbDataReaderCreationService>(dataStoreId);
        }

        /// <inheritdoc />
        public override ICreateDataReaderService DataReaderCreationService { get; }
    }
}
