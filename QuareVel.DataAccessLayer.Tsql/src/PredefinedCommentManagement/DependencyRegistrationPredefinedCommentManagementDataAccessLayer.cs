/*
 * Maps six predefined comment data access interfaces to their Tsql implementations in the
 * container, one lifetime-scope registration each. They cover loading the list, add, delete and
 * change, and two usage checks: one by patient and one by audiology test.
 */
using QuareVel.DataAccessLayer.Contracts.Common;
using QuareVel.DataAccessLayer.Contracts.PredefinedCommentManagement;
using QuareVel.DataAccessLayer.Contracts.PredefinedCommentManagement.Services;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.PredefinedCommentManagement
{
    /// <summary>
    /// Registers the predefined comment data access services, each scoped to the container lifetime
    /// scope.
    /// </summary>
    internal static class DependencyRegistrationPredefinedCommentManagementDataAccessLayer
    {
        /// <summary>
        /// Must run before any of these interfaces is resolved. A second call leaves the first
        /// registrations in place, because each line registers only when its interface has none
        /// yet.
        /// </summary>
        public static void RegisterPredefinedCommentManagementServices(ITypeRegistrationService typeRegistrationService)
        {
            // The argument is checked before anything is registered, so a null argument throws and
            // leaves the container untouched.
            if (typeRegistrationService == null)
            {
                throw new System.ArgumentNullException(nameof(typeRegistrationService));
            }

            // TryRegister means an implementation registered earlier for the same interface is
            // kept rather than replaced.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadPredefinedCommentListDataAccessService, PredefinedCommentListDataAccessLoadService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddPredefinedCommentDataAccessService, PredefinedCommentAddDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePredefinedCommentDataAccessService, PredefinedCommentDeleteDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IChangePredefinedCommentDataAccessService, PredefinedCommentChangeDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyPredefinedCommentUsedByPatientDataAccessService, VerifyPredefinedCommentUsedByPatientDataAccessService>();
            // Each usage check has its own interface, so either one can be resolved without the
            // other.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyPredefinedCommentUsedByAudiologyTestDataAccessService, VerifyPredefinedCommentUsedByAudiologyTestDataAccessService>();
        }
    }
}
