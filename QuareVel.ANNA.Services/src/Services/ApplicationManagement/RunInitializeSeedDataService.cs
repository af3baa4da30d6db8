/*
 * Runs one data seeding service chosen by id with the given seed provider id, and does nothing
 * when no service is registered under that id.
 */
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.ANNA.Services.Services.ApplicationManagement
{
    /// <inheritdoc cref="IRunInitializeSeedDataService"/>
    internal class RunInitializeSeedDataService : IRunInitializeSeedDataService
    {
        private readonly ITypeResolverService _typeResolverService;

        public RunInitializeSeedDataService(ITypeResolverService typeResolverService)
        {
            _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
        }

        /// <inheritdoc/>
        public async Task RunSeedDataAsync(Guid dataSeedingServiceId, Guid seedProviderServiceId, CancellationToken cancellationToken)
        {
            // Checking first makes an unknown id a silent no-op rather than an error from Resolve.
            if(!_typeResolverService.IsResolvable<ISeedDataService>(dataSeedingServiceId))
                return;

            var clientSeedingService = _typeResolverService.Resolve<ISeedDataService>(dataSeedingServiceId);

            // Exceptions from the seeding service are not caught here and reach the caller.
            await clientSeedingService.SeedAsync(seedProviderServiceId, cancellationToken);
        }
    }
}
