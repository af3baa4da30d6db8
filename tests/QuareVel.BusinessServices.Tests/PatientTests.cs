/*
 * Drives the patient services of a fresh fixture the way the patient screens and exports do:
 * patients are built as transfer objects, added, loaded, changed, searched and deleted, and
 * comments, tags, risk indicators and audiology tests are attached by patient id. Several tests
 * pin rules that cross services, such as a predefined comment or risk indicator being refused for
 * deletion while a patient uses it and accepted once the patient is gone. Export tests ask which
 * patients are new or changed and record an export to reset that state.
 */
using System.Data.Common;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.CommentManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataExchange.Model;
using QuareVel.Dto.PatientManagement;
using QuareVel.FreeTextCommentManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.DataExchange;
using QuareVel.PatientManagement.Contracts.Services.DtoPatientInfos;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Model;
using QuareVel.PredefinedCommentAssociationManagement.Contracts.Services;
using QuareVel.PredefinedCommentManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;
using QuareVel.TagManagement.Contracts.Services.FreeTags;
using QuareVel.TagManagement.Contracts.Services.PredefinedTagAssociations;
using QuareVel.TagManagement.Contracts.Services.PredefinedTags;
using QuareVel.TagManagement.Model;
using Xunit;

namespace QuareVel.BusinessServices.Tests;

/// <summary>Patients with their comments, tags and risk indicators, as the patient screens and the exports keep them.</summary>
public sealed class PatientTests : IDisposable
{
    /// <summary>
    /// Created per test by xUnit and disposed after it, which is why counts such as the two
    /// patients found by GetAll hold.
    /// </summary>
    private readonly BusinessServicesFixture _fixture = BusinessServicesFixture.Create();

    public void Dispose() => _fixture.Dispose();

    private T Get<T>() => _fixture.Get<T>();

    /// <summary>
    /// Builds an unsaved patient with a new id, a record number of MRN- followed by the surname,
    /// and the given risk indicators. Each indicator object passed in is changed in place to point
    /// at the new patient; ToList makes that Select run now, before the object is returned.
    /// </summary>
    private DtoPatientInformation NewPatient(string surname, params PatientRiskIndicator[] riskIndicators)
    {
        var dto = new DtoPatientInformation();
        dto.GetOrCreatePatientWithContact(Guid.NewGuid(), "Mia", surname);
        dto.Patient.PatientRecordNumber = $"MRN-{surname}";
        dto.PatientRiskIndicators = riskIndicators.Select(r => { r.PatientId = dto.Patient.Id; return r; }).ToList();
        return dto;
    }

    /// <summary>
    /// Returns null when no patient with that id is stored, which the delete test relies on.
    /// </summary>
    private DtoPatientInformation Load(Guid patientId) =>
        Get<ILoadDtoPatientInformationService>().LoadByIds(new[] { patientId }).Entities.SingleOrDefault();

    /// <summary>
    /// Adds an active risk indicator with an English name and description pair and fails the test
    /// unless the first tuple item reports success.
    /// </summary>
    private RiskIndicator AddRiskIndicator()
    {
        var riskIndicator = new RiskIndicator { Id = Guid.NewGuid(), Code = "R1", NameLanguageId = "R1Name", DescriptionLanguageId = "R1Description", IsActive = true };
        Assert.True(Get<ISaveRiskIndicatorService>().AddRiskIndicator(riskIndicator, new Dictionary<string, Tuple<string, string>> { ["en"] = Tuple.Create("NICU", "Intensive care") }).Item1);
        return riskIndicator;
    }

    [Fact]
    public void PatientIsAddedChangedAndDeleted()
    {
        var dto = NewPatient("Berg");
        Assert.True(Get<IAddDtoPatientInformationService>().Add(dto).IsOperationSuccessful);

        var loaded = Load(dto.Patient.Id);
        Assert.Equal(("MRN-Berg", "Berg"), (loaded.Patient.PatientRecordNumber, loaded.PatientContact.Surname));
        // The loaded object is edited and saved back, so Save works on what Load returned rather
        // than on the object that was added.
        loaded.PatientContact.Surname = "Lind";
        loaded.Patient.GestationalAge = 38;
        Assert.True(Get<ISaveDtoPatientInformationService>().Save(loaded).IsOperationSuccessful);
        var changed = Load(dto.Patient.Id);
        Assert.Equal(("Lind", 38), (changed.PatientContact.Surname, changed.Patient.GestationalAge));

        // Deleting removes the patient with its related items; afterwards Load finds nothing and
        // yields null.
        Assert.True(Get<IDeletePatientService>().DeletePatientAndAllItems(dto.Patient.Id).isItemDeleted);
        Assert.Null(Load(dto.Patient.Id));
    }

    [Fact]
    public void GettingTheContactAndAddressOfALoadedPatientKeepsTheirValues()
    {
        var dto = NewPatient("Berg");
        dto.PatientContact.DateOfBirth = new DateTime(2024, 3, 14);
        dto.PatientContactAddress.City = "Chelmsford";
        Assert.True(Get<IAddDtoPatientInformationService>().Add(dto).IsOperationSuccessful);

        var loaded = Load(dto.Patient.Id);
        // Calling the get-or-create methods on a loaded patient must return the existing contact
        // and address, not fresh empty ones, as the assert on the stored values below checks.
        loaded.GetOrCreatePatientWithContact();
        loaded.GetOrCreateAddress(ContactRelationType.Patient);
        Assert.Equal(("Mia", "Berg", (DateTime?)new DateTime(2024, 3, 14), "Chelmsford"),
            (loaded.PatientContact.Forename1, loaded.PatientContact.Surname, loaded.PatientContact.DateOfBirth, loaded.PatientContactAddress.City));
    }

    [Fact]
    public void PatientsAreFoundByNameAndRecordNumber()
    {
        var berg = NewPatient("Berg");
        var lind = NewPatient("Lind");
        Assert.True(Get<IAddDtoPatientInformationService>().Add(berg).IsOperationSuccessful);
        Assert.True(Get<IAddDtoPatientInformationService>().Add(lind).IsOperationSuccessful);

        var search = Get<ISearchPatientsService>();
        // Only the second search argument is set; the result must hold just the matching patient,
        // by id.
        Assert.Equal(new[] { berg.Patient.Id }, search.SearchByOverviewFields(null, "Berg", null, null, null, null, false, true).Values);
        Assert.Equal(new[] { lind.Patient.Id }, search.SearchByMedicalRecordNumber("MRN-Lind").Values);
        // Two patients were added to this test's empty store, so GetAll yields two ids.
        Assert.Equal(2, search.GetAll().Values.Count());
    }

    [Fact]
    public void PatientAddedTwiceIsRefusedAndKeptAsItWas()
    {
        var dto = NewPatient("Berg");
        Assert.True(Get<IAddDtoPatientInformationService>().Add(dto).IsOperationSuccessful);
        dto.PatientContact.Surname = "Lind";

        // Adding the same patient id again must fail with a database exception; ThrowsAny also
        // accepts types derived from DbException.
        Assert.ThrowsAny<DbException>(() => Get<IAddDtoPatientInformationService>().Add(dto));

        // The surname change made before the failed add must not reach the store, so the first
        // stored value remains.
        Assert.Equal("Berg", Load(dto.Patient.Id).PatientContact.Surname);
    }

    [Fact]
    public void PatientCommentsAreAddedLoadedAndDeletedWithThePatient()
    {
        var dto = NewPatient("Berg");
        Assert.True(Get<IAddDtoPatientInformationService>().Add(dto).IsOperationSuccessful);
        var comment = new PredefinedComment { Id = Guid.NewGuid(), CommentLanguageId = "C1", IsActive = true };
        // Item1 of the returned tuple is the success flag; the dictionary maps a language code to
        // the comment text.
        Assert.True(Get<ISavePredefinedCommentService>().AddPredefinedComment(comment, new Dictionary<string, string> { ["en"] = "Restless baby" }).Item1);

        Assert.True(Get<IAddFreeTextCommentService>().Add(new FreeTextComment { Id = Guid.NewGuid(), ReferenceId = dto.Patient.Id, PatientId = dto.Patient.Id, Text = "Retest" }).IsOperationSuccessful);
        // Links the predefined comment to the patient through an association whose reference id is
        // the patient id.
        Assert.True(Get<IAddPredefinedCommentAssociationService>().Add(new PredefinedCommentAssociation { AssociationId = Guid.NewGuid(), ReferenceId = dto.Patient.Id, PredefinedCommentId = comment.Id, CreationDate = DateTime.Now }).IsOperationSuccessful);

        Assert.Equal("Retest", Assert.Single(Get<ILoadFreeTextCommentListService>().LoadByReferenceIds(new[] { dto.Patient.Id }).Entities).Text);
        Assert.Equal("Restless baby", Assert.Single(Get<ILoadPredefinedCommentListService>().Load(true)).Translations["en"]);
        Assert.Equal(comment.Id, Assert.Single(Get<ILoadPredefinedCommentAssociationListService>().LoadByReferenceIds(new[] { dto.Patient.Id }).Entities).PredefinedCommentId);
        // While that association exists, deleting the predefined comment returns false with the
        // in-use-by-patient message id.
        Assert.Equal((false, PredefinedCommentManagementMessageIds.DeletePredefinedCommentFailedPredefinedCommentInUseByPatientId), Get<IDeletePredefinedCommentService>().DeleteComment(comment.Id));

        // Deleting the patient also clears its free-text comments and releases the predefined
        // comment, which can then be deleted.
        Assert.True(Get<IDeletePatientService>().DeletePatientAndAllItems(dto.Patient.Id).isItemDeleted);
        Assert.Empty(Get<ILoadFreeTextCommentListService>().LoadByReferenceIds(new[] { dto.Patient.Id }).Entities);
        Assert.True(Get<IDeletePredefinedCommentService>().DeleteComment(comment.Id).Item1);
    }

    [Fact]
    public void PatientIsTagged()
    {
        var dto = NewPatient("Berg");
        Assert.True(Get<IAddDtoPatientInformationService>().Add(dto).IsOperationSuccessful);
        var tag = new PredefinedTag { Id = Guid.NewGuid(), Name = "Twin" };
        Assert.True(Get<IAddPredefinedTagService>().Add(tag).IsOperationSuccessful);

        // The predefined tag is tied to the patient through an association whose reference id is
        // the patient id; the free tag carries its own name.
        var association = new PredefinedTagAssociation { Id = Guid.NewGuid(), PredefinedTagId = tag.Id, TagEntityReferenceId = dto.Patient.Id };
        Assert.True(Get<IAddPredefinedTagAssociationService>().Add(association).IsOperationSuccessful);
        Assert.True(Get<IAddFreeTagsService>().Add(new FreeTag { Id = Guid.NewGuid(), TagEntityReferenceId = dto.Patient.Id, Name = "Follow-up" }).IsOperationSuccessful);

        Assert.Equal(tag.Id, Assert.Single(Get<ILoadPredefinedTagAssociationService>().Load(new[] { dto.Patient.Id }).Entities).PredefinedTagId);
        Assert.Equal("Follow-up", Assert.Single(Get<ILoadFreeTagsService>().LoadByReferenceIds(new[] { dto.Patient.Id }).Entities).Name);
        // Removing associations by reference id clears the patient's predefined tag links, so the
        // next load yields none.
        Assert.True(Get<IDeletePredefinedTagAssociationService>().DeleteByReferenceId(dto.Patient.Id).IsOperationSuccessful);
        Assert.Empty(Get<ILoadPredefinedTagAssociationService>().Load(new[] { dto.Patient.Id }).Entities);
    }

    [Fact]
    public void PatientRiskIndicatorsAreKeptAndTheirRiskIndicatorIsNotDeletedWhileInUse()
    {
        var riskIndicator = AddRiskIndicator();
        // The indicator's PatientId is set by NewPatient, so only the indicator id and value are
        // given here.
        var dto = NewPatient("Berg", new PatientRiskIndicator { RiskIndicatorId = riskIndicator.Id, RiskIndicatorValue = 1 });
        Assert.True(Get<IAddDtoPatientInformationService>().Add(dto).IsOperationSuccessful);

        Assert.Equal(riskIndicator.Id, Assert.Single(Get<ILoadPatientRiskIndicatorListService>().LoadByPatientIds(new[] { dto.Patient.Id }).Entities).RiskIndicatorId);
        Assert.Equal("NICU", Assert.Single(Get<ILoadRiskIndicatorListService>().Load(true)).NameTranslations["en"]);
        // The risk indicator is refused for deletion while a patient row refers to it, returning
        // false with the in-use message id; after the patient is deleted the same call succeeds.
        Assert.Equal((false, RiskIndicatorManagementMessageIds.DeleteRiskIndicatorFailedRiskIndicatorInUseByPatientId), Get<IDeleteRiskIndicatorService>().DeleteRiskIndicator(riskIndicator.Id));

        Assert.True(Get<IDeletePatientService>().DeletePatientAndAllItems(dto.Patient.Id).isItemDeleted);
        Assert.True(Get<IDeleteRiskIndicatorService>().DeleteRiskIndicator(riskIndicator.Id).Item1);
    }

    [Fact]
    public void ExportedPatientsAreTrackedUntilTheyChange()
    {
        var dto = NewPatient("Berg");
        Assert.True(Get<IAddDtoPatientInformationService>().Add(dto).IsOperationSuccessful);
        // Selects changed patients and tests for this export signature, new and changed patients,
        // contact part only and no test parts.
        var export = new ExportCharacteristics(Signatures.DataExchangeHiTrackCsv, new[] { ExportSelection.ChangedPatientsAndTests },
            ExportRelevantData.NewPatients | ExportRelevantData.ChangedPatients, ExportRelevantPatientParts.PatientContact, ExportRelevantTestParts.Empty);
        // Local helper that asks, on each call, which patient ids the export would pick up now.
        Guid[] Changed() => Get<ILoadChangedExportPatientsAndTestsService>().Get(export).Entities.Select(p => p.Patient.Id).ToArray();

        // A newly added patient is reported before it has been exported.
        Assert.Equal(new[] { dto.Patient.Id }, Changed());
        // Records the patient as exported at the current time for this export signature, with the
        // second dictionary left empty; after that the patient is no longer reported.
        Assert.True(Get<ITrackExportedPatientAndTestsService>().Track(Signatures.DataExchangeHiTrackCsv,
            new Dictionary<Guid, DateTime> { [dto.Patient.Id] = DateTime.Now }, new Dictionary<Guid, DateTime>()).IsOperationSuccessful);
        Assert.Empty(Changed());

        var exported = Load(dto.Patient.Id);
        exported.Patient.GestationalAge = 40;
        // Saving a change after the recorded export time makes the patient reported again.
        Assert.True(Get<ISaveDtoPatientInformationService>().Save(exported).IsOperationSuccessful);
        Assert.Equal(new[] { dto.Patient.Id }, Changed());
    }

    [Fact]
    public void AllPatientsExportFindsTheScreenedPatientWithItsTest()
    {
        var dto = NewPatient("Berg");
        Assert.True(Get<IAddDtoPatientInformationService>().Add(dto).IsOperationSuccessful);
        var test = new AudiologyTestInformation
        {
            TestDetailId = Guid.NewGuid(), PatientId = dto.Patient.Id, ETestType = TestType.TeoaeScreening, ETestObject = TestObject.RightEar,
            ERightEarTestResult = AudiologyTestResult.Pass, TestDate = new DateTime(2024, 5, 7, 9, 0, 0),
        };
        Assert.True(Get<IAddAudiologyTestInformationService>().Add(test).IsOperationSuccessful);
        // Unlike the changed-only export, this selects all patients and tests, new patients and
        // new tests, with the test part included, so the single patient comes back carrying the
        // single test added above.
        var export = new ExportCharacteristics(Signatures.DataExchangeHiTrackCsv, new[] { ExportSelection.AllPatientsAndTests },
            ExportRelevantData.NewPatients | ExportRelevantData.NewTests, ExportRelevantPatientParts.PatientContact, ExportRelevantTestParts.Test);

        var exported = Assert.Single(Get<ILoadAllExportPatientsAndTestsService>().Get(export).Entities);

        Assert.Equal(test.TestDetailId, Assert.Single(exported.Tests).TestDetailId);
    }

    [Fact]
    public void DanishPatientIdWithAWrongChecksumIsRefusedWhenTheDeepCheckIsOn()
    {
        // Selects the Danish record type with severity set; the validator resolved below is keyed
        // by that record type.
        Get<ISaveConfigurationService<MedicalRecordNumberConfiguration>>().Save(new MedicalRecordNumberConfiguration(MedicalRecordTypes.CprDk, null, severity: true));

        var validation = _fixture.Resolver.Resolve<IMedicalRecordNumberInformationService>(MedicalRecordTypes.CprDk).MedicalRecordNumberValidationService;

        // The two numbers differ only in the final digit; with the check on, the first is accepted
        // and the second refused.
        Assert.True(validation.IsValid("070761-4285"));
        Assert.False(validation.IsValid("070761-4286"));
    }
}
