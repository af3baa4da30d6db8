/*
 * Registers the predefined comment services with the type registration service, each as a
 * lifetime-scope registration. The message-id information service is registered with the
 * predefined comment message category id passed as an argument. The delete, load, summary and save
 * services are registered against their contracts without any extra argument.
 */
using QuareVel.Infrastructure;
using QuareVel.IoC.Contracts.Services;
using QuareVel.PredefinedCommentManagement.Contracts.Services;
using QuareVel.PredefinedCommentManagement.Services;

namespace QuareVel.PredefinedCommentManagement;

internal static class DependencyRegistrationPredefinedCommentManagement
{
    internal static void Register(ITypeRegistrationService typeRegistrationService)
    {
        // A null registration service fails at once, before any type is registered.
        if (typeRegistrationService == null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideMessageIdInformationService, PredefinedCommentManagementMessageIdInformationService>(CommentManagement.Model.PredefinedCommentManagementMessageIds.CategoryId);

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePredefinedCommentService, DeletePredefinedCommentService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadPredefinedCommentListService, LoadPredefinedCommentService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvidePredefinedCommentSummaryService, PredefinedCommentSummaryProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISavePredefinedCommentService, SavePredefinedCommentService>();
    }
}
