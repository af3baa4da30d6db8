/*
 * Runs the tracking system's CSV exchange, both import and export, and asserts on what reaches the
 * database or the AL2HT.txt file. Each test builds input text files in an import folder, one file
 * per kind, using Row to place values at 1-based columns. Most tests run the exchange through a
 * saved preset; a few call the import service directly to run it several times on the same files.
 * Patient imports need the tracking system's risk indicators, which
 * AddTrackingSystemRiskIndicators seeds; tests that leave them out expect the import to fail.
 * Patients are read back by medical record number with LoadPatient.
 */
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Import;
using QuareVel.DataExchange.HiTrack.Csv.Model;
using QuareVel.DataExchange.Model;
using QuareVel.Dto.PatientManagement;
using QuareVel.Dto.RiskIndicatorManagement;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Model;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.DtoPatientInfos;
using QuareVel.PatientManagement.Contracts.Services.RaceType;
using QuareVel.PatientManagement.Model;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;
using QuareVel.UserManagement.Contracts.Services;
using Xunit;

namespace QuareVel.DataExchange.Tests;

/// <summary>The tracking system's CSV exchange, run through its preset as the data exchange screen runs it.</summary>
public sealed class HiTrackCsvExchangeTests : IDisposable
{
    /// <summary>
    /// Each test gets its own database and folder, because xUnit makes a new instance per test.
    /// </summary>
    private readonly DataExchangeFixture _fixture = DataExchangeFixture.Create();

    public void Dispose() => _fixture.Dispose();

    // The risk indicators with the tracking system's codes, seeded as its init seeds them.
    private void AddTrackingSystemRiskIndicators() =>
        _fixture.Get<IRunInitializeSeedDataService>().RunSeedDataAsync(ServiceSignature.RiskIndicatorDataSeedingService,
            HiTrackSignatures.RiskIndicatorsHiTrackJcih2017, CancellationToken.None).GetAwaiter().GetResult();

    /// <summary>
    /// Every call uses the same "import" subfolder, so a second call in one test returns that
    /// folder again, with the new files beside the earlier ones.
    /// </summary>
    private string ImportFolder(params (string Kind, string Lines)[] files)
    {
        var folder = _fixture.NewFolder("import");
        foreach (var (kind, lines) in files)
            File.WriteAllText(Path.Combine(folder, $"{kind}.txt"), lines);
        return folder;
    }

    // A patient line with the given values at their (1-based) columns.
    private static string Row(params (int Column, string Value)[] cells)
    {
        // The array is as long as the highest column, so unset cells stay null and join as empty
        // fields. For example, Row((2, "Lind"), (5, "20240501")) gives ",Lind,,,20240501".
        var fields = new string[cells.Max(c => c.Column)];
        foreach (var (column, value) in cells)
            fields[column - 1] = value;
        return string.Join(",", fields);
    }

    /// <summary>
    /// A null pickLists value is passed straight into PickListImportSelection; the default password
    /// is fixed so that imported screeners can be created.
    /// </summary>
    private (object? Summary, List<string> Messages) Import(string folder, int? pickLists = null, Guid? profileId = null)
    {
        var (summary, _, messages) = _fixture.RunPreset(Signatures.DataExchangeHiTrackCsv, new HiTrackConfigurationSetting
        {
            IsImport = true, ImportDirectory = folder, PickListImportSelection = pickLists, DefaultProfileId = profileId, DefaultPassword = "Start1!"
        });
        return (summary, messages);
    }

    private DtoPatientInformation LoadPatient(string medicalRecordNumber)
    {
        // Assert.Single fails when the record number matches no patient or more than one.
        var id = Assert.Single(_fixture.Get<ISearchPatientsService>().SearchByMedicalRecordNumber(medicalRecordNumber).Values);
        return _fixture.Get<ILoadDtoPatientInformationService>().LoadByIds(new[] { id }).Entities.Single();
    }

    [Fact]
    public void ExportWritesOneRecordPerTest()
    {
        XmlExchangeTests.AddPatientWithTest(_fixture, "Berg");
        var folder = _fixture.NewFolder("export");

        var (summary, _, messages) = _fixture.RunPreset(Signatures.DataExchangeHiTrackCsv, new HiTrackConfigurationSetting
        {
            IsExport = true, ExportDirectory = folder, ExportSelection = (int)ExportSelection.ChangedPatientsAndTests
        });

        Assert.True(HiTrackDataExchangeSummary.Ok.Equals(summary), $"{summary}\n" + string.Join("\n", messages));
        // The trailing control character and line break are trimmed before the fields are split on
        // commas and their quotes are stripped. This works only because a single record is
        // expected.
        var fields = File.ReadAllText(Path.Combine(folder, "AL2HT.txt")).TrimEnd('\u001A', '\r', '\n').Split(',').Select(f => f.Trim('"')).ToArray();
        // Record number, surname, forename; the left ear's TEOAE pass ("T", "1") tested on 6 May 2024.
        Assert.Equal(("MRN-Berg", "Berg", "Mia"), (fields[0], fields[1], fields[2]));
        Assert.Equal(("T", "1", "20240506"), (fields[18], fields[24], fields[25]));
    }

    [Fact]
    public void ASecondChangedExportExportsNothingNew()
    {
        XmlExchangeTests.AddPatientWithTest(_fixture, "Berg");
        var folder = _fixture.NewFolder("export");
        var file = Path.Combine(folder, "AL2HT.txt");
        var setting = new HiTrackConfigurationSetting { IsExport = true, ExportDirectory = folder, ExportSelection = (int)ExportSelection.ChangedPatientsAndTests };

        // The first run exports the patient and must mark them as exported without a mark failure;
        // otherwise the second run would export them again.
        var (_, _, messages) = _fixture.RunPreset(Signatures.DataExchangeHiTrackCsv, setting);
        Assert.DoesNotContain(messages, m => m.StartsWith(nameof(HiTrackDataExchangeMessageCategory.ExportMarkFailure)));
        // The file is removed so that the second run may write a new one, which must not contain
        // the patient.
        File.Delete(file);
        _fixture.RunPreset(Signatures.DataExchangeHiTrackCsv, setting);

        // A run that finds nothing new may write no file at all, which counts as empty here.
        Assert.DoesNotContain("Berg", File.Exists(file) ? File.ReadAllText(file) : string.Empty);
    }

    [Fact]
    public void ImportCreatesPatientsLinkedToTheImportedPickLists()
    {
        AddTrackingSystemRiskIndicators();
        // The patient row refers to the pick lists by their codes: hospital 7 at column 11,
        // nursery 2 at column 13 and pediatrician 42 at column 14.
        var folder = ImportFolder(
            ("RaceTypes", "1,Asian,1,Y"),
            ("NurseryTypes", "2,Intensive care,1,Y"),
            ("Pediatricians", "42,Nord,Eva,Clinic North,Main St 1,,Springfield,IL,62701,555-1234,,Y"),
            ("Hospitals", "7,General Hospital,1,Y"),
            ("Patients", Row((1, "HT-1001"), (2, "Lind"), (3, "Ola"), (5, "20240501"), (8, "1"), (11, "7"), (13, "2"), (14, "42"))));

        var (summary, messages) = Import(folder);

        Assert.True(HiTrackDataExchangeSummary.Ok.Equals(summary), string.Join("\n", messages));
        var patient = LoadPatient("HT-1001");
        Assert.Equal(("Lind", new DateTime(2024, 5, 1)), (patient.PatientContact.Surname, patient.PatientContact.DateOfBirth));
        // The race imported with code "1" is stored as "01", so the lookup uses the two-digit
        // code.
        var race = _fixture.Get<ILoadRaceTypeListService>().Load(null).Single(r => r.Code == "01");
        Assert.Equal((race.Id, "Asian"), (patient.Patient.RaceTypeId!.Value, race.Name));
        Assert.NotNull(patient.Patient.NurseryTypeId);
        Assert.NotNull(patient.Patient.BirthFacilityId);
        Assert.NotNull(patient.Patient.PhysicianId);
    }

    [Fact]
    public void ExportOfAPatientWhoRefusedScreeningIsOneRecordMarkedRefused()
    {
        // A patient who refused consent and has no tests at all is still expected to produce one
        // record.
        var dto = new DtoPatientInformation();
        dto.GetOrCreatePatientWithContact(Guid.NewGuid(), "Mia", "Berg").ScreeningConsent = ScreeningConsentType.No;
        dto.Patient.PatientRecordNumber = "MRN-Berg";
        dto.PatientContact.DateOfBirth = new DateTime(2024, 5, 2);
        Assert.True(_fixture.Get<IAddDtoPatientInformationService>().Add(dto).IsOperationSuccessful);
        var folder = _fixture.NewFolder("export");
        var setting = new HiTrackConfigurationSetting { IsExport = true, ExportDirectory = folder, ExportSelection = (int)ExportSelection.ChangedPatientsAndTests };

        // The first run writes the file; the second run finds it still in place, and that is where
        // the summary and messages below come from.
        _fixture.RunPreset(Signatures.DataExchangeHiTrackCsv, setting);
        var (summary, _, messages) = _fixture.RunPreset(Signatures.DataExchangeHiTrackCsv, setting);

        // Assert.Single checks that both OAE results sit in one record rather than one record per
        // ear.
        var line = Assert.Single(File.ReadAllText(Path.Combine(folder, "AL2HT.txt")).TrimEnd('\u001A').Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries));
        var fields = line.Split(',').Select(f => f.Trim('"')).ToArray();
        // Both OAE results are "R", dated with the birth date.
        Assert.Equal(("R", "20240502", "R", "20240502"), (fields[19], fields[20], fields[24], fields[25]));
        // A second export does not overwrite the file that is still there.
        Assert.Equal(HiTrackDataExchangeSummary.WithErrors, summary);
        Assert.Contains(messages, m => m.StartsWith(nameof(HiTrackDataExchangeMessageCategory.FileAlreadyExist)));
    }

    [Fact]
    public void ImportConvertsCodesRisksAndSpecialResults()
    {
        AddTrackingSystemRiskIndicators();
        // Lowercase "n" and "nd" check that values and codes ignore case, and "XX" is an unknown
        // other-risk code. The "D" result with its date at column 26 is expected to set the
        // deceased time.
        var folder = ImportFolder(("Patients", Row((1, "HT-1002"), (2, "Lind"), (4, "F"), (25, "D"), (26, "20240510"), (49, "02"),
            (54, "Y"), (55, "n"), (64, "nd=Y,XX=Y"))));

        // Only patients are selected, so no pick list files are needed in the folder.
        var (summary, messages) = Import(folder, (int)HiTrackImportKind.Patients);

        Assert.True(HiTrackDataExchangeSummary.Ok.Equals(summary), string.Join("\n", messages));
        var patient = LoadPatient("HT-1002");
        Assert.Equal((Gender.Female, "es"), (patient.PatientContact.Gender!.Value, patient.MotherContact.LanguageCode));
        // A "D" result marks the patient deceased on its test date.
        Assert.Equal(new DateTime(2024, 5, 10), patient.Patient.DeceasedTimeStamp);
        var codes = _fixture.Get<ILoadRiskIndicatorListService>().Load(false).Select(r => r.RiskIndicator).ToDictionary(r => r.Id, r => r.Code);
        var risks = patient.PatientRiskIndicators.ToDictionary(r => codes[r.RiskIndicatorId], r => r.EPatientRiskIndicatorValue);
        // Unknown other-risk codes are left out; codes and values ignore case.
        Assert.Equal(new Dictionary<string, RiskIndicatorValueType> { ["FX"] = RiskIndicatorValueType.Yes, ["BW"] = RiskIndicatorValueType.No, ["ND"] = RiskIndicatorValueType.Yes },
            risks.Where(r => r.Value is not (null or RiskIndicatorValueType.Unknown)).ToDictionary(r => r.Key, r => r.Value!.Value));
    }

    [Fact]
    public void ImportCreatesEachPatientWithoutARecordNumber()
    {
        AddTrackingSystemRiskIndicators();
        // Two rows without record numbers, separated by CRLF, must become two patients rather than
        // one merged patient.
        var folder = ImportFolder(("Patients", Row((2, "Lind"), (5, "20240501")) + "\r\n" + Row((2, "Berg"), (5, "20240502"))));

        var (summary, messages) = Import(folder, (int)HiTrackImportKind.Patients);

        Assert.True(HiTrackDataExchangeSummary.Ok.Equals(summary), string.Join("\n", messages));
        var ids = _fixture.Get<ISearchPatientsService>().GetAll().Values.ToArray();
        var patients = _fixture.Get<ILoadDtoPatientInformationService>().LoadByIds(ids).Entities;
        // The surnames are sorted because the load order is not fixed.
        Assert.Equal(new[] { "Berg", "Lind" }, patients.Select(p => p.PatientContact.Surname).OrderBy(s => s));
    }

    [Fact]
    public void PickListImportKeepsTheFirstOfADuplicateCodeAndDeactivatesWhatIsNotShown()
    {
        // "1" and "01" are the same code once padded, so the second row is a duplicate; the third
        // row carries "N" in its last field.
        var folder = ImportFolder(("RaceTypes", "1,Asian,1,Y\r\n01,Other name,2,Y\r\n2,White,3,N"));

        var (summary, messages) = Import(folder, (int)HiTrackImportKind.RaceTypes);

        Assert.Equal(HiTrackDataExchangeSummary.Ok, summary);
        Assert.Contains(messages, m => m.StartsWith(nameof(HiTrackDataExchangeMessageCategory.DuplicateCodeInImport)));
        var races = _fixture.Get<ILoadRaceTypeListService>().Load(null).ToDictionary(r => r.Code);
        Assert.Equal(("Asian", true), (races["01"].Name, races["01"].IsActive));
        // Code "2" is stored as "02" and inactive, in line with the "N" of its row.
        Assert.False(races["02"].IsActive);
    }

    [Fact]
    public void NewScreenersNeedTheDefaultProfile()
    {
        // The quoted name contains a comma and still counts as one field.
        var folder = ImportFolder(("Screeners", "5,\"Berg, Anna\",1,Y"));
        var users = _fixture.Get<ILoadUserListService>();

        // Without a default profile the screener import reports invalid configuration and a failed
        // single import, and creates no user.
        var (_, messages) = Import(folder, (int)HiTrackImportKind.Screeners);
        Assert.Contains(messages, m => m.StartsWith(nameof(HiTrackDataExchangeMessageCategory.ConfigurationInvalid)));
        Assert.Contains(messages, m => m.StartsWith(nameof(HiTrackDataExchangeMessageCategory.SingleImportFailure)));
        Assert.DoesNotContain(users.Load(false), u => u.LoginId == "005");

        // A profile with no permissions is enough to satisfy the default profile setting.
        var profile = new UserProfile { Id = Guid.NewGuid(), Name = "Screeners" };
        Assert.True(_fixture.Get<ISaveProfileService>().AddProfile(profile, new List<ProfileAccessPermissionAssociation>()).Success);
        var (_, withProfile) = Import(folder, (int)HiTrackImportKind.Screeners, profile.Id);
        Assert.Contains(withProfile, m => m.StartsWith(nameof(HiTrackDataExchangeMessageCategory.NewActiveUser)));
        var user = users.Load(false).Single(u => u.LoginId == "005");
        // The login id "5" is padded to "005", and the login name joins the first initial with the
        // surname.
        Assert.Equal(("ABerg", "Berg", profile.Id), (user.LoginName, user.Surname, user.ProfileId));
    }

    [Fact]
    public void ImportFailsWithoutItsFolderOrTheTrackingSystemsRiskIndicators()
    {
        // A folder that does not exist fails the import with its own message instead of an
        // exception.
        var (noFolder, messages) = Import(Path.Combine(_fixture.Folder, "missing"));
        Assert.Equal(HiTrackDataExchangeSummary.WithErrors, noFolder);
        Assert.Contains(messages, m => m.StartsWith(nameof(HiTrackDataExchangeMessageCategory.ImportDirectoryDoesNotExist)));

        // No risk indicators were seeded in this test, so the patient import stops with
        // MissingRiskIndicators.
        var (noRisks, riskMessages) = Import(ImportFolder(("Patients", Row((1, "HT-1003"), (2, "Lind")))), (int)HiTrackImportKind.Patients);
        Assert.Equal(HiTrackDataExchangeSummary.WithErrors, noRisks);
        Assert.Contains(riskMessages, m => m.StartsWith(nameof(HiTrackDataExchangeMessageCategory.MissingRiskIndicators)));
    }

    [Fact]
    public void AFileWhoseImportFailedIsImportedOnceItsCauseIsMended()
    {
        var folder = ImportFolder(("Patients", Row((1, "HT-1004"), (2, "Lind"))));
        var setting = new HiTrackConfigurationSetting { IsImport = true, ImportDirectory = folder, PickListImportSelection = (int)HiTrackImportKind.Patients };
        // The service is called directly, without a preset, so the same files can be imported
        // several times; each call gets a new GUID.
        var import = _fixture.Get<IHiTrackImportService>();
        // This first attempt fails because the risk indicators are missing.
        Assert.Equal(HiTrackDataExchangeSummary.WithErrors, import.Import(setting, Guid.NewGuid(), true).Summary);

        AddTrackingSystemRiskIndicators();

        // The unchanged file is imported now, so the failed attempt did not record the file as
        // imported.
        Assert.Equal(HiTrackDataExchangeSummary.Ok, import.Import(setting, Guid.NewGuid(), true).Summary);
        Assert.Equal("Lind", LoadPatient("HT-1004").PatientContact.Surname);
    }

    [Fact]
    public void AnImportThatSkipsImportedFilesSkipsAnUnchangedFile()
    {
        var folder = ImportFolder(("NurseryTypes", "1,Well baby,1,Y"));
        var setting = new HiTrackConfigurationSetting { IsImport = true, ImportDirectory = folder, PickListImportSelection = (int)HiTrackImportKind.NurseryTypes };
        var import = _fixture.Get<IHiTrackImportService>();

        Assert.Equal(true, import.Import(setting, Guid.NewGuid(), true).ImportSummaryData.IsPickListDataImported);
        // The unchanged file is skipped on the second import, so no pick list data counts as
        // imported.
        Assert.Equal(false, import.Import(setting, Guid.NewGuid(), true).ImportSummaryData.IsPickListDataImported);

        // Appending a row changes the file, so the next import takes it again.
        File.AppendAllText(Path.Combine(folder, "NurseryTypes.txt"), "\r\n2,Intensive care,2,Y");
        Assert.Equal(true, import.Import(setting, Guid.NewGuid(), true).ImportSummaryData.IsPickListDataImported);
    }
}
