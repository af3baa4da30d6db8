/*
 * Wires the activation-code services into the dependency container: the creation and validation
 * services are each registered for lifetime-scope resolution, and the validation service receives
 * the creation service through its constructor when resolved.
 */
using QuareVel.Cas.Contracts.Services;
using QuareVel.Cas.Services;
using QuareVel.IoC.Contracts.Services;
using System;

namespace QuareVel.Cas
{
    /// <summary>
    ///     Provides service resolution for the code verification system.
    /// </summary>
    public static class DependencyRegistrationCodeVerificationSystem
    {
        /// <summary>
        ///     Registers the services.
        /// </summary>
        public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
        {
            // A null registration service fails here at once instead of on the first registration
            // call.
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateActivationCodeService, ActivationCodeCreationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IValidateActivationCodeService, ActivationCodeValidationService>();
        }
    }
}
