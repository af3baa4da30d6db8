/*
 * Binds the default providers in lifetime scope: one for test viewer creation, plus null providers
 * for the comment and settings viewer slots.
 */
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Contracts.Viewers.TestComments;
using QuareVel.TestViewer.Contracts.Viewers.TestSettings;

namespace QuareVel.TestViewer.Common.WindowsForms.Services;
internal static class DependencyRegistrationServices
{
    public static void RegisterServiceDependencies(ITypeRegistrationService typeRegistrationService)
    {
        // Checked again here because this registrar can be called on its own as well as through
        // the public entry point.
        if (typeRegistrationService is null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideTestViewerCreationService, TestViewerProviderService>();

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAdditionalInformationViewerService<ITestCommentViewer, ITestCommentViewerViewModel>, AdditionalTestCommentsViewerNullProviderService>();

        // The settings slot is bound to the null provider rather than to
        // AdditionalTestSettingViewerProviderService, so with this registration Get returns null.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAdditionalInformationViewerService<ITestSettingsViewer, ITestViewerViewModel>, AdditionalTestSettingViewerNullProviderService>();
    }
}
