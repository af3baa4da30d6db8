/*
 * Registers CommentsCollectionService as the lifetime-scoped implementation of
 * ICollectCommentsService in the given type registration service.
 */
using System;
using QuareVel.CommentManagement.Services;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.IoC.Contracts.Services;

namespace QuareVel.CommentManagement
{
    internal static class DependencyRegistrationCommentManagement
    {
        internal static void Register([NotNull] ITypeRegistrationService typeRegistrationService)
        {
            // A null registration service is rejected up front with ArgumentNullException instead
            // of failing on the registration call.
            if(typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Module scoped Services
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICollectCommentsService, CommentsCollectionService>();
        }
    }
}
