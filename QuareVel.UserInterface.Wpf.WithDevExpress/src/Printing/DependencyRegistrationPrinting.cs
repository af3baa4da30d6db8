/*
 * Binds the print preview view contract to the WPF print viewer, and the report print viewer
 * content view model contract to its implementation. Both use lifetime-scope registration, and a
 * null registration service throws before anything is registered.
 */
using QuareVel.IoC.Contracts.Services;
using QuareVel.UserInterface.Contracts.Gui.Printing.View;
using QuareVel.UserInterface.Wpf.WithDevExpress.Printing.View;
using QuareVel.UserInterface.Contracts.Gui.Printing.ViewModel;
using QuareVel.UserInterface.Wpf.WithDevExpress.Printing.ViewModel;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.Printing;

internal static class DependencyRegistrationPrinting
{
    public static void Register(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService is null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        typeRegistrationService.TryRegisterTypeAsLifetimeScope
            <IPrintPreviewView, WpfPrintViewer>();
        
        typeRegistrationService.TryRegisterTypeAsLifetimeScope
            <IReportPrintViewerContentViewModel, ReportPrintViewerContentViewModel>();
    }
}
