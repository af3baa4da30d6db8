/*
 * Gives static entry points for registering types with a registration service: application modules
 * are handed to the patient viewer's registration, and standard-service registration adds nothing.
 */
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.IoC.Contracts.Services;
using QuareVel.Nora.PatientViewer;

namespace QuareVel.Nora
{
    public class NoRaRegistrationFactory
    {
        public static void RegisterApplicationModules([NotNull]ITypeRegistrationService typeRegistrationService)
        {
            DependencyRegistrationPatientViewer.RegisterApplicationModules(typeRegistrationService);
        }

        /// <summary>
        /// The body is empty, so calling this has no effect on the service.
        /// </summary>
        public static void RegisterStandardServices(ITypeRegistrationService typeRegistrationService)
        {

        }
    }
}
