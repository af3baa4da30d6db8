using System;

using QuareVel.ANNA.DataLayer.Contracts.Services.InstrumentManagement.InstrumentPresets;
using QuareVel.ANNA.DataLayer.Contracts.Services.PatientManagement;
using QuareVel.ANNA.DataLayer.Tsql.Services.InstrumentManagement.InstrumentPresets;
using QuareVel.ANNA.DataLayer.Tsql.Services.PatientManagement;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.ANNA.DataLayer.Tsql;

/// <summary>
/// Provides the services available for this package.
/// </summary>
public static class DependencyRegistrationAnnaTsql
{
    /// <summary>
    /// Registers the services implemented within this package at the given type registration service.
    /// </summary>
    /// <param name="typeRegistrationService">
    /// A reference to the registration API that shall be used in order to register all services. This parameter is
    /// required.
    /// </param>
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService == null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        // Each service is registered only if no registration for its contract exists yet, so an
        // earlier registration of the same contract is kept.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISearchChangedPatientsDataAccessService, SearchChangedPatientsDataAccessService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvidePatientSearchDataAccessService, PatientSearchDataAccessService>();

        // Consumers asking for the screening overview contract get the variant that passes the id
        // batch through a temporary table and joins against it.
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<IProvidePatientScreeningOverviewDataAccessService, JoinPatientScreeningOverviewDataAccessService>();

        // The contract and the implementation deliberately have different names; they are paired
        // here and nowhere else.
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<Contracts.Services.PatientManagement.Maintenance.I26563.ILoadPatientWithScreeningConsentNoButTestsDataAccessService,
                Services.PatientManagement.Maintenance.I26563.LoadPatientsWithScreeningConsentNoAndTestsDataAccessService>();

        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<Contracts.Services.PatientManagement.Maintenance.I26563.IUpdatePatientWithScreeningConsentNoButTestsDataAccessService,
                Services.PatientManagement.Maintenance.I26563.UpdatePatientWithScreeningConsentNoButTestsDataAccessService>();

        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<IUpdateInstrumentMeasurementPresetWithBasicScreeningDataAccessService, UpdateInstrumentMeasurementPresetWithBasicScreeningDataAccessService>();
    }
}
