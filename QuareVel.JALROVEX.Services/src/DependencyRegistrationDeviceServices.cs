/*
 * Registers the device-related services by passing one type registration service to the
 * application-management, device-management, patient-management and audiometer registration
 * helpers, after rejecting a null argument.
 */
using System;

using QuareVel.JALROVEX.Services.ApplicationManagement;
using QuareVel.JALROVEX.Services.Audiometer;
using QuareVel.JALROVEX.Services.DeviceManagement;
using QuareVel.JALROVEX.Services.PatientManagement;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.IoC.Contracts.Services;


namespace QuareVel.JALROVEX.Services
{
    /// <summary>
    /// Registration class <see cref="DependencyRegistrationDeviceServices"/>.
    /// </summary>
    public static class DependencyRegistrationDeviceServices
    {
        #region Methods

        /// <summary>
        /// Registers dependencies to the given <paramref name="typeRegistrationService"/>.
        /// </summary>
        /// <param name="typeRegistrationService">The type registration service to use.</param>
        public static void Register([NotNull] ITypeRegistrationService typeRegistrationService)
        {
            // A null service is rejected before any helper runs, so no partial registration can
            // happen.
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // All four helpers receive the same registration service and run in this fixed order.
            DependencyRegistrationApplicationManagement.Register(typeRegistrationService);
            DependencyRegistrationDeviceManagement.Register(typeRegistrationService);
            DependencyRegistrationPatientManagement.Register(typeRegistrationService);
            DependencyRegistrationAudiometerServices.Register(typeRegistrationService);
        }

        #endregion
    }
}
