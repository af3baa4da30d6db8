/*
 * Registers the predefined comment association services with the container, so that consumers
 * resolve the add, delete, missing-id loading, summary and list-loading services through their
 * interfaces, each with lifetime-scope lifetime. The message-id information service is registered
 * under the CategoryId key of PredefinedCommentAssociationManagementMessageIds, so it can be told
 * apart from other IProvideMessageIdInformationService registrations sharing the same interface.
 */
#region

using System;
using QuareVel.CommentManagement.Model;
using QuareVel.Infrastructure;
using QuareVel.IoC.Contracts.Services;
using QuareVel.PredefinedCommentAssociationManagement.Contracts.Services;
using QuareVel.PredefinedCommentAssociationManagement.Services;

#endregion

namespace QuareVel.PredefinedCommentAssociationManagement;

/// <summary>
/// The dependency registration
/// </summary>
internal static class DependencyRegistrationPredefinedCommentAssociationManagement
{
    #region methods

    /// <summary>
    /// Register
    /// </summary>
    /// <param name="typeRegistrationService">The type registration service</param>
    internal static void Register(ITypeRegistrationService typeRegistrationService)
    {
        // The registration service is required, because every line below calls into it; a null
        // argument fails right away instead of partway through registration.
        if (typeRegistrationService == null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        // Services
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideMessageIdInformationService, PredefinedCommentAssociationManagementMessageIdInformationService>(
            key: PredefinedCommentAssociationManagementMessageIds.CategoryId);
        // The remaining services are registered without a key, so each interface resolves to the
        // single implementation named here.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddPredefinedCommentAssociationService, AddPredefinedCommentAssociationService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePredefinedCommentAssociationService, DeletePredefinedCommentAssociationService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadMissingPredefinedCommentAssociationIdsService, LoadMissingPredefinedCommentAssociationIdsService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvidePredefinedCommentAssociationSummaryService, PredefinedCommentAssociationSummaryProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadPredefinedCommentAssociationListService, LoadPredefinedCommentAssociationService>();
    }

    #endregion
}
