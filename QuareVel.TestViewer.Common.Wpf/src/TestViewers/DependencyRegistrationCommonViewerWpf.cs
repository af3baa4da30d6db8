/*
 * Rejects a null type registration service with ArgumentNullException; for a non-null service the
 * method returns without making any registration call.
 */
using System;
using QuareVel;
using DevExpress.XtraReports.UI;
using QuareVel.UserInterface.Reports.DevExpress;
using QuareVel.TestViewer.Common.Wpf.Report;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.TestViewer.Common.Wpf.TestViewers
{
   internal static class DependencyRegistrationCommonViewerWpf
   {

      public static void  RegisterTestViewerReportsWpf(ITypeRegistrationService typeRegistrationService)
      {
         if (typeRegistrationService == null) {
            throw new ArgumentNullException(nameof(typeRegistrationService));
         }
      }
   }
}
