/*
 * Exercises the data access services through a database fixture, within started data stores as the
 * program uses them. Most tests go through Run, which starts every data store, runs the body and
 * commits. Writes are therefore checked by loading them back inside the same open data store.
 * Tests add, load, change and delete records. Several load a stale copy first to show that
 * changing it after another change throws a concurrency exception. The export tracking test
 * manages a single data store itself, so that it can commit, read columns with plain SQL and then
 * roll back each expected failure.
 */
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Services;
using QuareVel.CommentManagement.Model;
using QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest;
using QuareVel.DataAccessLayer.Contracts.DataExchangeManagement.Services;
using QuareVel.DataAccessLayer.Contracts.FreeTextCommentManagement.Services;
using QuareVel.DataAccessLayer.Contracts.JobManagement.Services.JobExecutionInfo;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Contacts;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.DataExchange;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientContactAssociations;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Patients;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientScreeningInformation;
using QuareVel.DataAccessLayer.Contracts.PredefinedCommentAssociationManagement.Services;
using QuareVel.DataAccessLayer.Contracts.PredefinedCommentManagement;
using QuareVel.DataAccessLayer.Contracts.PredefinedCommentManagement.Services;
using QuareVel.DataAccessLayer.Contracts.ResourceManagement;
using QuareVel.DataAccessLayer.Contracts.ResourceManagement.Services;
using QuareVel.DataAccessLayer.Contracts.Statistics;
using QuareVel.DataAccessLayer.Contracts.SystemConfigurationManagement.Services;
using QuareVel.DataAccessLayer.Contracts.TagManagement.Services.FreeTags;
using QuareVel.DataAccessLayer.Contracts.TagManagement.Services.PredefinedTagAssociations;
using QuareVel.DataAccessLayer.Contracts.TagManagement.Services.PredefinedTags;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.JobManagement;
using QuareVel.PatientManagement.Model;
using QuareVel.ResourceManagement.Model;
using QuareVel.Statistics;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.TagManagement.Model;
using Xunit;

namespace QuareVel.Database.Tests;

/// <summary>
/// Comments, tags, resources, system configuration, data exchange, jobs, statistics and the audit
/// trail through the registered data access services, as the program uses them within a started
/// data store.
/// </summary>
public class ConfigurationAndRecordsDataAccessTests
{
    /// <summary>
    /// Resolves a database data store for each id the fixture lists and starts all of them before
    /// the body runs, because the data access services need a started store. Commit runs only if
    /// the body returns. If an assertion throws, commit is skipped and the fixture is disposed by
    /// the using declaration.
    /// </summary>
    private static void Run(Action<DatabaseFixture> job)
    {
        using var fixture = DatabaseFixture.Create();
        var dataStores = DatabaseFixture.DataStoreIds
            .Select(id => fixture.Resolver.Resolve<IProvideDataStoreFactoryService>().Get<IProvideDatabaseDataStoreService>(id)).ToList();
        dataStores.ForEach(d => d.Start());
        job(fixture);
        dataStores.ForEach(d => d.Commit());
    }

    [Fact]
    public void FreeTextCommentIsAddedLoadedAndDeleted() => Run(fixture =>
    {
        // The reference id is what the load-by-reference query filters on. It does not need to
        // point to a real row here.
        var referenceId = Guid.NewGuid();
        var comment = new FreeTextComment { Id = Guid.NewGuid(), ReferenceId = referenceId, Text = "Crying" };
        fixture.Resolver.Resolve<IAddFreeTextCommentDataAccessService>().Add(comment);
        var load = fixture.Resolver.Resolve<ILoadFreeTextCommentListDataAccessService>();
        Assert.Equal("Crying", Assert.Single(load.LoadFreeTextCommentsByReferenceIds(new[] { referenceId })).Text);
        Assert.Single(load.LoadFreeTextComments());
        // The existence check returns only the ids that are stored, so the random second id is
        // dropped from the result.
        Assert.Equal(new[] { comment.Id },
            fixture.Resolver.Resolve<IVerifyFreeTextCommentExistenceDataAccessService>().VerifyExistenceByFreeTextCommentId(new[] { comment.Id, Guid.NewGuid() }));

        var delete = fixture.Resolver.Resolve<IDeleteFreeTextCommentDataAccessService>();
        delete.Delete(comment.Id);
        // Deleting an id that no longer exists throws instead of doing nothing.
        Assert.Throws<DataStoreException>(() => delete.Delete(comment.Id));
        Assert.Empty(load.LoadFreeTextComments());
    });

    [Fact]
    public void PredefinedCommentIsAddedLoadedChangedAndDeleted() => Run(fixture =>
    {
        var comment = new PredefinedComment { Id = Guid.NewGuid(), CommentLanguageId = "NoisyRoom", IsActive = true };
        fixture.Resolver.Resolve<IAddPredefinedCommentDataAccessService>().AddComment(comment);
        var load = fixture.Resolver.Resolve<ILoadPredefinedCommentListDataAccessService>();
        var loaded = Assert.Single(load.LoadPredefinedComments(true));
        Assert.Equal("NoisyRoom", loaded.CommentLanguageId);

        // A second copy is loaded before the change, so it still carries the old state.
        var stale = load.LoadPredefinedComments(new[] { comment.Id }).Single();
        loaded.CommentLanguageId = "QuietRoom";
        loaded.IsActive = false;
        var change = fixture.Resolver.Resolve<IChangePredefinedCommentDataAccessService>();
        change.ChangeComment(loaded);
        // Once the first copy has been saved, saving the stale copy is refused with a concurrency
        // exception.
        Assert.Throws<DataStoreConcurrencyException>(() => change.ChangeComment(stale));
        // With true only active comments are returned, so the now inactive comment disappears from
        // that list. With false it is still returned.
        Assert.Empty(load.LoadPredefinedComments(true));
        Assert.Equal("QuietRoom", Assert.Single(load.LoadPredefinedComments(false)).CommentLanguageId);

        fixture.Resolver.Resolve<IDeletePredefinedCommentDataAccessService>().DeleteComment(comment.Id);
        Assert.Empty(load.LoadPredefinedComments(false));
    });

    [Fact]
    public void PredefinedCommentAssociationIsAddedLoadedAndDeleted() => Run(fixture =>
    {
        var comment = new PredefinedComment { Id = Guid.NewGuid(), CommentLanguageId = "NoisyRoom", IsActive = true };
        fixture.Resolver.Resolve<IAddPredefinedCommentDataAccessService>().AddComment(comment);
        // The reference is a real patient, so the patient usage check is true while the audiology
        // test usage check is false.
        var association = new PredefinedCommentAssociation
        {
            AssociationId = Guid.NewGuid(), ReferenceId = AddPatient(fixture).Id, PredefinedCommentId = comment.Id, CreationDate = DateTime.Now
        };
        fixture.Resolver.Resolve<IAddPredefinedCommentAssociationDataAccessService>().Add(association);
        Assert.True(fixture.Resolver.Resolve<IVerifyPredefinedCommentUsedByPatientDataAccessService>().IsPredefinedCommentUsedByAnyPatient(comment.Id));
        Assert.False(fixture.Resolver.Resolve<IVerifyPredefinedCommentUsedByAudiologyTestDataAccessService>().IsPredefinedCommentUsedByAnyAudiologyTest(comment.Id));

        var load = fixture.Resolver.Resolve<ILoadPredefinedCommentAssociationListDataAccessService>();
        Assert.Equal(comment.Id, Assert.Single(load.LoadByReferenceIds(new[] { association.ReferenceId })).PredefinedCommentId);
        Assert.Equal(new[] { association.AssociationId }, fixture.Resolver.Resolve<IVerifyPredefinedCommentAssociationExistenceDataAccessService>()
            .VerifyExistenceByAssociationId(new[] { association.AssociationId, Guid.NewGuid() }));

        // Deleting by reference id removes every association of that reference, here the only one.
        fixture.Resolver.Resolve<IDeletePredefinedCommentAssociationDataAccessService>().DeleteByReferenceId(association.ReferenceId);
        Assert.Empty(load.LoadByReferenceIds(new[] { association.ReferenceId }));
    });

    [Fact]
    public void TagsAreAddedLoadedAndDeleted() => Run(fixture =>
    {
        var referenceId = Guid.NewGuid();
        var predefinedTag = new PredefinedTag { Id = Guid.NewGuid(), Name = "Twin", Description = "One of twins" };
        fixture.Resolver.Resolve<IAddPredefinedTagDataAccessService>().Add(predefinedTag);
        var loadPredefined = fixture.Resolver.Resolve<ILoadPredefinedTagDataAccessService>();
        Assert.Equal("Twin", Assert.Single(loadPredefined.Load()).Name);
        // Loading an unknown tag id returns null rather than throwing.
        Assert.Null(loadPredefined.Load(Guid.NewGuid()));

        fixture.Resolver.Resolve<IAddPredefinedTagAssociationDataAccessService>().Add(
            new PredefinedTagAssociation { Id = Guid.NewGuid(), PredefinedTagId = predefinedTag.Id, TagEntityReferenceId = referenceId });
        var loadAssociations = fixture.Resolver.Resolve<ILoadPredefinedTagAssociationDataAccessService>();
        Assert.Equal(predefinedTag.Id, Assert.Single(loadAssociations.LoadByReferenceId(new[] { referenceId })).PredefinedTagId);
        // Associations are removed by the entity reference, not by their own id.
        fixture.Resolver.Resolve<IDeletePredefinedTagAssociationDataAccessService>().DeleteByReferenceId(referenceId);
        Assert.Empty(loadAssociations.LoadByReferenceId(new[] { referenceId }));

        var freeTag = new FreeTag { Id = Guid.NewGuid(), TagEntityReferenceId = referenceId, Name = "Left ear" };
        fixture.Resolver.Resolve<IAddFreeTagDataAccessService>().Add(freeTag);
        var loadFree = fixture.Resolver.Resolve<ILoadFreeTagsDataAccessService>();
        Assert.Equal("Left ear", Assert.Single(loadFree.LoadByReferenceId(new[] { referenceId })).Name);
        fixture.Resolver.Resolve<IDeleteFreeTagDataAccessService>().Delete(freeTag.Id);
        Assert.Empty(loadFree.LoadByReferenceId(new[] { referenceId }));
    });

    [Fact]
    public void FreeTagWithoutIdIsStoredAndLoadedOnce() => Run(fixture =>
    {
        var referenceId = Guid.NewGuid();
        // The free tag is added with no id set.
        fixture.Resolver.Resolve<IAddFreeTagDataAccessService>().Add(new FreeTag { TagEntityReferenceId = referenceId, Name = "Left ear" });
        // The same reference id is passed twice, yet the tag must come back once, so repeated ids
        // do not repeat rows.
        var loaded = fixture.Resolver.Resolve<ILoadFreeTagsDataAccessService>().LoadByReferenceId(new[] { referenceId, referenceId });
        Assert.Equal("Left ear", Assert.Single(loaded).Name);
    });

    [Fact]
    public void ResourceChangeLeavesTheSameResourceOfAnotherSetAlone() => Run(fixture =>
    {
        // Two resource sets hold a resource with the same name and culture. Changing one must not
        // touch the other, so the change must be matched on more than name and culture.
        var add = fixture.Resolver.Resolve<IAddResourceSetDataAccessService>();
        add.AddResource(new ResourceTranslation { ResourceSetName = "Main", ResourceName = "Title", Culture = "en", ResourceText = "Patients", ResourceType = "Text" });
        add.AddResource(new ResourceTranslation { ResourceSetName = "Reports", ResourceName = "Title", Culture = "en", ResourceText = "Patients", ResourceType = "Text" });
        var load = fixture.Resolver.Resolve<ILoadResourceSetListDataAccessService>();
        // Loading by resource name returns the entries of both sets, so the set name picks one.
        var loaded = load.LoadResources("Title").Single(r => r.ResourceSetName == "Main");
        loaded.ResourceText = "Babies";
        fixture.Resolver.Resolve<IChangeResourceSetDataAccessService>().ChangeResource(loaded);
        Assert.Equal("Patients", load.LoadResources("Title").Single(r => r.ResourceSetName == "Reports").ResourceText);
    });

    [Fact]
    public void ResourceIsAddedLoadedChangedAndDeleted() => Run(fixture =>
    {
        var resource = new ResourceTranslation { ResourceSetName = "Main", ResourceName = "Title", Culture = "en", ResourceText = "Patients", ResourceType = "Text" };
        fixture.Resolver.Resolve<IAddResourceSetDataAccessService>().AddResource(resource);
        fixture.Resolver.Resolve<IAddResourceSetDataAccessService>().AddResource(
            new ResourceTranslation { ResourceSetName = "Main", ResourceName = "Title", Culture = "de", ResourceText = "Patienten", ResourceType = "Text" });
        var load = fixture.Resolver.Resolve<ILoadResourceSetListDataAccessService>();
        // The English row is kept because it carries the resource id assigned on add. That id is
        // used by the duplicate check below and by the change.
        var loaded = load.LoadResources("Title").Single(r => r.Culture == "en");
        Assert.Equal(2, load.LoadResources("Title").Count());

        var duplicate = fixture.Resolver.Resolve<IVerifyDuplicateResourceSetDataAccessService>();
        // The last argument is a resource id to leave out of the check. With 0 the stored English
        // row counts as a duplicate; with that row's own id it does not, as when the same resource
        // is saved again.
        Assert.True(duplicate.IsResourceSetDuplicate("Main", "en", "Title", 0));
        Assert.False(duplicate.IsResourceSetDuplicate("Main", "en", "Title", loaded.ResourceId));

        loaded.ResourceText = "Babies";
        fixture.Resolver.Resolve<IChangeResourceSetDataAccessService>().ChangeResource(loaded);
        Assert.Equal("Babies", load.LoadResources("Title").Single(r => r.Culture == "en").ResourceText);

        var delete = fixture.Resolver.Resolve<IDeleteResourceSetDataAccessService>();
        // Deleting by culture removes only the German row. Deleting by name then removes every
        // culture that is left.
        delete.DeleteResourceByCulture("Title", "de");
        Assert.Equal("en", Assert.Single(load.LoadResources("Title")).Culture);
        delete.DeleteResource("Title");
        Assert.Empty(load.LoadResources("Title"));
    });

    [Fact]
    public void SystemConfigurationIsAddedLoadedChangedAndDeleted() => Run(fixture =>
    {
        var componentId = Guid.NewGuid();
        var configuration = new SystemConfiguration { Id = Guid.NewGuid(), ComponentId = componentId, Key = "EnableAuditTrail", Value = "false" };
        fixture.Resolver.Resolve<IAddSystemConfigurationAccessService>().AddSystemConfiguration(configuration);
        var load = fixture.Resolver.Resolve<ILoadSystemConfigurationDataAccessService>();
        Assert.Equal("false", Assert.Single(load.LoadSystemConfigurations(componentId, "EnableAuditTrail")).Value);
        // Configurations are matched on both component and key, so another key under the same
        // component finds nothing.
        Assert.Empty(load.LoadSystemConfigurations(componentId, "Other"));

        configuration.Value = "true";
        fixture.Resolver.Resolve<IChangeSystemConfigurationDataAccessService>().ChangeSystemConfiguration(configuration);
        Assert.Equal("true", Assert.Single(load.LoadSystemConfigurations(componentId, "EnableAuditTrail")).Value);

        // Delete takes the whole configuration object rather than an id.
        fixture.Resolver.Resolve<IDeleteSystemConfigurationAccessService>().DeleteSystemConfiguration(configuration);
        Assert.Empty(load.LoadSystemConfigurations(componentId, "EnableAuditTrail"));
    });

    [Fact]
    public void DataExchangePresetIsAddedLoadedChangedAndDeleted() => Run(fixture =>
    {
        var preset = new DataExchangeConfigurationPreset { Id = Guid.NewGuid(), Name = "Hospital", Description = "", DataExchangeSystemTypeId = Guid.NewGuid(), ConfigurationBlob = "{}" };
        fixture.Resolver.Resolve<IAddDataExchangeConfigurationPresetDataAccessService>().AddDataExchangeConfigurationPreset(preset);
        var load = fixture.Resolver.Resolve<ILoadDataExchangeConfigurationPresetListDataAccessService>();
        var loaded = Assert.Single(load.LoadDataExchangeConfigurationPresets());
        // An unknown preset id loads as null.
        Assert.Null(load.LoadDataExchangeConfigurationPresetById(Guid.NewGuid()));

        // A stale copy is taken before the change, as in the predefined comment test.
        var stale = load.LoadDataExchangeConfigurationPresetById(preset.Id)!;
        loaded.Name = "Clinic";
        var change = fixture.Resolver.Resolve<IChangeDataExchangeConfigurationPresetDataAccessService>();
        change.ChangeDataExchangeConfigurationPreset(loaded);
        // Saving the stale copy after the name change throws a concurrency exception. The stored
        // name stays "Clinic".
        Assert.Throws<DataStoreConcurrencyException>(() => change.ChangeDataExchangeConfigurationPreset(stale));
        Assert.Equal("Clinic", load.LoadDataExchangeConfigurationPresetById(preset.Id)!.Name);

        fixture.Resolver.Resolve<IDeleteDataExchangeConfigurationPresetDataAccessService>().DeleteDataExchangeConfigurationPreset(preset.Id);
        Assert.Empty(load.LoadDataExchangeConfigurationPresets());
    });

    /// <summary>
    /// Adds a minimal patient, which other records can use as their patient or reference id.
    /// </summary>
    private static Patient AddPatient(DatabaseFixture fixture)
    {
        var patient = new Patient { PatientRecordNumber = "MRN-1", HospitalId = "H1" };
        fixture.Resolver.Resolve<IAddPatientDataAccessService>().Add(patient);
        return patient;
    }

    [Fact]
    public void ExportedPatientsAndTestsAreTracked()
    {
        // This test does not use Run. It starts only the patient and tests data store, because it
        // has to commit midway and then start and roll back that store again for each failure
        // case.
        using var fixture = DatabaseFixture.Create();
        var dataStore = fixture.Resolver.Resolve<IProvideDataStoreFactoryService>().Get<IProvideDatabaseDataStoreService>(Signatures.DataStorePatientAndTests);
        dataStore.Start();
        var patient = AddPatient(fixture);
        var test = new AudiologyTestInformation
        {
            Id = Guid.NewGuid(), TestDetailId = Guid.NewGuid(), PatientId = patient.Id, TestTypeSignature = Guid.NewGuid(), ETestType = TestType.TeoaeScreening,
            ETestObject = QuareVel.AudiologyTestManagement.Model.Enums.TestObject.BothEars, TestDate = DateTime.Now, TestName = "TEOAE"
        };
        fixture.Resolver.Resolve<IAddAudiologyTestInformationDataAccessService>().Add(test);
        var exported = new DateTime(2024, 5, 1, 10, 0, 0);
        var patients = fixture.Resolver.Resolve<ITrackExportedPatientDataAccessService>();
        var tests = fixture.Resolver.Resolve<ITrackExportedAudiologyTestDataAccessService>();
        // The patient is tracked under one exchange signature and the test under another. Each
        // signature decides which export date column is written.
        patients.TrackExportedPatientIds(Signatures.DataExchangeOz7, new Dictionary<Guid, DateTime> { [patient.Id] = exported });
        // Tests are tracked by TestDetailId, yet the date is read back below from the row whose Id
        // is the test's Id.
        tests.TrackExportedAudiologyTestIds(Signatures.DataExchangeHiTrackCsv, new Dictionary<Guid, DateTime> { [test.TestDetailId] = exported });
        // The export date columns are checked after Commit, using SQL directly against the tables
        // rather than a service.
        dataStore.Commit();
        Assert.Equal(exported, Assert.Single(fixture.Query(Signatures.DataStorePatientAndTests, "SELECT [ExportOzDate] FROM [Patient] WHERE [Id] = @Id", ("@Id", patient.Id))));
        Assert.Equal(exported, Assert.Single(fixture.Query(Signatures.DataStorePatientAndTests,
            "SELECT [ExportHiTrackDate] FROM [AudiologyTestInformation] WHERE [Id] = @Id", ("@Id", test.Id))));

        // Each failure is rolled back, as the program's services do, which also drops the temporary table.
        var failures = new (Type Exception, Action Track)[]
        {
            (typeof(DataStoreException), () => patients.TrackExportedPatientIds(Signatures.DataExchangeOz7, new Dictionary<Guid, DateTime> { [Guid.NewGuid()] = exported })),
            (typeof(NotSupportedException), () => patients.TrackExportedPatientIds(Guid.NewGuid(), new Dictionary<Guid, DateTime> { [patient.Id] = exported })),
            (typeof(DataStoreException), () => tests.TrackExportedAudiologyTestIds(Signatures.DataExchangeHiTrackCsv, new Dictionary<Guid, DateTime> { [Guid.NewGuid()] = exported }))
        };
        foreach (var (exception, track) in failures)
        {
            // The store was committed above, so each failure case starts it again before calling
            // the tracker.
            dataStore.Start();
            Assert.Throws(exception, track);
            dataStore.Rollback();
        }
    }

    [Fact]
    public void JobExecutionInformationIsAddedLoadedChangedAndDeleted() => Run(fixture =>
    {
        var signature = Guid.NewGuid();
        // Two records share a signature and version. The older one was created at a fixed early
        // time with a Failure result. The job record, with no creation time set, is added after
        // it.
        var job = new JobExecutionInformation { Id = Guid.NewGuid(), Signature = signature, Version = "1.0", Result = JobExecutionResult.Empty };
        fixture.Resolver.Resolve<IAddJobExecutionInformationDataAccessService>().Add(
            new JobExecutionInformation { Id = Guid.NewGuid(), Signature = signature, Version = "1.0", Result = JobExecutionResult.Failure, Created = new DateTime(2020, 1, 1) });
        fixture.Resolver.Resolve<IAddJobExecutionInformationDataAccessService>().Add(job);
        var load = fixture.Resolver.Resolve<ILoadJobExecutionInformationDataAccessService>();
        var loaded = load.LoadLatest(signature, "1.0");
        // LoadLatest returns the newer job record, not the earlier Failure one.
        Assert.Equal(job.Id, loaded.Id);
        // The version is part of the match, so an unknown version gives null.
        Assert.Null(load.LoadLatest(signature, "2.0"));

        loaded.Result = JobExecutionResult.Successfully;
        loaded.DiagnosticData = "done";
        fixture.Resolver.Resolve<IChangeJobExecutionInformationDataAccessService>().Change(loaded);
        Assert.Equal(JobExecutionResult.Successfully, load.LoadLatest(signature, "1.0").Result);

        fixture.Resolver.Resolve<IDeleteJobExecutionInformationDataAccessService>().Delete(job.Id);
        // Once the newer record is deleted, the latest for that signature and version falls back
        // to the older Failure record.
        Assert.Equal(JobExecutionResult.Failure, load.LoadLatest(signature, "1.0").Result);
    });

    [Fact]
    public void StatisticsAreQueried() => Run(fixture =>
    {
        var patient = AddPatient(fixture);
        var contact = new Contact { Id = Guid.NewGuid(), Surname = "Doe", DateOfBirth = new DateTime(2022, 3, 1) };
        fixture.Resolver.Resolve<IAddContactDataAccessService>().Add(contact);
        // The contact is linked as the patient's own contact, so its date of birth belongs to this
        // patient.
        fixture.Resolver.Resolve<IAddPatientContactAssociationDataAccessService>().Add(
            new PatientContactAssociation { PatientId = patient.Id, ContactId = contact.Id, RelationToPatient = ContactRelationType.Patient });
        // The screening information carries the patient's id as its own id. It sets the right ear
        // to Pass and the left ear to Refer, and sets no ABR result.
        fixture.Resolver.Resolve<IAddPatientScreeningInformationDataAccessService>().AddPatientScreeningInformation(new PatientScreeningInformation
        {
            Id = patient.Id, RightEarTeoaeScreeningResult = AudiologyTestResult.Pass, LeftEarTeoaeScreeningResult = AudiologyTestResult.Refer
        });

        // The date range is the window asked for. The missing date-of-birth rule only matters for
        // patients without one, and this patient has one.
        var patients = fixture.Resolver.Resolve<IProvidePatientStatisticDataAccessService>()
            .GetStatistic(new[] { TestType.TeoaeScreening, TestType.AbrScreening }, new DateTime(2020, 1, 1), new DateTime(2024, 1, 1), MissingDoBRuleType.UseFirstTestDate);
        // Right Pass with left Refer counts the patient once as pass-refer and not as refer-pass.
        // With no ABR results, the patient also counts once in the no-ABR-result group, so
        // subtracting 1 compares that count with zero.
        Assert.Equal((1, 0, 0), (patients.TeoaePassReferPatients, patients.TeoaeReferPassPatients, patients.AbrNullNullPatients - 1));

        var users = fixture.Resolver.Resolve<IProvideUserStatisticDataAccessService>()
            .GetStatisticAsync(new[] { Guid.NewGuid() }, new DateTime(2020, 1, 1), new DateTime(2024, 1, 1), new[] { TestType.TeoaeScreening }, CancellationToken.None).Result;
        Assert.NotNull(users);
    });

    [Fact]
    public void AuditTrailRecordsAreAddedAndLoaded() => Run(fixture =>
    {
        // The session is stored first, because the data entry refers to it by SessionId and the
        // entity field refers to the entry by DataEntryId.
        var session = new AuditTrailSession { Id = Guid.NewGuid(), Origin = Guid.NewGuid(), Timestamp = DateTime.Now, UserLoginName = "admin" };
        fixture.Resolver.Resolve<IAddAuditTrailSessionDataAccessService>().AddAuditTrailSession(session);
        var sessions = fixture.Resolver.Resolve<ILoadAuditTrailSessionListDataAccessService>();
        // The existence check is true only for the stored session id.
        Assert.True(sessions.DoesSessionExist(session.Id));
        Assert.False(sessions.DoesSessionExist(Guid.NewGuid()));
        Assert.Equal("admin", Assert.Single(sessions.LoadAuditTrailSessionsBySessionIds(new[] { session.Id })).UserLoginName);

        // The entry is loaded back by its session id, and the field below by its entry id. This
        // follows the chain of ids from session to entry to field.
        var entry = new AuditTrailDataEntry { Id = Guid.NewGuid(), SessionId = session.Id, Sequence = 1, Operation = AuditTrailOperation.Update, EntityName = "Patient" };
        fixture.Resolver.Resolve<IAddAuditTrailDataEntryDataAccessService>().AddAuditTrailDataEntry(entry);
        Assert.Equal("Patient", Assert.Single(fixture.Resolver.Resolve<ILoadAuditTrailDataEntryListDataAccessService>()
            .LoadAuditTrailDataEntriesBySessionIds(new[] { session.Id })).EntityName);

        fixture.Resolver.Resolve<IAddAuditTrailEntityFieldDataAccessService>().AddAuditTrailEntityField(
            new AuditTrailEntityField { Id = Guid.NewGuid(), DataEntryId = entry.Id, Name = "Name", Value = "Smith" });
        Assert.Equal("Smith", Assert.Single(fixture.Resolver.Resolve<ILoadAuditTrailEntityFieldListDataAccessService>()
            .LoadAuditTrailEntityFieldsByDataEntryIds(new[] { entry.Id })).Value);
    });
}
