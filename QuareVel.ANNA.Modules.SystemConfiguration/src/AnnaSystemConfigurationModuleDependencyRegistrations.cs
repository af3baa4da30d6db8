/*
 * Registers the System Configuration module's four views and four view models with the type
 * registration service. Each interface is mapped to one concrete class, so a container can build
 * each view together with the view model its constructor asks for.
 */
using System;
using QuareVel.ANNA.Modules.Contracts.SystemConfiguration.View;
using QuareVel.ANNA.Modules.Contracts.SystemConfiguration.ViewModel;
using QuareVel.ANNA.Modules.SystemConfiguration.Views;
using QuareVel.ANNA.Modules.SystemConfiguration.ViewModels;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.ANNA.Modules.SystemConfiguration
{
    public class AnnaSystemConfigurationModuleDependencyRegistrations
    {
        public static void RegisterSystemConfigurationDependencies(ITypeRegistrationService typeRegistrationService)
        {
            // A null service is rejected up front, so none of the eight registrations below is
            // attempted.
            if (typeRegistrationService is null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Views and view models are registered in pairs. Each view's constructor takes its
            // view-model interface, so dropping either half of a pair leaves that view's
            // constructor argument without a registration here.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISystemConfigurationView, SystemConfigurationView>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISystemConfigurationViewModel, SystemConfigurationViewModel>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAuditTrailConfigurationView, AuditTrailConfigurationView>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAuditTrailConfigurationViewModel, AuditTrailConfigurationViewModel>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IFeatureConfigurationView, FeatureConfigurationView>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IFeatureConfigurationViewModel, FeatureConfigurationViewModel>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IReportConfigurationView, ReportConfigurationView>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IReportConfigurationViewModel, ReportConfigurationViewModel>();
        }
    }
}
