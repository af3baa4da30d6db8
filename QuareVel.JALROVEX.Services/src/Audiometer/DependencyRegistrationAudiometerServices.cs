/*
 * Registers the two tone generator services with the container as lifetime-scoped types, each
 * mapped to its own concrete type. A null registration service throws before anything is
 * registered.
 */
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.IoC.Contracts.Services;
using System;

namespace QuareVel.JALROVEX.Services.Audiometer
{
    internal static class DependencyRegistrationAudiometerServices
    {
        #region public static methods

        public static void Register([NotNull] ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Service and implementation type are the same class, so consumers resolve the
            // concrete class itself rather than an interface.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ToneGeneratorStartService, ToneGeneratorStartService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ToneGeneratorStopService, ToneGeneratorStopService>();
        }

        #endregion
    }
}
