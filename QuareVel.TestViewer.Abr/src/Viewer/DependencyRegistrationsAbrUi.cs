/*
 * Adds the ABR viewer's UI types to the IoC container through the given registration service,
 * using lifetime-scope registrations throughout. The chart, chart-settings, details,
 * latency-details and latency-diagram views and AbrViewModel are each registered as their own
 * concrete type. AbrViewer is instead registered as the ITestViewer implementation, together with
 * the ABR test type signature.
 */
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Abr.Viewer.AbrChartViewer;
using QuareVel.TestViewer.Abr.Viewer.AbrChartViewerSetting;
using QuareVel.TestViewer.Abr.Viewer.AbrDetailsViewer;
using QuareVel.TestViewer.Abr.Viewer.LatencyDetails;
using QuareVel.TestViewer.Abr.Viewer.LatencyDiagram;
using QuareVel.TestViewer.Contracts.Viewers;
using System;

namespace QuareVel.TestViewer.Abr.Viewer
{
    internal static class DependencyRegistrationsAbrUi
    {
        internal static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // A null service fails at once with ArgumentNullException, before any type is
            // registered.
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<AbrChartViewer.AbrChartViewer, AbrChartViewer.AbrChartViewer>();
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<AbrChartViewerSettingsView, AbrChartViewerSettingsView>();
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<AbrDetailsInformationView, AbrDetailsInformationView>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<AbrLatencyDetailsView, AbrLatencyDetailsView>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<AbrLatencyDiagramView, AbrLatencyDiagramView>();

            // Only this registration goes through an interface and passes a signature argument.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITestViewer, AbrViewer>(
                AbrQuickTestInformation.TestTypeSignature);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<AbrViewModel, AbrViewModel>();
        }
    }
}
