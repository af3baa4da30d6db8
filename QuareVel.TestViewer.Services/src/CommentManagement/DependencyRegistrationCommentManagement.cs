/*
 * Registers SimpleCommentsCollectionService and then CommentsCollectionService under the same
 * comment collection contract, each with a lifetime-scope lifetime, after rejecting a null
 * registration service with ArgumentNullException.
 */
using System;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Contracts.Services.CommentManagement;

namespace QuareVel.TestViewer.Services.CommentManagement
{
    internal static class DependencyRegistrationCommentManagement
    {
        internal static void Register(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
                throw new ArgumentNullException(nameof(typeRegistrationService));

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICollectCommentsService, SimpleCommentsCollectionService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICollectCommentsService, CommentsCollectionService>();
        }
    }
}
