/*
 * Tests the patient data access services against real database files. Each test creates its own
 * DatabaseFixture with the schema updated, starts the data store or stores it works with, calls
 * the add, load, change, verify, search and delete services resolved from the container, and
 * commits at the end. Changes are checked against the stored Modified value: an entity carrying an
 * out-of-date Modified is refused with DataStoreConcurrencyException, while changing or deleting a
 * row that does not exist throws DataStoreException. Tests on patients, contacts, addresses and
 * audiology tests start the patient-and-tests store; contact types and race types the
 * configurations store; risk indicators both.
 */
using QuareVel.ANNA.DataLayer.Contracts.Services.PatientManagement;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest;
using QuareVel.DataAccessLayer.Contracts.ContactTypeManagement.Services;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.ContactAddressAssociations;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.ContactAddresses;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Contacts;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.DataExchange;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientAudiologyTest;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientContact;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientContact.PatientContactAddress;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientContactAssociations;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientScreeningInformation;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Patients;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.RaceType;
using QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement;
using QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.RiskIndicatorManagement.Model;
using QuareVel.Statistics;
using Xunit;

namespace QuareVel.Database.Tests;

/// <summary>
/// Patients, their contacts, addresses, risk indicators and tests, and the lists they refer to,
/// through the services that the data access layer and the ANNA data layer register, on the data stores as the program starts them.
/// </summary>
public class PatientDataAccessTests
{
    /// <summary>
    /// Resolves a service without a data store key; the data store it works with is the one the
    /// test started through Start.
    /// </summary>
    private static T Get<T>(DatabaseFixture fixture) => fixture.Resolver.Resolve<T>();

    /// <summary>
    /// Starts the data store the following service calls work in; every test commits what it
    /// started once its checks are done.
    /// </summary>
    private static IProvideDatabaseDataStoreService Start(DatabaseFixture fixture, Guid dataStoreId)
    {
        var dataStoreService = fixture.Resolver.Resolve<IProvideDataStoreFactoryService>().Get<IProvideDatabaseDataStoreService>(dataStoreId);
        dataStoreService.Start();
        return dataStoreService;
    }

    private static Patient AddPatient(DatabaseFixture fixture, string recordNumber)
    {
        // The patient's Id is read after Add, so the add service is expected to fill it in;
        // HospitalId is fixed so tests only vary the record number.
        var patient = new Patient { PatientRecordNumber = recordNumber, HospitalId = "H1" };
        Get<IAddPatientDataAccessService>(fixture).Add(patient);
        return patient;
    }

    [Fact]
    public void PatientIsAddedLoadedChangedAndDeleted()
    {
        using var fixture = DatabaseFixture.Create();
        var dataStoreService = Start(fixture, Signatures.DataStorePatientAndTests);
        var patient = AddPatient(fixture, "MRN-1");
        var unknownId = Guid.NewGuid();

        // Loading a known and an unknown id returns just the known patient; unknown ids are
        // skipped rather than reported as errors.
        var loaded = Assert.Single(Get<ILoadPatientDataAccessService>(fixture).LoadByIds(new[] { patient.Id, unknownId }));
        Assert.Equal(("MRN-1", "H1"), (loaded.PatientRecordNumber, loaded.HospitalId));
        // The existence check returns the subset of the given ids that have a row, here the
        // patient's id alone.
        Assert.Equal(new[] { patient.Id }, Get<IVerifyPatientExistenceDataAccessService>(fixture).VerifyExistenceByPatientId(new[] { patient.Id, unknownId }));

        // stale carries the Created and Modified values read before the change below; once loaded
        // has been changed, that Modified no longer matches the row, so changing stale is refused
        // with DataStoreConcurrencyException.
        var stale = new Patient { Id = loaded.Id, PatientRecordNumber = "Stale", Created = loaded.Created, Modified = loaded.Modified };
        loaded.PatientRecordNumber = "MRN-2";
        Get<IChangePatientDataAccessService>(fixture).Change(loaded);
        Assert.Throws<DataStoreConcurrencyException>(() => Get<IChangePatientDataAccessService>(fixture).Change(stale));
        // A patient whose Id has no row throws DataStoreException, not the concurrency exception.
        Assert.Throws<DataStoreException>(() => Get<IChangePatientDataAccessService>(fixture).Change(new Patient { Id = unknownId, Modified = DateTime.Now }));
        Assert.Equal("MRN-2", Assert.Single(Get<ILoadPatientDataAccessService>(fixture).LoadByIds(new[] { patient.Id })).PatientRecordNumber);

        // After the delete, loading by the id returns nothing and a second delete throws
        // DataStoreException, so deleting a missing row counts as an error.
        Get<IDeletePatientDataAccessService>(fixture).DeletePatient(patient.Id);
        Assert.Empty(Get<ILoadPatientDataAccessService>(fixture).LoadByIds(new[] { patient.Id }));
        Assert.Throws<DataStoreException>(() => Get<IDeletePatientDataAccessService>(fixture).DeletePatient(patient.Id));
        dataStoreService.Commit();
    }

    [Fact]
    public void ScreeningInformationIsAddedLoadedChangedAndDeleted()
    {
        using var fixture = DatabaseFixture.Create();
        var dataStoreService = Start(fixture, Signatures.DataStorePatientAndTests);
        var patient = AddPatient(fixture, "MRN-1");
        // Screening information uses the patient's Id as its own Id, so it is loaded and deleted
        // by patient id.
        Get<IAddPatientScreeningInformationDataAccessService>(fixture).AddPatientScreeningInformation(
            new PatientScreeningInformation { Id = patient.Id, IsOnWorkingList = false, LeftEarTeoaeScreeningResult = AudiologyTestResult.Refer });

        var loaded = Assert.Single(Get<ILoadPatientScreeningInformationDataAccessService>(fixture).Load(new[] { patient.Id, Guid.NewGuid() }));
        Assert.Equal(AudiologyTestResult.Refer, loaded.LeftEarTeoaeScreeningResult);
        // Keeps the Modified value from before both changes for the refused update below.
        var stale = loaded.Modified;
        loaded.LeftEarTeoaeScreeningResult = AudiologyTestResult.Pass;
        var changeService = Get<IChangePatientScreeningInformationDataAccessService>(fixture);
        changeService.ChangePatientScreeningInformation(loaded);
        // UpdatePatientWorkListState is given the current Modified value, which
        // ChangePatientScreeningInformation updated on loaded, and returns the new value the final
        // load has to report.
        var modified = changeService.UpdatePatientWorkListState(patient.Id, true, null, 0, DateTime.Now, loaded.Modified);
        // The Modified value from before both changes is refused with
        // DataStoreConcurrencyException; an unknown patient id is refused with DataStoreException
        // instead.
        Assert.Throws<DataStoreConcurrencyException>(() => changeService.UpdatePatientWorkListState(patient.Id, false, null, 1, DateTime.Now, stale));
        Assert.Throws<DataStoreException>(() => changeService.UpdatePatientWorkListState(Guid.NewGuid(), false, null, 1, DateTime.Now, stale));
        var changed = Assert.Single(Get<ILoadPatientScreeningInformationDataAccessService>(fixture).Load(new[] { patient.Id }));
        // The reloaded record holds the changed ear result, the working list flag set by the
        // update and the Modified value the update returned.
        Assert.Equal((AudiologyTestResult.Pass, true, modified), (changed.LeftEarTeoaeScreeningResult!.Value, changed.IsOnWorkingList!.Value, changed.Modified));

        Get<IDeletePatientScreeningInformationDataAccessService>(fixture).DeletePatientScreeningInformation(patient.Id);
        Assert.Empty(Get<ILoadPatientScreeningInformationDataAccessService>(fixture).Load(new[] { patient.Id }));
        dataStoreService.Commit();
    }

    [Fact]
    public void ContactAndAddressAreAddedLoadedChangedAndDeleted()
    {
        using var fixture = DatabaseFixture.Create();
        var dataStoreService = Start(fixture, Signatures.DataStorePatientAndTests);
        var patient = AddPatient(fixture, "MRN-1");
        var contact = new Contact { Id = Guid.NewGuid(), Surname = "Doe", Forename1 = "Jane" };
        var address = new ContactAddress { Id = Guid.NewGuid(), City = "Springfield" };
        Get<IAddContactDataAccessService>(fixture).Add(contact);
        // Contacts reach a patient through an association row, and addresses reach a contact
        // through another one; each association is added after the rows it refers to.
        Get<IAddPatientContactAssociationDataAccessService>(fixture).Add(
            new PatientContactAssociation { PatientId = patient.Id, ContactId = contact.Id, RelationToPatient = ContactRelationType.Patient });
        Get<IAddContactAddressDataAccessService>(fixture).Add(address);
        Get<IAddContactAddressAssociationDataAccessService>(fixture).Add(
            new ContactToContactAddressAssociation { ContactId = contact.Id, ContactAddressId = address.Id, AddressType = AddressType.Primary });

        // Loading contacts by patient filters on the relation type: Patient finds the contact,
        // Father finds none, and an unknown contact id gives null.
        var loaded = Assert.Single(Get<ILoadPatientContactDataAccessService>(fixture).LoadPatientContactsByPatient(patient.Id, ContactRelationType.Patient));
        Assert.Empty(Get<ILoadPatientContactDataAccessService>(fixture).LoadPatientContactsByPatient(patient.Id, ContactRelationType.Father));
        Assert.Null(Get<ILoadPatientContactDataAccessService>(fixture).LoadPatientContact(Guid.NewGuid()));
        Assert.Equal(contact.Id, Assert.Single(Get<ILoadPatientContactAssociationDataAccessService>(fixture)
            .LoadByPatientIds(new[] { patient.Id }, new[] { ContactRelationType.Patient })).ContactId);
        var loadedAddress = Assert.Single(Get<ILoadPatientContactAddressDataAccessService>(fixture).LoadPatientContactAddressesByContact(contact.Id, AddressType.Primary));
        Assert.Equal(address.Id, Assert.Single(Get<ILoadContactAddressAssociationDataAccessService>(fixture)
            .LoadByContactIds(new[] { contact.Id }, new[] { AddressType.Primary })).ContactAddressId);

        // The stale copy holds the Created and Modified values read before the surname change, so
        // changing it afterwards is refused.
        var staleContact = new Contact { Id = contact.Id, Surname = "Stale", Created = loaded.Created, Modified = loaded.Modified };
        loaded.Surname = "Smith";
        Get<IChangeContactDataAccessService>(fixture).Change(loaded);
        Assert.Throws<DataStoreConcurrencyException>(() => Get<IChangeContactDataAccessService>(fixture).Change(staleContact));
        loadedAddress.City = "Shelbyville";
        // The address is changed without a stale counterpart; the loads below read back the new
        // surname, the new city and the unchanged forename.
        Get<IChangeContactAddressDataAccessService>(fixture).Change(loadedAddress);
        Assert.Equal("Smith", Assert.Single(Get<ILoadContactDataAccessService>(fixture).LoadByIds(new[] { contact.Id })).Surname);
        Assert.Equal("Shelbyville", Get<ILoadPatientContactAddressDataAccessService>(fixture).LoadPatientContactAddress(address.Id).City);
        Assert.Equal("Jane", Get<ILoadPatientContactDataAccessService>(fixture).LoadPatientContact(contact.Id)!.Forename1);

        // Deletion runs in the reverse of the order of adding: address association, address,
        // patient association, then the contact, so no association is left pointing at a row
        // already deleted.
        Get<IDeletePatientContactToContactAddressAssociationDataAccessService>(fixture).DeletePatientContactToContactAddressAssociation(address.Id, contact.Id);
        Get<IDeletePatientContactAddressDataAccessService>(fixture).DeletePatientContactAddress(address.Id);
        Get<IDeletePatientContactAssociationDataAccessService>(fixture).DeletePatientContactAssociation(contact.Id, patient.Id);
        Get<IDeletePatientContactDataAccessService>(fixture).DeletePatientContact(contact.Id);
        Assert.Empty(Get<ILoadContactAddressDataAccessService>(fixture).LoadByIds(new[] { address.Id }));
        Assert.Empty(Get<ILoadContactDataAccessService>(fixture).LoadByIds(new[] { contact.Id }));
        Assert.Empty(Get<ILoadPatientContactDataAccessService>(fixture).LoadPatientContactsByPatient(patient.Id, null));
        Assert.Null(Get<ILoadPatientContactAddressDataAccessService>(fixture).LoadPatientContactAddress(address.Id));
        // After all deletes every load comes back empty or null, and deleting the contact again
        // throws DataStoreException.
        Assert.Throws<DataStoreException>(() => Get<IDeletePatientContactDataAccessService>(fixture).DeletePatientContact(contact.Id));
        dataStoreService.Commit();
    }

    [Fact]
    public void ContactAddressesAreLoadedByTypeAndAContactOfTwoPatientsIsUnlinkedFromBoth()
    {
        using var fixture = DatabaseFixture.Create();
        var dataStoreService = Start(fixture, Signatures.DataStorePatientAndTests);
        // Two patients share one contact with the BirthMother relation, and that contact gets one
        // Primary and one Additional address.
        var patients = new[] { AddPatient(fixture, "MRN-1"), AddPatient(fixture, "MRN-2") };
        var contact = new Contact { Id = Guid.NewGuid(), Surname = "Doe" };
        Get<IAddContactDataAccessService>(fixture).Add(contact);
        foreach (var patient in patients)
        {
            Get<IAddPatientContactAssociationDataAccessService>(fixture).Add(
                new PatientContactAssociation { PatientId = patient.Id, ContactId = contact.Id, RelationToPatient = ContactRelationType.BirthMother });
        }
        foreach (var (city, addressType) in new[] { ("Springfield", AddressType.Primary), ("Shelbyville", AddressType.Additional) })
        {
            var address = new ContactAddress { Id = Guid.NewGuid(), City = city };
            Get<IAddContactAddressDataAccessService>(fixture).Add(address);
            Get<IAddContactAddressAssociationDataAccessService>(fixture).Add(
                new ContactToContactAddressAssociation { ContactId = contact.Id, ContactAddressId = address.Id, AddressType = addressType });
        }

        // Loading by AddressType.Additional returns only the second address.
        Assert.Equal("Shelbyville", Assert.Single(Get<ILoadPatientContactAddressDataAccessService>(fixture).LoadPatientContactAddressesByContact(contact.Id, AddressType.Additional)).City);
        // Called with the contact id alone, DeletePatientContactAssociation removes the contact's
        // link to both patients, as the check on every patient expects.
        Get<IDeletePatientContactAssociationDataAccessService>(fixture).DeletePatientContactAssociation(contact.Id);
        Assert.All(patients, patient => Assert.Empty(Get<ILoadPatientContactDataAccessService>(fixture).LoadPatientContactsByPatient(patient.Id, null)));
        dataStoreService.Commit();
    }

    [Fact]
    public void ChangedPatientsAreLoadedByTheTestCommentRuleAlone()
    {
        using var fixture = DatabaseFixture.Create();
        var dataStoreService = Start(fixture, Signatures.DataStorePatientAndTests);
        AddPatient(fixture, "MRN-1");

        // A new patient without audiology tests is not reported as changed by the rule based on
        // the test free comment, for the Oz7 data exchange.
        Assert.Empty(Get<ILoadChangedPatientAndTestIdsDataAccessService>(fixture).Load(Signatures.DataExchangeOz7, PatientAndTestChangeDetectionRule.AudiologyTestFreeCommentIndicatesObjectChanged));
        dataStoreService.Commit();
    }

    [Fact]
    public void ContactTypeIsAddedLoadedChangedAndDeleted()
    {
        using var fixture = DatabaseFixture.Create();
        var dataStoreService = Start(fixture, Signatures.DataStoreConfigurations);
        // Contact types are added with the configurations data store started; Type, Code,
        // OrderNumber and IsActive are set so the loads below can filter on them.
        var contactType = new ContactType { Id = Guid.NewGuid(), Type = ContactRelationType.Father, Code = "F", OrderNumber = 1, IsActive = true };

        Get<IAddContactTypeDataAccessService>(fixture).Add(contactType);
        // Loading by relation type finds the Father type, while BirthMother finds none.
        var loaded = Assert.Single(Get<ILoadContactTypeDataAccessService>(fixture).LoadByRelationType(ContactRelationType.Father, true));
        Assert.Empty(Get<ILoadContactTypeDataAccessService>(fixture).LoadByRelationType(ContactRelationType.BirthMother, null));

        var stale = new ContactType { Id = loaded.Id, Type = ContactRelationType.Father, Code = "S", Created = loaded.Created, Modified = loaded.Modified };
        loaded.IsActive = false;
        Get<IChangeContactTypeDataAccessService>(fixture).Change(loaded);
        Assert.Throws<DataStoreConcurrencyException>(() => Get<IChangeContactTypeDataAccessService>(fixture).Change(stale));
        // Once IsActive is false, Load(true) finds nothing, while Load(false) still returns the
        // type with its unchanged code.
        Assert.Empty(Get<ILoadContactTypeDataAccessService>(fixture).Load(true));
        Assert.Equal("F", Assert.Single(Get<ILoadContactTypeDataAccessService>(fixture).Load(false)).Code);

        Get<IDeleteContactTypeDataAccessService>(fixture).Delete(contactType.Id);
        // After the delete, Load(null) finds nothing and a second delete throws
        // DataStoreException.
        Assert.Empty(Get<ILoadContactTypeDataAccessService>(fixture).Load(null));
        Assert.Throws<DataStoreException>(() => Get<IDeleteContactTypeDataAccessService>(fixture).Delete(contactType.Id));
        dataStoreService.Commit();
    }

    [Fact]
    public void RaceTypeIsAddedChangedAndItsCodeKeptUnique()
    {
        using var fixture = DatabaseFixture.Create();
        var dataStoreService = Start(fixture, Signatures.DataStoreConfigurations);
        var raceType = new RaceType { Id = Guid.NewGuid(), Name = "Other", Code = "O", OrderNumber = 1, IsActive = true };

        Get<IAddRaceTypeDataAccessService>(fixture).AddRaceType(raceType);
        var loaded = Assert.Single(Get<ILoadRaceTypeListDataAccessService>(fixture).LoadRaceTypes(true));
        var verifyService = Get<IVerifyDuplicateRaceTypeCodeDataAccessService>(fixture);
        // The duplicate check counts a code as taken unless its only match is the id passed for
        // exclusion: "O" without an id is a duplicate, "O" excluding the race type's own id is
        // not, and the unused "X" is not.
        Assert.True(verifyService.IsRaceTypeCodeDuplicate("O", null));
        Assert.False(verifyService.IsRaceTypeCodeDuplicate("O", raceType.Id));
        Assert.False(verifyService.IsRaceTypeCodeDuplicate("X", null));

        var stale = new RaceType { Id = loaded.Id, Name = "Stale", Code = "O", Created = loaded.Created, Modified = loaded.Modified };
        loaded.Name = "Unknown";
        loaded.IsActive = false;
        Get<IChangeRaceTypeDataAccessService>(fixture).ChangeRaceType(loaded);
        Assert.Throws<DataStoreConcurrencyException>(() => Get<IChangeRaceTypeDataAccessService>(fixture).ChangeRaceType(stale));
        // With IsActive false the race type is missing from LoadRaceTypes(true) but returned,
        // under its new name, by LoadRaceTypes(null).
        Assert.Empty(Get<ILoadRaceTypeListDataAccessService>(fixture).LoadRaceTypes(true));
        Assert.Equal("Unknown", Assert.Single(Get<ILoadRaceTypeListDataAccessService>(fixture).LoadRaceTypes(null)).Name);
        dataStoreService.Commit();
    }

    [Fact]
    public void RiskIndicatorAndPatientRiskIndicatorAreAddedLoadedChangedAndDeleted()
    {
        using var fixture = DatabaseFixture.Create();
        // The risk indicator and the patient are worked on with two data stores, so both are
        // started; they are committed at the end in the reverse order of starting.
        var configurations = Start(fixture, Signatures.DataStoreConfigurations);
        var patientsAndTests = Start(fixture, Signatures.DataStorePatientAndTests);
        var riskIndicator = new RiskIndicator { Id = Guid.NewGuid(), Code = "R1", NameLanguageId = "Name", IsActive = true, OrderNumber = 1 };
        Get<IAddRiskIndicatorDataAccessService>(fixture).AddRiskIndicator(riskIndicator);
        var patient = AddPatient(fixture, "MRN-1");
        var patientRiskIndicator = new PatientRiskIndicator { PatientId = patient.Id, RiskIndicatorId = riskIndicator.Id, RiskIndicatorValue = 1 };
        Get<IAddPatientRiskIndicatorDataAccessService>(fixture).AddPatientRiskIndicator(patientRiskIndicator);

        var loaded = Get<ILoadRiskIndicatorListDataAccessService>(fixture).LoadRiskIndicator(riskIndicator.Id);
        Assert.Equal("R1", loaded.Code);
        // The indicator counts as used while a patient risk indicator refers to it.
        Assert.True(Get<IVerifyRiskIndicatorUsedByPatientDataAccessService>(fixture).IsRiskIndicatorUsedByAnyPatient(riskIndicator.Id));
        var loadedPatientRiskIndicator = Assert.Single(Get<ILoadPatientRiskIndicatorListDataAccessService>(fixture).LoadPatientRiskIndicatorsByPatientIds(new[] { patient.Id }));
        // Existence is checked for loaded patient risk indicators; the one just loaded is found.
        Assert.Single(Get<IVerifyPatientRiskIndicatorExistenceService>(fixture).VerifyExistence(new[] { loadedPatientRiskIndicator }));

        var staleRiskIndicator = new RiskIndicator { Id = loaded.Id, Code = "S", Created = loaded.Created, Modified = loaded.Modified };
        loaded.IsActive = false;
        Get<IChangeRiskIndicatorDataAccessService>(fixture).ChangeRiskIndicator(loaded);
        Assert.Throws<DataStoreConcurrencyException>(() => Get<IChangeRiskIndicatorDataAccessService>(fixture).ChangeRiskIndicator(staleRiskIndicator));
        Assert.Empty(Get<ILoadRiskIndicatorListDataAccessService>(fixture).LoadRiskIndicators(true));
        // A patient risk indicator is identified by its patient and risk indicator ids; this copy
        // carries the Modified value from before the change below, so changing it afterwards is
        // refused.
        var stalePatientRiskIndicator = new PatientRiskIndicator { PatientId = patient.Id, RiskIndicatorId = riskIndicator.Id, Modified = loadedPatientRiskIndicator.Modified };
        loadedPatientRiskIndicator.RiskIndicatorValue = 2;
        Get<IChangePatientRiskIndicatorDataAccessService>(fixture).ChangePatientRiskIndicator(loadedPatientRiskIndicator);
        Assert.Throws<DataStoreConcurrencyException>(() => Get<IChangePatientRiskIndicatorDataAccessService>(fixture).ChangePatientRiskIndicator(stalePatientRiskIndicator));
        // The changed value 2 is read back through the load by risk indicator ids.
        Assert.Equal((short?)2, Assert.Single(Get<ILoadPatientRiskIndicatorListDataAccessService>(fixture)
            .LoadPatientRiskIndicatorsByRiskIndicatorIds(new[] { riskIndicator.Id })).RiskIndicatorValue);

        // The patient's link is deleted first: only then does the indicator count as unused, and
        // it is deleted after that.
        Get<IDeletePatientRiskIndicatorDataAccessService>(fixture).DeletePatientRiskIndicator(riskIndicator.Id, patient.Id);
        Assert.False(Get<IVerifyRiskIndicatorUsedByPatientDataAccessService>(fixture).IsRiskIndicatorUsedByAnyPatient(riskIndicator.Id));
        Get<IDeleteRiskIndicatorDataAccessService>(fixture).DeleteRiskIndicator(riskIndicator.Id);
        Assert.Empty(Get<ILoadRiskIndicatorListDataAccessService>(fixture).LoadRiskIndicators(false));
        // A deleted indicator loads as null and a second delete throws DataStoreException.
        Assert.Null(Get<ILoadRiskIndicatorListDataAccessService>(fixture).LoadRiskIndicator(riskIndicator.Id));
        Assert.Throws<DataStoreException>(() => Get<IDeleteRiskIndicatorDataAccessService>(fixture).DeleteRiskIndicator(riskIndicator.Id));
        patientsAndTests.Commit();
        configurations.Commit();
    }

    [Fact]
    public void PatientTestIsAddedLoadedAndDeleted()
    {
        using var fixture = DatabaseFixture.Create();
        var dataStoreService = Start(fixture, Signatures.DataStorePatientAndTests);
        var patient = AddPatient(fixture, "MRN-1");
        // A test on both ears with a different result per ear; TestDetailId, not Id, is the key
        // that the load by id, existence and delete calls take.
        var test = new AudiologyTestInformation
        {
            Id = Guid.NewGuid(), TestDetailId = Guid.NewGuid(), PatientId = patient.Id, TestTypeSignature = Guid.NewGuid(), ETestType = TestType.TeoaeScreening,
            ETestObject = TestObject.BothEars, TestDate = DateTime.Now, TestName = "TEOAE", ELeftEarTestResult = AudiologyTestResult.Pass, ERightEarTestResult = AudiologyTestResult.Refer
        };
        Get<IAddAudiologyTestInformationDataAccessService>(fixture).Add(test);
        Assert.True(Get<IVerifyIsAnyTestAvailableDataAccessService>(fixture).IsAnyAudiologyTestAvailable());

        var loaded = Assert.Single(Get<ILoadPatientAudiologyTestDataAccessService>(fixture).LoadPatientAudiologyTestsByPatientId(patient.Id));
        Assert.Equal(("TEOAE", AudiologyTestResult.Refer), (loaded.TestName, loaded.ERightEarTestResult));
        // Loading by TestDetailId returns the test whose Id is the one set above; an unknown id
        // gives null.
        Assert.Equal(test.Id, Get<ILoadPatientAudiologyTestDataAccessService>(fixture).LoadPatientAudiologyTestById(test.TestDetailId).Id);
        Assert.Null(Get<ILoadPatientAudiologyTestDataAccessService>(fixture).LoadPatientAudiologyTestById(Guid.NewGuid()));
        // The existence check returns only the known TestDetailId out of the two given.
        Assert.Equal(new[] { test.TestDetailId }, Get<IVerifyAudiologyTestExistenceDataAccessService>(fixture).VerifyExistenceByAudiologyTestId(new[] { test.TestDetailId, Guid.NewGuid() }));

        Get<IDeletePatientAudiologyTestDataAccessService>(fixture).DeletePatientAudiologyTest(test.TestDetailId);
        Assert.Empty(Get<ILoadPatientAudiologyTestDataAccessService>(fixture).LoadPatientAudiologyTestByIds(new[] { test.TestDetailId }));
        // With its only test deleted, IsAnyAudiologyTestAvailable turns false again.
        Assert.False(Get<IVerifyIsAnyTestAvailableDataAccessService>(fixture).IsAnyAudiologyTestAvailable());
        dataStoreService.Commit();
    }

    [Fact]
    public void LastResultWithoutIncompleteTestsIsTheNewestRefer()
    {
        using var fixture = DatabaseFixture.Create();
        var dataStoreService = Start(fixture, Signatures.DataStorePatientAndTests);
        var patient = AddPatient(fixture, "MRN-1");
        // Three right-ear tests on consecutive days: Pass, then Refer, then NotCompleted on the
        // latest day.
        foreach (var (day, testResult) in new[] { (1, AudiologyTestResult.Pass), (2, AudiologyTestResult.Refer), (3, AudiologyTestResult.NotCompleted) })
        {
            Get<IAddAudiologyTestInformationDataAccessService>(fixture).Add(new AudiologyTestInformation
            {
                Id = Guid.NewGuid(), TestDetailId = Guid.NewGuid(), PatientId = patient.Id, TestTypeSignature = Guid.NewGuid(), ETestType = TestType.TeoaeScreening,
                ETestObject = TestObject.RightEar, TestDate = new DateTime(2020, 5, day), TestName = "TEOAE", ERightEarTestResult = testResult
            });
        }

        // Ignoring incomplete tests skips the NotCompleted result on the latest day, so the newest
        // remaining result, Refer from the day before, is the patient's last result.
        var result = Assert.Single(Get<IEvaluateScreeningOverallResultDataAccessService>(fixture).EvaluateLastResult(
            new[] { patient.Id }, new[] { TestType.TeoaeScreening }, LastAudiologyTestResultAggregationOption.IgnoreIncompleteAudiologyTests));
        Assert.Equal(AudiologyTestResult.Refer, result.RightEarTestResult);
        dataStoreService.Commit();
    }

    [Fact]
    public void ScreeningOverviewIsLoadedAgainAfterAFailedLoad()
    {
        using var fixture = DatabaseFixture.Create();
        var dataStoreService = Start(fixture, Signatures.DataStorePatientAndTests);
        var patient = AddPatient(fixture, "MRN-1");
        var overviewService = Get<IProvidePatientScreeningOverviewDataAccessService>(fixture);

        // Passing the same id twice makes the load throw; the next call with the id once still
        // returns the patient, so a failed load leaves the service usable.
        Assert.ThrowsAny<Exception>(() => overviewService.Get(new[] { patient.Id, patient.Id }));
        Assert.Equal(patient.Id, Assert.Single(overviewService.Get(new[] { patient.Id })).PatientId);
        dataStoreService.Commit();
    }

    [Fact]
    public void PatientsAreFoundByRecordNumberNameBirthDateAndTestResult()
    {
        using var fixture = DatabaseFixture.Create();
        var dataStoreService = Start(fixture, Signatures.DataStorePatientAndTests);
        var patient = AddPatient(fixture, "MRN-1");
        var other = AddPatient(fixture, "MRN-2");
        // Only the first patient's contact has a birth date and names; the second patient's
        // contact has a surname alone, and that patient has a left-ear Refer test at nine o'clock
        // on the day after that birth date.
        var contact = new Contact { Id = Guid.NewGuid(), Surname = "Doe", Forename1 = "Jane", DateOfBirth = new DateTime(2020, 5, 1) };
        Get<IAddContactDataAccessService>(fixture).Add(contact);
        Get<IAddPatientContactAssociationDataAccessService>(fixture).Add(
            new PatientContactAssociation { PatientId = patient.Id, ContactId = contact.Id, RelationToPatient = ContactRelationType.Patient });
        Get<IAddAudiologyTestInformationDataAccessService>(fixture).Add(new AudiologyTestInformation
        {
            Id = Guid.NewGuid(), TestDetailId = Guid.NewGuid(), PatientId = other.Id, TestTypeSignature = Guid.NewGuid(), ETestType = TestType.TeoaeScreening,
            ETestObject = TestObject.LeftEar, TestDate = new DateTime(2020, 5, 2, 9, 0, 0), TestName = "TEOAE", ELeftEarTestResult = AudiologyTestResult.Refer
        });
        var otherContact = new Contact { Id = Guid.NewGuid(), Surname = "Roe" };
        Get<IAddContactDataAccessService>(fixture).Add(otherContact);
        Get<IAddPatientContactAssociationDataAccessService>(fixture).Add(
            new PatientContactAssociation { PatientId = other.Id, ContactId = otherContact.Id, RelationToPatient = ContactRelationType.Patient });
        var searchService = Get<IProvidePatientSearchDataAccessService>(fixture);

        // GetAll returns both ids in no fixed order, so both sides are sorted before comparing.
        Assert.Equal(new[] { patient.Id, other.Id }.OrderBy(i => i), searchService.GetAll().OrderBy(i => i));
        Assert.Equal(new[] { other.Id }, searchService.SearchByMedicalRecordNumber("MRN-2"));
        // A birth date range with missing birth dates ignored finds only the first patient.
        Assert.Equal(new[] { patient.Id }, searchService.SearchByDoB(new DateTime(2020, 5, 1), new DateTime(2020, 5, 1), MissingDoBRuleType.Ignore));
        // With UseCreationTimeStamp the second patient, lacking a birth date, is matched by its
        // creation time, so a search from today with no end finds it, while the first patient's
        // earlier birth date keeps that patient out.
        Assert.Equal(new[] { other.Id }, searchService.SearchByDoB(DateTime.Today, null, MissingDoBRuleType.UseCreationTimeStamp));
        // With UseFirstTestDate the second patient's test date stands in; the one-day range in the
        // next line still finds the nine o'clock test, so a range end on a date covers that whole
        // day.
        Assert.Equal(new[] { other.Id }, searchService.SearchByDoB(new DateTime(2020, 5, 2), new DateTime(2020, 5, 3), MissingDoBRuleType.UseFirstTestDate));
        Assert.Equal(new[] { other.Id }, searchService.SearchByDoB(new DateTime(2020, 5, 2), new DateTime(2020, 5, 2), MissingDoBRuleType.UseFirstTestDate));
        // With neither bound given, no patient counts as changed.
        Assert.Empty(Get<ISearchChangedPatientsDataAccessService>(fixture).Search(null, null, false));
        // The partial surname and forename, together with the birth date, match the first patient
        // only.
        Assert.Equal(new[] { patient.Id }, searchService.SearchByOverviewFields(null!, "Do", "Ja", new DateTime(2020, 5, 1), null, null, false, false));
        Assert.Equal(new[] { other.Id }, searchService.SearchByOverviewFields(null!, null!, null!, null, new DateTime(2020, 5, 2), AudiologyTestResult.Refer, false, false));
        // Criteria combine: record number MRN-1 with surname Smith matches nobody.
        Assert.Empty(searchService.SearchByOverviewFields("MRN-1", "Smith", null!, null, null, null, false, false));

        Get<IAddPatientScreeningInformationDataAccessService>(fixture).AddPatientScreeningInformation(new PatientScreeningInformation { Id = other.Id, IsOnWorkingList = true });
        // With the last flag set, the result also holds the patient just put on the working list,
        // though its record number is MRN-2.
        Assert.Equal(new[] { patient.Id, other.Id }.OrderBy(i => i), searchService.SearchByOverviewFields("MRN-1", null!, null!, null, null, null, false, true).OrderBy(i => i));
        var changedPatientsSearchService = Get<ISearchChangedPatientsDataAccessService>(fixture);
        // With both bounds given, the patient whose screening information was just added counts as
        // changed; with the first bound null it is found only when the last flag is true.
        Assert.Equal(new[] { other.Id }, changedPatientsSearchService.Search(DateTime.Now.AddHours(1), DateTime.Now.AddDays(-1), false));
        Assert.Empty(changedPatientsSearchService.Search(null, DateTime.Now.AddDays(-1), false));
        Assert.Equal(new[] { other.Id }, changedPatientsSearchService.Search(null, DateTime.Now.AddDays(-1), true));
        dataStoreService.Commit();
    }
}
