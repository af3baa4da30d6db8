using QuareVel.Infrastructure.IoC.Contracts.Services;
using QuareVel.Nora.Connectivity.Contracts.Services;
using QuareVel.Nora.Connectivity.Services;

namespace QuareVel.Nora.Connectivity
{
    /// <summary>
    ///     Methods able to register all types and services of this assembly for dependency injection / IoC.
    /// </summary>
    public static class DependencyRegistrationNoraConnectivity
    {
        /// <summary>
        ///     Registers all types and services of this assembly, that will not be customized at a later time.
        /// </summary>
        /// <param name="typeRegistrationService">
        ///     Is required. The service for registering types.
        /// </param>
        public static void RegisterStandardServices(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new System.ArgumentNullException(nameof(typeRegistrationService));
            }

            /* Services */
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertNoraPatientEntityToPatientService,
                    NoraPatientEntityToPatientConverterService>();
        }
    }
}
