using System;

using QuareVel.ContactManagement.Contracts.Services;
using QuareVel.ContactManagement.Model;
using QuareVel.ContactManagement.Services;
using QuareVel.Infrastructure;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.ContactManagement
{
    /// <summary>
    /// <para>
    /// Provides static methods to perform central dependency registrations for the 
    /// "contact management" subsystem.
    /// </para>
    /// <para>
    /// <threadsafety static="true" instance="true" />
    /// </para>
    /// </summary>
    internal static class DependencyRegistrationContactManagement
    {
        #region Methods

        /// <summary>
        /// Registers all services from the contact managment subsystem.
        /// </summary>
        /// <param name="typeRegistrationService">The type registration service. Must not be <c>null</c>.</param>
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException("typeRegistrationService");
            }

            // Keyed by the contact management category id so message ids of this subsystem resolve
            // to its own text provider.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideMessageIdInformationService, ContactManagementMessageIdInformationService>(ContactManagementMessageIds.CategoryId);

            // Both services get one instance per lifetime scope.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadContactService, LoadContactService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveDtoContactService, SaveDtoContactService>();
        }

        #endregion
    }
}
