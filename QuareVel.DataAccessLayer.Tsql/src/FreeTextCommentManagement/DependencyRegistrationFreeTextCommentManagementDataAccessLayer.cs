/*
 * Registers the free-text comment data access services with the supplied type registration
 * service. Each contract interface is bound to its implementation with lifetime-scope
 * registration, so resolving the add, list-load, delete or existence-verification contract yields
 * the class named here.
 */
using QuareVel.DataAccessLayer.Contracts.FreeTextCommentManagement.Services;
using QuareVel.DataAccessLayer.Tsql.FreeTextCommentManagement.Services;
using QuareVel.IoC.Contracts.Services;


namespace QuareVel.DataAccessLayer.Tsql.FreeTextCommentManagement;


internal static class DependencyRegistrationFreeTextCommentManagementDataAccessLayer
{
    public static void RegisterFreeTextCommentServices(ITypeRegistrationService typeRegistrationService)
    {
        // A null registration service is rejected before any registration is attempted.
        _ = typeRegistrationService ?? throw new ArgumentNullException(nameof(typeRegistrationService));

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddFreeTextCommentDataAccessService, FreeTextCommentAddDataAccessService>();

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadFreeTextCommentListDataAccessService, FreeTextCommentListDataAccessLoadService>();

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteFreeTextCommentDataAccessService, FreeTextCommentDeleteDataAccessService>();

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyFreeTextCommentExistenceDataAccessService, VerifyAudiologyTestExistenceDataAccessService>();
    }


}
