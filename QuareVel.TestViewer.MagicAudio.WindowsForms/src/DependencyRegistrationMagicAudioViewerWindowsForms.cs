/*
 * Registers the MagicAudio Windows Forms test viewer and its four report classes with an
 * ITypeRegistrationService. The two static methods are independent of each other. Each rejects a
 * null service with ArgumentNullException before registering anything, so a failed call leaves no
 * partial registrations.
 */
using JetBrains.Annotations;
using QuareVel.AudiologyTestManagement.Model.Magic.Audio;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.MagicAudio.WindowsForms.Report;
using QuareVel.TestViewer.Contracts.Viewers;
using System;


namespace QuareVel.TestViewer.MagicAudio.WindowsForms
{
    public class DependencyRegistrationMagicAudioViewerWindowsForms
    {
        public static void RegisterTestViewerWindowsForms([NotNull]ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // MagicAudioTestViewer is mapped to ITestViewer with lifetime-scope lifetime, and the
            // MagicAudio test type signature is passed along as the registration's argument.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITestViewer, MagicAudioTestViewer>(MagicAudioTestInformation.TestTypeSignature);
        }

        public static void RegisterReports([NotNull]ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Each report is registered as its own concrete type, per dependency, so it is
            // requested by class rather than through an interface.
            typeRegistrationService.TryRegisterTypeAsPerDependency<MagicAudioDetailReportA4, MagicAudioDetailReportA4>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<MagicAudioDetailReportLetter, MagicAudioDetailReportLetter>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<MagicAudioSideBySideReportA4, MagicAudioSideBySideReportA4>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<MagicAudioSideBySideReportLetter, MagicAudioSideBySideReportLetter>();
        }
    }
}
