/*
 * Registers this assembly's common viewer types with the supplied type registration service. The
 * layout helper interface is mapped as a singleton. The comment viewer, the comment view model and
 * the test viewer view model interfaces are mapped per lifetime scope.
 */
using System;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;
using QuareVel.TestViewer.Common.WindowsForms.Common.TestComments;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Contracts.Viewers.TestComments;

namespace QuareVel.TestViewer.Common.WindowsForms.Common;

internal static class DependencyRegistrationCommon
{
    public static void RegisterTestViewerCommonDependencies(ITypeRegistrationService typeRegistrationService)
    {
        // A null service is rejected before any registration call is made.
        if (typeRegistrationService == null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        typeRegistrationService.TryRegisterTypeAsSingleton<IDevExpressLayoutHelper, DevExpressLayoutHelper>();

	    typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITestCommentViewer, TestCommentViewer>();

	    typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITestCommentViewerViewModel, TestCommentViewerViewModel>();

	    // The general test viewer view model interface resolves to the single-test-detail view
	    // model, whose Initialize accepts either a test information object or an array of
	    // audiology test records.
	    typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITestViewerViewModel, SingleTestDetailTestViewerViewModel>();
    }
}
