/*
 * Drives the module against the in-process NoahHost. OpenModule builds a fresh container,
 * registers the application, opens a fixed host patient, connects and takes the current patient.
 * The tests then store, read back, convert and delete tests through the container's services, and
 * check the actions on the host patient's sessions. The host is static state shared by the classes
 * in the "Noah host" collection, so it is reset before and after each test, and the collection
 * keeps those classes from running in parallel. Registration has to come before Connect; without
 * it Connect reports NotRegistered and there is no current patient.
 */
using Himsa.Noah.Modules;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Pta;
using QuareVel.AudiologyTestManagement.Model.TeoaeQuick;
using QuareVel.Connectivity.Noah.Contracts.Services;
using QuareVel.Connectivity.Noah.Contracts.Services.Converter.NoahXml;
using QuareVel.Connectivity.Noah.Model.NoahAudiogram;
using QuareVel.Encryption;
using QuareVel.FlashDataManagement.Model;
using QuareVel.Nora.Connectivity.Contracts.Services;
using QuareVel.Nora.Connectivity.Model;
using QuareVel.PatientManagement.Model;
using Xunit;

namespace QuareVel.Connectivity.Tests;

/// <summary>
/// The Noah module in the in-process Noah host: it registers, opens for the host's patient,
/// saves tests to the host and reads them back; Nora hands the patient and tests on.
/// </summary>
[Collection("Noah host")]
public sealed class NoahModuleTests : IDisposable
{
    /// <summary>
    /// The host-side patient. Stored tests show up as actions in its Sessions, so the tests inspect
    /// this object directly. Its Gender 1 arrives as Gender.Female.
    /// </summary>
    private readonly Himsa.Noah.Modules.Patient _noahPatient = new()
    {
        Id = 7, FirstName = "Ada", LastName = "Byron", Gender = 1, BirthDate = new DateTime(1990, 12, 10), SSNumber = "123"
    };

    /// <summary>
    /// Resets the shared host before each test, and Dispose resets it again afterwards, so one
    /// test's patient and actions never leak into another.
    /// </summary>
    public NoahModuleTests() => NoahHost.Reset();

    public void Dispose() => NoahHost.Reset();

    /// <summary>
    /// Builds a minimal TEOAE quick test with a new Id on each call, so a test that is read back
    /// can be matched to the one that was stored.
    /// </summary>
    private static TeoaeQuickTestInformation TeoaeTest(DateTime timeStamp) => new()
    {
        Id = Guid.NewGuid(), TestTypeCode = FlashDataRecordIdentifiers.TeoaeQuickRecord, Ear = DeviceEarCode.RightEar,
        TestTimeStamp = timeStamp, TestName = "TEOAE quick"
    };

    /// <summary>
    /// Each step is asserted in turn, registration, opening the host patient, then connecting, so a
    /// failure points at the step that broke before the current patient is taken.
    /// </summary>
    private ModuleSession OpenModule()
    {
        var container = NoahContainer.Create();
        Assert.True(container.Resolve<INoahApplicationRegistrationService>().TryRegister());
        Assert.True(NoahHost.OpenPatient(_noahPatient));
        Assert.Equal(ExternalDataSourceConnectionResult.Successful, container.Resolve<IConnectExternalDataSourceService>().Connect());
        return new(container, container.Resolve<IProvideExternalPatientService>().GetCurrentPatient());
    }

    private sealed record ModuleSession(QuareVel.IoC.Contracts.Services.ITypeResolverService Container, NoraPatientEntity Patient);

    [Fact]
    public void ModuleOpensForTheHostsPatientSavesTestsToTheHostAndReadsThemBack()
    {
        var (container, patient) = OpenModule();
        // The host's Id 7 becomes NoahPatientId, and its Gender 1 becomes Gender.Female.
        Assert.Equal((7, "Byron", Gender.Female), (patient.NoahPatientId, patient.PatientLastName, patient.Gender.Value));

        var test = TeoaeTest(DateTime.Now);
        container.Resolve<IStoreTestsExternallyService>().StorePatientTests(patient, new[] { test });

        // Storing one test adds exactly one action to the host patient's single session, carrying
        // the data type code and the test name as its description.
        var action = Assert.Single(_noahPatient.Sessions.Single().Actions);
        Assert.Equal((125, "TEOAE quick"), (action.DataType.Code, action.Description));
        var readBack = Assert.Single(container.Resolve<IProvideExternalPatientTestsService>().GetCurrentPatientTests());
        // The entry read back carries the host action's Id as ExternalTestId and still holds the
        // original test information with its own Id.
        Assert.Equal((action.Id, test.Id), (readBack.ExternalTestId, ((TeoaeQuickTestInformation)readBack.TestInformation).Id));
    }

    [Fact]
    public void NoraHandsTheHostsPatientAndTestsToTheViewerServices()
    {
        var (container, noraPatient) = OpenModule();
        container.Resolve<IStoreTestsExternallyService>().StorePatientTests(noraPatient, new[] { TeoaeTest(DateTime.Now) });

        var patient = container.Resolve<IConvertNoraPatientEntityToPatientService>().Convert(noraPatient);

        // The converted patient's Id is the MD5-derived Guid of the host Id's text "7", so the
        // same host patient always maps to the same Id.
        Assert.Equal(MD5Engine.GetMD5HashGuid("7"), patient.Id);
        // The surname sits on one of the patient's contact associations, so the first non-empty
        // surname among them is taken.
        Assert.Equal("Byron", patient.PatientContactAssociations.Select(a => a.Contact.Surname).First(s => !string.IsNullOrEmpty(s)));
        Assert.Equal("TEOAE quick", Assert.Single(container.Resolve<IProvideExternalPatientTestsService>().GetCurrentPatientTests()).TestDescription);
    }

    [Fact]
    public void MaskingOfALeftEarAudiogramIsSentToTheRightEar()
    {
        var test = new PtaTestInformation
        {
            Id = Guid.NewGuid(), Ear = DeviceEarCode.LeftEar, TestTimeStamp = DateTime.Now, AudiogramFrequencyList = [1000],
            AudiogramThresholdList = [30], AudiogramThresholdResultList = [0], MaskingAirList = [50]
        };

        // Needs no registered module or open patient, because the converter is resolved and used
        // on its own; Item1 of the single result holds the audiogram.
        var audiogram = NoahContainer.Create().Resolve<INoahAudiogramDataConverterService>().ConvertPtaTestsToNoah([test]).Single().Item1.ToneThresholdAudiogram.Single();

        // For a left-ear test the stimulus goes out on the left air conductor while the masking
        // goes to the right one.
        Assert.Equal((SignalOutput_Type.AirConductorLeft, SignalOutput_Type.AirConductorRight),
            (audiogram.AudMeasurementConditions.StimulusSignalOutput, audiogram.AudMeasurementConditions.MaskingSignalOutput));
    }

    [Fact]
    public void AnUnregisteredModuleCannotConnect()
    {
        var container = NoahContainer.Create();

        // Without TryRegister, Connect returns NotRegistered and no current patient is available.
        Assert.Equal(ExternalDataSourceConnectionResult.NotRegistered, container.Resolve<IConnectExternalDataSourceService>().Connect());
        Assert.Null(container.Resolve<IProvideExternalPatientService>().GetCurrentPatient());
    }

    [Fact]
    public void OnlyTodaysTestsAreDeletedFromTheHost()
    {
        var (container, patient) = OpenModule();
        container.Resolve<IStoreTestsExternallyService>().StorePatientTests(patient, new[] { TeoaeTest(DateTime.Now) });
        var deletion = container.Resolve<IDeleteExternalTestsService>();
        var stored = container.Resolve<IProvideExternalPatientTestsService>().GetCurrentPatientTests().ToList();

        // With the stored tests dated yesterday they are reported as not deletable, and
        // DeleteTestsOfCurrentPatient leaves the host action in place.
        stored.ForEach(t => t.TestDate = DateTime.Today.AddDays(-1));
        Assert.False(deletion.AreTestsDeleteable(stored));
        deletion.DeleteTestsOfCurrentPatient(stored);
        Assert.Single(_noahPatient.Sessions.Single().Actions);

        // Once the tests carry today's date, the same call removes the action from the host
        // session.
        stored.ForEach(t => t.TestDate = DateTime.Now);
        deletion.DeleteTestsOfCurrentPatient(stored);
        Assert.Empty(_noahPatient.Sessions.Single().Actions);
    }
}
