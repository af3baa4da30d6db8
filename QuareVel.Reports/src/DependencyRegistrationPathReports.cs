using System;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Reports.MainReports;
using QuareVel.Reports.Services;

namespace QuareVel.Reports;

/// <summary>
///     CP(3205161506) Class that provides some services presets in a lower level
/// </summary>
public static class DependencyRegistrationPathReports
{
    /// <summary>
    ///     CP(3205161502) Registers services of the user interface
    /// </summary>
    /// <param name="typeRegistrationService">The type registration service</param>
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
    {
        // Fails here so that a missing registration service is reported before either registration
        // helper runs.
        if(typeRegistrationService == null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        // Main reports are registered first, then the report services that create and list them.
        DependencyRegistrationMainReports.Register(typeRegistrationService);
        DependencyRegistrationReportServices.Register(typeRegistrationService);
    }
}
