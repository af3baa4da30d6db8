/*
 * Registers the test settings viewer. It first runs the WPF report registrations, then maps
 * ITestSettingsViewer to TestSettingsView and the settings view model to its own type.
 */
using QuareVel;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Contracts.Viewers.TestSettings;
using QuareVel.TestViewer.Common.Wpf.TestSettingsViewers.ViewModels;
using QuareVel.TestViewer.Common.Wpf.TestSettingsViewers.Views;
using System;
using QuareVel.TestViewer.Common.Wpf.Report;

namespace QuareVel.TestViewer.Common.Wpf.TestSettingsViewers
{
   internal static class DependencyRegistrationTestSettingsViewerWpf
   {
      public static void RegisterTestSettingsViewer(ITypeRegistrationService typeRegistrationService)
      {
         if (typeRegistrationService == null) {
            throw new ArgumentNullException(nameof(typeRegistrationService));
         }
         DependencyRegistrationCommonViewerReportWpf.RegisterTestViewerReportsWpf(typeRegistrationService);

         typeRegistrationService.TryRegisterTypeAsPerDependency<ITestSettingsViewer, TestSettingsView>();
         // The view model is registered under its own type because TestSettingsView takes it as
         // its constructor argument.
         typeRegistrationService.TryRegisterTypeAsPerDependency<TestSettingsViewerViewModel, TestSettingsViewerViewModel>();
      }
   }
}
