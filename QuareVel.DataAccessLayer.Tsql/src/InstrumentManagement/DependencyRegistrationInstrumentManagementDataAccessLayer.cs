/*
 * Registers the T-SQL data-access implementations for instrument management with a type
 * registration service, mapping each contract interface to the class that serves it with a
 * lifetime-scope registration. Four groups are covered: the instruments themselves (list loading,
 * add, delete, change and unique code verification), instrument-user associations,
 * instrument-facility associations and instrument measurement presets. The registration calls do
 * not depend on one another, so their order is free. The one method must run with a non-null
 * registration service before any of these interfaces are resolved through it.
 */
using System;

using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services;
using QuareVel.DataAccessLayer.Tsql.InstrumentManagement.InstrumentFacilityAssociations;
using QuareVel.DataAccessLayer.Tsql.InstrumentManagement.InstrumentUserAssociations;
using QuareVel.IoC.Contracts.Services;
using QuareVel.DataAccessLayer.Tsql.InstrumentManagement.InstrumentMeasurementPreset;

namespace QuareVel.DataAccessLayer.Tsql.InstrumentManagement
{
 /// <summary>
 /// Static holder for the single registration entry point; it keeps no state between calls.
 /// </summary>
 static class DependencyRegistrationInstrumentManagementDataAccessLayer
 {
  /// <summary>
  /// The null guard runs before any registration, so a null argument leaves nothing registered by
  /// this call.
  /// </summary>
  public static void RegisterInstrumentManagementServices(ITypeRegistrationService typeRegistrationService) {
   if (typeRegistrationService == null) {
    throw new ArgumentNullException(nameof(typeRegistrationService));
   }

   // Each statement pairs one contract with one implementation. A new instrument data-access
   // service needs its own pair here, or this method provides no mapping for its interface.
   typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadInstrumentListDataAccessService, InstrumentListDataAccessLoadService>();

   typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddInstrumentDataAccessService, InstrumentAddDataAccessService>();

   typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteInstrumentDataAccessService, InstrumentDeleteDataAccessService>();

   typeRegistrationService.TryRegisterTypeAsLifetimeScope<IChangeInstrumentDataAccessService, InstrumentChangeDataAccessService>();

   // Unique instrument code verification is registered next to the create, read, update and delete
   // services and uses the same lifetime scope.
   typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideUniqueInstrumentCodeVerificationService, UniqueInstrumentCodeVerificationService>();

   // Intrument User Association
   typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentUserAssociations.ILoadInstrumentUserAssociationListDataAccessService,
	InstrumentUserAssociationListDataAccessLoadService>();

   // Association contracts are written with full namespaces, while their implementations come from
   // the association namespaces imported at the top.
   typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentUserAssociations.IAddInstrumentUserAssociationDataAccessService,
	InstrumentUserAssociationAddDataAccessService>();

   typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentUserAssociations.IDeleteInstrumentUserAssociationDataAccessService,
	InstrumentUserAssociationDeleteDataAccessService>();


   // Intrument Facility Association
   typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentFacilityAssociations.ILoadInstrumentFacilityAssociationListDataAccessService,
	InstrumentFacilityAssociationListDataAccessLoadService>();

   // The facility association group mirrors the user association group: list loading, add and
   // delete, with no change service.
   typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentFacilityAssociations.IAddInstrumentFacilityAssociationDataAccessService,
	InstrumentFacilityAssociationAddDataAccessService>();

   typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentFacilityAssociations.IDeleteInstrumentFacilityAssociationDataAccessService,
	InstrumentFacilityAssociationDeleteDataAccessService>();

   // Intrument Measurement Preset
   typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentMeasurementPreset.ILoadInstrumentMeasurementPresetListDataAccessService,
	InstrumentMeasurementPresetListDataAccessLoadService>();

   // Measurement presets have a change service as well, so this group has four registrations where
   // the association groups have three.
   typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentMeasurementPreset.IAddInstrumentMeasurementPresetDataAccessService,
	InstrumentMeasurementPresetAddDataAccessService>();

   typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentMeasurementPreset.IChangeInstrumentMeasurementPresetDataAccessService,
	InstrumentMeasurementPresetChangeDataAccessService>();

   typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentMeasurementPreset.IDeleteInstrumentMeasurementPresetDataAccessService,
	InstrumentMeasurementPresetDeleteDataAccessService>();

  }
 }
}
