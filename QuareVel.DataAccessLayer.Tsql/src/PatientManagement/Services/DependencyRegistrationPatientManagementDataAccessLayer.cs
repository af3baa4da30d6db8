/*
 * Registers the patient-management data access contracts against their T-SQL implementations, each
 * through TryRegisterTypeAsLifetimeScope on the given registration service. The registrations fall
 * into groups for patients, contacts, contact addresses and their associations, screening and test
 * evaluation, comments and risk indicators, audiology tests, work lists and data exchange, race
 * types and nursery types. Several interface and implementation pairs are registered more than
 * once, so the outcome of a repeated registration depends on how TryRegisterTypeAsLifetimeScope
 * treats an interface that is already registered. Two registrations pass extra arguments; the rest
 * pass only the type pair.
 */
using QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest.CombinedTestResults;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Contacts;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.ContactAddresses;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.ContactAddressAssociations;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.DataExchange;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.NurseryTypes;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Patients;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientAudiologyTest;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientAudiologyTest.PatientAudiologyTestComment;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientComment;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientContact;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientContact.PatientContactAddress;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientContactAssociations;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientRiskIndicators;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientScreeningInformation;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientStatusInformation;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.RaceType;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.WorkLists;
using QuareVel.DataAccessLayer.Tsql.AudiologyTestManagement.AudiologyTest.CombinedTestResults;
using QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.Contacts;
using QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.ContactAddresses;
using QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.ContactAddressAssociations;
using QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.DataExchange;
using QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.NurseryTypes;
using QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.Patients;
using QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientAudiologyTest;
using QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientAudiologyTest.PatientAudiologyTestComment;
using QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientComment;
using QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientContact;
using QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientContact.PatientContactAddress;
using QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientContactAssociations;
using QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientRiskIndicators;
using QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientScreeningInformation;
using QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientStatusInformation;
using QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.RaceType;
using QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.WorkLists;
using QuareVel.IoC.Contracts.Services;

using System;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services
{
    /// <summary>
    /// Dependency injection registration for the "PatientManagement" data access layer.
    /// </summary>
    internal static class DependencyRegistrationPatientManagementDataAccessLayer
    {
        /// <summary>
        /// Registers the services provided by the "PatientManagement" data access layer.
        /// </summary>
        /// <param name="typeRegistrationService">the type registration service to be used for registration. Mustn't be <see langword="null"/>.</param>
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // A null service is rejected before any registration, so the method either throws here
            // or works through the full list.
            if (typeRegistrationService is null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            //Services used for LoadDevicePatientWorkList
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadDevicePatientWorkListDataAccessService, LoadDevicePatientWorkListDataAccessService>();

            // Core patient services for loading, adding, changing, deleting and checking whether a
            // patient exists; DeletePatientDataAccessService is the implementation given for the
            // delete contract.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadPatientDataAccessService, LoadPatientDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddPatientDataAccessService, AddPatientDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IChangePatientDataAccessService, ChangePatientDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePatientDataAccessService, DeletePatientDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyPatientExistenceDataAccessService, VerifyPatientExistenceDataAccessService>();

            // Contact services, which work on contacts themselves rather than on the link between
            // a patient and a contact.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadPatientContactDataAccessService, LoadPatientContactDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddContactDataAccessService, AddContactDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IChangeContactDataAccessService, ChangeContactDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadContactDataAccessService, LoadContactDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePatientContactDataAccessService, DeletePatientContactDataAccessService>();

            // Services for the association between a patient and a contact; the add contract is
            // mapped to AddPatientContactAddressAssociationDataAccessService.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadPatientContactAssociationDataAccessService, LoadPatientContactAssociationDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddPatientContactAssociationDataAccessService, AddPatientContactAddressAssociationDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePatientContactAssociationDataAccessService, DeletePatientContactAssociationDataAccessService>();

            // Contact address services; the patient contact address loader is named through the
            // PatientContact.PatientContactAddress namespace path relative to the current
            // namespace.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadContactAddressDataAccessService, LoadContactAddressDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadPatientContactAddressDataAccessService, PatientContact.PatientContactAddress.LoadPatientContactAddressDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddContactAddressDataAccessService, AddContactAddressDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IChangeContactAddressDataAccessService, ChangeContactAddressDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePatientContactAddressDataAccessService, DeletePatientContactAddressDataAccessService>();

            // Services for the association between a contact and a contact address, including the
            // delete that removes a patient contact's link to an address.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadContactAddressAssociationDataAccessService, LoadContactAddressAssociationDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddContactAddressAssociationDataAccessService, AddContactAddressAssociationDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePatientContactToContactAddressAssociationDataAccessService, DeletePatientContactToContactAddressAssociationDataAccessService>();

            // Screening information services for deleting, adding, changing and loading a
            // patient's screening data, plus evaluation of the overall screening result.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePatientScreeningInformationDataAccessService, DeletePatientScreeningInformationDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddPatientScreeningInformationDataAccessService, PatientScreeningInformationAddDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IChangePatientScreeningInformationDataAccessService, PatientScreeningInformationChangeDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadPatientScreeningInformationDataAccessService, LoadPatientScreeningInformationDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IEvaluateScreeningOverallResultDataAccessService, EvaluateOverallPatientScreeningResultDataAccessService>();

            // This registration passes DataAccessLayerTsqlConstants.FactoryDefaultSettings as an
            // extra argument alongside the type pair.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IEvaluateAepsTestResultDataAccessService, EvaluateAepsTestResultDataAccessService>(DataAccessLayerTsqlConstants.FactoryDefaultSettings);
            // The same implementation as the line above is registered for a second interface, this
            // time with a tuple of a number and the same settings constant as the extra argument;
            // the meaning of the tuple is decided by the registration service and the
            // implementation.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IEvaluateCombinedTestTypeTestResultDataAccessService, EvaluateAepsTestResultDataAccessService>((34952, DataAccessLayerTsqlConstants.FactoryDefaultSettings));
            // Evaluation of the combined overall screening result, registered without extra
            // arguments, unlike the two registrations above.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IEvaluateCombinedScreeningOverallResultDataAccessService, EvaluateCombinedScreeningOverallResultDataAccessService>();

            // Deleting patient status information and evaluating the overall state of free-text
            // comments, predefined comments and risk indicators.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePatientStatusInformationDataAccessService, DeletePatientStatusInformationDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IEvaluatePatientFreeTextCommentStateDataAccessService, OverallPatientFreeTextCommentStateEvaluationDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IEvaluateOverallPatientPredefinedCommentStateDataAccessService, OverallPatientPredefinedCommentStateEvaluationDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IEvaluatePatientRiskIndicatorDataAccessService, OverallPatientRiskIndicatorEvaluationService>();

            // This registration repeats the one for the same pair in the contact group above.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadPatientContactDataAccessService, LoadPatientContactDataAccessService>();
            // This registration repeats the one for the same pair in the patient-contact
            // association group.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePatientContactAssociationDataAccessService, DeletePatientContactAssociationDataAccessService>();
            // This registration repeats the one for the same pair in the contact group.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePatientContactDataAccessService, DeletePatientContactDataAccessService>();
            // This registration repeats the one for the same pair in the core patient group.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePatientDataAccessService, DeletePatientDataAccessService>();
            // The same interface was registered in the contact address group, where the
            // implementation is named with its namespace path; here the unqualified name is
            // resolved through the using directives.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadPatientContactAddressDataAccessService, LoadPatientContactAddressDataAccessService>();
            // This registration repeats the one for the same pair in the contact-address
            // association group.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePatientContactToContactAddressAssociationDataAccessService, DeletePatientContactToContactAddressAssociationDataAccessService>();
            // This registration repeats the one for the same pair in the contact address group.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePatientContactAddressDataAccessService, DeletePatientContactAddressDataAccessService>();
            // Loading and deleting a patient's audiology tests, together with deleting their
            // free-text and predefined comments.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadPatientAudiologyTestDataAccessService, LoadPatientAudiologyTestDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePatientAudiologyTestDataAccessService, DeletePatientAudiologyTestDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePatientAudiologyTestFreeTextCommentDataAccessService, DeletePatientAudiologyTestFreeTextCommentDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePatientAudiologyTestPredefinedCommentDataAccessService, DeletePatientAudiologyTestPredefinedCommentDataAccessService>();
            // Loading the patient work list.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadPatientWorkListDataAccessService, LoadPatientWorkListDataAccessService>();
            // Data exchange services that load the ids of all patients, of changed patients or of
            // selected patients along with their tests, and track which patients were exported.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadAllPatientAndTestIdsDataAccessService, LoadAllPatientWithScreeningTestIdsDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadChangedPatientAndTestIdsDataAccessService, LoadChangedPatientAndTestIdsDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadSelectedPatientAndTestIdsDataAccessService, LoadSelectedPatientAndTestIdsDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITrackExportedPatientDataAccessService, TrackExportedPatientsDataAccessService>();

            // Race type services for adding, changing, listing and checking for a duplicate race
            // type code.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddRaceTypeDataAccessService, RaceTypeAddDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IChangeRaceTypeDataAccessService, RaceTypeChangeDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadRaceTypeListDataAccessService, RaceTypeListDataAccessLoadService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyDuplicateRaceTypeCodeDataAccessService, VerifyDuplicateRaceTypeCodeDataAccessService>();

            // Nursery type services for loading, adding, changing and deleting; the device patient
            // work list loader that follows repeats the registration made at the start of the
            // method.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadNurseryTypeDataAccessService, LoadNurseryTypeDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddNurseryTypesDataAccessService, AddNurseryTypeDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IChangeNurseryTypeDataAccessService, ChangeNurseryTypeDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteNurseryTypeDataAccessService, DeleteNurseryTypeDataAccessService>();

            //Services used for LoadDevicePatientWorkList
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadDevicePatientWorkListDataAccessService, LoadDevicePatientWorkListDataAccessService>();
        }
    }
}
