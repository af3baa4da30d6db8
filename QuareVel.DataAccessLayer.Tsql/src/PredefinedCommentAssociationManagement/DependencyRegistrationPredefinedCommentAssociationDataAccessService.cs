/*
 * Maps four predefined comment association data access interfaces (add, list load, delete and
 * existence check) to their implementations in the container, each one through a lifetime-scope
 * registration made with TryRegisterTypeAsLifetimeScope.
 */
using System;

using QuareVel.DataAccessLayer.Contracts.PredefinedCommentAssociationManagement.Services;
using QuareVel.DataAccessLayer.Tsql.PredefinedCommentAssociationManagement.Services;
using QuareVel.IoC.Contracts.Services;

#nullable enable
namespace QuareVel.DataAccessLayer.Tsql.PredefinedCommentAssociationManagement;

internal static class DependencyRegistrationPredefinedCommentAssociationDataAccessService
{
    /// <summary>
    /// Expects a non-null registration service; a null one throws ArgumentNullException before any
    /// of the four registrations is attempted, so the container is left untouched.
    /// </summary>
    public static void RegisterPredefinedCommentAssociationServices(
        ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService == null)
            throw new ArgumentNullException(nameof(typeRegistrationService));

        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<IAddPredefinedCommentAssociationDataAccessService, PredefinedCommentAssociationAddDataAccessService>();

        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<ILoadPredefinedCommentAssociationListDataAccessService, PredefinedCommentAssociationListDataAccessLoadService>();

        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<IDeletePredefinedCommentAssociationDataAccessService, PredefinedCommentAssociationDeleteDataAccessService>();

        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<IVerifyPredefinedCommentAssociationExistenceDataAccessService, VerifyPredefinedCommentAssociationExistenceDataAccessService>();
    }
}
