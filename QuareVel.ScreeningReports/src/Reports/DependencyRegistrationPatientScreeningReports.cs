/*
 * Registers report types and a report view model with the container as lifetime-scope
 * registrations, in three separate groups that callers pick from. Each print report is registered
 * twice: once under IProvideReportService, so it joins the set of report providers, and once under
 * its own concrete type, so it can be resolved directly. Each method throws on a null registration
 * service before registering anything.
 */
using System;
using QuareVel.IoC.Contracts.Services;
using QuareVel.ScreeningReports.Reports;
using QuareVel.UserInterface.Contracts.Reports.Services;

namespace QuareVel.ScreeningReports.Reports;

internal static class DependencyRegistrationPatientScreeningReports
{
    public static void RegisterBasicReportServices(ITypeRegistrationService typeRegistrationService)
    {
        ArgumentNullException.ThrowIfNull(typeRegistrationService);

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<SinglePatientScreeningResultBasicReportViewModel, SinglePatientScreeningResultBasicReportViewModel>();
    }

    public static void RegisterQLinkReportServices(ITypeRegistrationService typeRegistrationService)
    {
        ArgumentNullException.ThrowIfNull(typeRegistrationService);

        // All three print reports share the IProvideReportService service type, and each also gets
        // a concrete-type registration below.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideReportService, SinglePatientScreeningResultBasicPrintReport>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideReportService, SinglePatientScreeningResultDetailPrintReport>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideReportService, SinglePatientScreeningResultSideBySidePrintReport>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<SinglePatientScreeningResultBasicPrintReport, SinglePatientScreeningResultBasicPrintReport>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<SinglePatientScreeningResultDetailPrintReport, SinglePatientScreeningResultDetailPrintReport>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<SinglePatientScreeningResultSideBySidePrintReport, SinglePatientScreeningResultSideBySidePrintReport>();
    }

    public static void RegisterAlgoLinkReportServices(ITypeRegistrationService typeRegistrationService)
    {
        ArgumentNullException.ThrowIfNull(typeRegistrationService);

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideReportService, SinglePatientScreeningPrintReport>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<SinglePatientScreeningPrintReport, SinglePatientScreeningPrintReport>();
        // RegisterBasicReportServices also registers this view model, so this group does not
        // depend on that method being called.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<SinglePatientScreeningResultBasicReportViewModel, SinglePatientScreeningResultBasicReportViewModel>();
    }
}
