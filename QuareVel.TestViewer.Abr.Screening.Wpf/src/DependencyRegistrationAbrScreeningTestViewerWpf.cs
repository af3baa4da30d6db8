/*
 * Registers the ABR screening test viewer, its view model and the seeding components for its
 * settings with the IoC container, all as lifetime-scope registrations. The viewer's constructor
 * takes the view model registered here. The seed service resolves a settings provider by a Guid,
 * which can be the factory-default provider registered here under
 * Signatures.FactoryDefaultSettings.
 */
using System;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Abr.Screening.Wpf.Services.Configurations.Abr;
using QuareVel.TestViewer.Contracts.Model;
using QuareVel.TestViewer.Contracts.Viewers;

namespace QuareVel.TestViewer.Abr.Screening.Wpf
{
    public static class DependencyRegistrationAbrScreeningTestViewerWpf
    {
        /// <summary>
        /// Throws ArgumentNullException before any registration when the registration service is
        /// null.
        /// </summary>
        public static void RegisterTestViewerWpf(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // The viewer is keyed by AbrQuickTestInformation.TestTypeSignature, so resolving
            // ITestViewer under that key yields this viewer.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITestViewer, TestViewer.AbrScreeningTestViewer>(
                JALROVEX.Model.AudiologyTestInformation.Abr.AbrQuickTestInformation.TestTypeSignature);
            
            // register view model
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ViewModel.AbrScreeningTestViewerViewModel,
                ViewModel.AbrScreeningTestViewerViewModel>();

            // register seed of settings
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<ISeedComponentService, SeedAbrScreeningWpfTestViewerSettingsComponentService>(
                    ServiceSignature.AbrScreeningWpfTestViewerSettingsComponentSeedService);

            // register factory default test viewer settings for ABR screening
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<PatientManagement.Contracts.Services.Seeding.IProvideComponentSeedService<AbrScreeningWpfTestViewerSettings
                >, FactoryDefaultAbrScreeningWpfTestViewerSettingsComponentSeedProviderService>(Signatures
                    .FactoryDefaultSettings);
        }
    }
}
