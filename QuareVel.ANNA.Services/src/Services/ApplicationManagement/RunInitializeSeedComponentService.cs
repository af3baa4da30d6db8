/*
 * Runs one component seeding service chosen by id, passing it the seed provider id and the
 * start-up configuration. If no service is registered under that id, the call completes without
 * doing anything.
 */
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.IoC.Contracts.Services;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.ANNA.Services.Services.ApplicationManagement
{
    /// <inheritdoc cref="IRunInitializeSeedComponentService"/>
    internal class RunInitializeSeedComponentService : IRunInitializeSeedComponentService
    {
        private readonly ITypeResolverService _typeResolverService;

        public RunInitializeSeedComponentService(ITypeResolverService typeResolverService)
        {
            _typeResolverService =  typeResolverService;
        }

        /// <inheritdoc/>
        public async Task RunSeedComponentAsync(Guid componentSeedingServiceId, Guid seedProviderServiceId, ApplicationInitializationConfiguration applicationInitializationConfiguration, CancellationToken cancellationToken)
        {
            // The configuration is checked before the lookup, so a null one throws even when no
            // service would run.
            if(applicationInitializationConfiguration == null)
                throw new ArgumentNullException(nameof(applicationInitializationConfiguration));
           
            // Checking before resolving turns an unregistered id into a no-op instead of a
            // resolution failure.
            if(!_typeResolverService.IsResolvable<ISeedComponentService>(componentSeedingServiceId))
                return; 
            
            var clientSeedingService = _typeResolverService.Resolve<ISeedComponentService>(componentSeedingServiceId);

            // Any exception from the seeding service reaches the caller unchanged, since nothing
            // here catches it.
            await clientSeedingService.SeedAsync(seedProviderServiceId, applicationInitializationConfiguration, cancellationToken);
        }
    }
}
