/*
 * Registers the screening report's subreports and their view models with the dependency container,
 * each type under its own concrete type. Register only records registrations and resolves nothing.
 * Each subreport or view model is built when something later resolves it.
 */
using System;
using QuareVel.IoC.Contracts.Services;
using QuareVel.ScreeningReports.SubReports.LogoWithAddress;
using QuareVel.ScreeningReports.SubReports.PassLetterToParents;
using QuareVel.ScreeningReports.SubReports.PatientDemographics;
using QuareVel.ScreeningReports.SubReports.ScreeningResultTestDetail;
using QuareVel.ScreeningReports.SubReports.SinglePatientScreeningResultSideBySide;
using QuareVel.ScreeningReports.SubReports.SinglePatientScreeningResultTestDetail;
using QuareVel.ScreeningReports.SubReports.TestDetailsHeader;

namespace QuareVel.ScreeningReports.SubReports;

/// <summary>
/// Internal and static, so only code in this assembly can call Register.
/// </summary>
internal static class DependencyRegistrationSubReports
{
    /// <summary>
    /// Each component is registered as its own concrete type with a per-dependency lifetime, so
    /// every resolve yields a new instance. The TryRegister calls leave any earlier registration of
    /// a type in place, so the order of calls matters only when another module registers the same
    /// type.
    /// </summary>
    public static void Register(ITypeRegistrationService typeRegistrationService)
    {
        // A null service throws before any call below, so a failed call leaves nothing half
        // registered.
        if (typeRegistrationService is null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        // With the same type as both service and implementation, this resolves only by the
        // concrete class, not by any interface or base class it has.
        typeRegistrationService.TryRegisterTypeAsPerDependency<
            LogoWithAddressPrintSubReport,
            LogoWithAddressPrintSubReport
        >();

        typeRegistrationService.TryRegisterTypeAsPerDependency<
            PassLetterToParentsPrintSubReport,
            PassLetterToParentsPrintSubReport
        >();

        typeRegistrationService.TryRegisterTypeAsPerDependency<
            PatientDemographicsQrCodePrintSubReport,
            PatientDemographicsQrCodePrintSubReport
        >();

        // View models are per-dependency too, so each subreport resolved with one gets its own
        // view model instead of sharing state with other subreports.
        typeRegistrationService.TryRegisterTypeAsPerDependency<
            PatientDemographicsQrCodeSubReportViewModel,
            PatientDemographicsQrCodeSubReportViewModel
        >();

        // The full and the condensed demographics subreports are separate registrations, so each
        // can be resolved and changed on its own.
        typeRegistrationService.TryRegisterTypeAsPerDependency<
            PatientDemographicsPrintSubReport,
            PatientDemographicsPrintSubReport
        >();

        typeRegistrationService.TryRegisterTypeAsPerDependency<
            PatientDemographicsCondensedPrintSubReport,
            PatientDemographicsCondensedPrintSubReport
        >();

        // Any subreport that takes this view model receives a fresh instance each time it is
        // resolved.
        typeRegistrationService.TryRegisterTypeAsPerDependency<
            PatientDemographicsSubReportViewModel,
            PatientDemographicsSubReportViewModel
        >();

        // The plain and the side-by-side test detail headers are registered as separate types,
        // each paired with its own view model below.
        typeRegistrationService.TryRegisterTypeAsPerDependency<
            TestDetailsHeaderSubReport,
            TestDetailsHeaderSubReport
        >();

        typeRegistrationService.TryRegisterTypeAsPerDependency<
            TestDetailsHeaderSubReportViewModel,
            TestDetailsHeaderSubReportViewModel
        >();

        typeRegistrationService.TryRegisterTypeAsPerDependency<
            SideBySideTestDetailsHeaderPrintSubReport,
            SideBySideTestDetailsHeaderPrintSubReport
        >();

        typeRegistrationService.TryRegisterTypeAsPerDependency<
            SideBySideTestDetailsHeaderSubReportViewModel,
            SideBySideTestDetailsHeaderSubReportViewModel
        >();

        // The test detail subreports from the two test detail namespaces are separate types, so
        // removing one registration leaves the other resolvable.
        typeRegistrationService.TryRegisterTypeAsPerDependency<
            ScreeningResultTestDetailReportSubReport,
            ScreeningResultTestDetailReportSubReport
        >();

        typeRegistrationService.TryRegisterTypeAsPerDependency<
            SinglePatientScreeningResultTestDetailSubReport,
            SinglePatientScreeningResultTestDetailSubReport
        >();

        // Resolving this type also builds a new instance of each registered type it takes.
        typeRegistrationService.TryRegisterTypeAsPerDependency<
            SinglePatientScreeningResultSideBySidePrintSubReport,
            SinglePatientScreeningResultSideBySidePrintSubReport
        >();
    }
}
