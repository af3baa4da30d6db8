using System;

using QuareVel.ContactTypeManagement.Contracts.Services;
using QuareVel.ContactTypeManagement.Model;
using QuareVel.ContactTypeManagement.Services;
using QuareVel.Infrastructure;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.ContactTypeManagement
{
    /// <summary>
    /// <para>
    /// Provides static methods to perform central dependency registrations for the 
    /// "contact type management" subsystem.
    /// </para>
    /// <para>
    /// <threadsafety static="true" instance="true" />
    /// </para>
    /// </summary>
    internal static class DependencyRegistrationContactTypeManagement
    {
        #region Methods

        /// <summary>
        /// Registers all services from the contact type managment subsystem.
        /// </summary>
        /// <param name="typeRegistrationService">The type registration service. Must not be <c>null</c>.</param>
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException("typeRegistrationService");
            }

            // The message information service is registered under the category id, so lookups for
            // a message id of this subsystem resolve to the matching text provider; the key must
            // equal the CategoryId the service itself reports.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideMessageIdInformationService, ContactTypeManagementMessageIdInformationService>(ContactTypeManagementMessageIds.CategoryId);

            // Load and save services are registered per lifetime scope, so each scope gets its own
            // instance; the class comments mark instances as not thread safe.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadContactTypeService, LoadContactTypeService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveContactTypeService, SaveContactTypeService>();
        }

        #endregion
    }
}
