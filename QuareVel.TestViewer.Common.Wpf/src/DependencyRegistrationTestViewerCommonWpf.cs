/*
 * Registers the WPF test viewer report types and then the test settings viewer types on one type
 * registration service. A null service is rejected with ArgumentNullException before any
 * registration call is made.
 */
using System;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Common.Wpf.Report;
using QuareVel.TestViewer.Common.Wpf.TestSettingsViewers;

namespace QuareVel.TestViewer.Common.Wpf
{
   public static class DependencyRegistrationTestViewerCommonWpf
   {
      public static void Register(ITypeRegistrationService typeRegistrationService)
      {
         if (typeRegistrationService == null) {
            throw new ArgumentNullException(nameof(typeRegistrationService));
         }
         DependencyRegistrationCommonViewerReportWpf.RegisterTestViewerReportsWpf(typeRegistrationService);
         DependencyRegistrationTestSettingsViewerWpf.RegisterTestSettingsViewer(typeRegistrationService);
      }
   }
}
