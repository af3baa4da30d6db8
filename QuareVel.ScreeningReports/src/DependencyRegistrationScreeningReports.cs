/*
 * Exposes three registration entry points that add screening report types to a type registration
 * service, and each one first rejects a null service with ArgumentNullException. RegisterServices
 * registers the basic patient reports, then the sub-reports, then the report services. The QLink
 * and AlgoLink methods each register one further report group, and RegisterServices does not call
 * them.
 */
using System;
using QuareVel.IoC.Contracts.Services;
using QuareVel.ScreeningReports.Reports;
using QuareVel.ScreeningReports.Services;
using QuareVel.ScreeningReports.SubReports;

namespace QuareVel.ScreeningReports;

public static class DependencyRegistrationScreeningReports
{
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService is null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        DependencyRegistrationPatientScreeningReports.RegisterBasicReportServices(typeRegistrationService);
        DependencyRegistrationSubReports.Register(typeRegistrationService);
        DependencyRegistrationScreeningReportServices.Register(typeRegistrationService);
    }

    /// <summary>
    /// This is not part of RegisterServices, so it must be called on its own for the QLink reports
    /// to be registered.
    /// </summary>
    public static void RegisterQLinkReports(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService is null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        DependencyRegistrationPatientScreeningReports.RegisterQLinkReportServices(typeRegistrationService);
    }

    /// <summary>
    /// Like the QLink method, this is separate from RegisterServices and adds only the AlgoLink
    /// report group.
    /// </summary>
    public static void RegisterAlgoLinkReports(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService is null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        DependencyRegistrationPatientScreeningReports.RegisterAlgoLinkReportServices(typeRegistrationService);
    }
}
