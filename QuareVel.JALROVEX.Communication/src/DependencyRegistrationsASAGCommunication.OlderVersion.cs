/*
 * Registers the command-management types and then the protocol-layer types into a given type
 * registration service.
 */
using System;
using QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement;
using QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.IoC.Contracts.Services;

namespace QuareVel.JALROVEX.Communication
{
    public class DependencyRegistrationsASAGCommunication
    {
        #region Methods

        /// <summary>
        /// A null service throws ArgumentNullException before either registration runs, so nothing
        /// is registered in that case.
        /// </summary>
        public static void Register([NotNull] ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            DependencyRegistrationCommandManagement.Register(typeRegistrationService);
            DependencyRegistrationProtocolLayer.Register(typeRegistrationService);
        }

        #endregion
    }
}
