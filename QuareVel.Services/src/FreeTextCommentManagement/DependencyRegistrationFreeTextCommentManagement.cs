/*
 * Registers the free-text comment services with the type registration service so that each can be
 * resolved through its contract interface. The message-ID information provider is registered with
 * the comment category ID, while the add, summary, list-load, missing-ID-load and delete services
 * are registered without an argument.
 */
using QuareVel.CommentManagement.Model;
using QuareVel.FreeTextCommentManagement.Contracts.Services;
using QuareVel.FreeTextCommentManagement.Services;
using QuareVel.Infrastructure;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.FreeTextCommentManagement
{
    internal static class DependencyRegistrationFreeTextCommentManagement
    {
        internal static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // A null registration service fails at once with ArgumentNullException, before any
            // type is registered.
            if (typeRegistrationService is null)
            {
                throw new System.ArgumentNullException(nameof(typeRegistrationService));
            }

            // Passing FreeTextCommentManagementMessageIds.CategoryId ties this provider to the
            // free-text comment message IDs, such as the add-failure ID that
            // AddFreeTextCommentService returns.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideMessageIdInformationService, FreeTextCommentManagementMessageIdInformationService>(FreeTextCommentManagementMessageIds.CategoryId);

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddFreeTextCommentService, AddFreeTextCommentService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideFreeTextCommentSummaryService, FreeTextCommentSummaryProviderService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadFreeTextCommentListService, LoadFreeTextCommentService>();
            
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadMissingFreeTextCommentIdsService, LoadMissingFreeTextCommentIdsService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteFreeTextCommentService, DeleteFreeTextCommentService>();
        }
    }
}
