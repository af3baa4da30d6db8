/*
 * Checks the viewer's main-window view model against the shared NoahHost. The first test stores a
 * test through the connectivity services and expects Initialize to show that patient and test. The
 * second test attaches a simulated FTDI device, uploads the patient to its flash, and appends a
 * hand-built test record to that flash. It then downloads the record back into both the viewer and
 * the host. The host is reset around each test, and the device is detached in a finally block so a
 * failing test leaves no device attached.
 */
using DevExpress.Mvvm;
using FTD2XX_NET;
using Himsa.Noah.Modules;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FlashDataManagement.Services.ValueConverter;
using QuareVel.InstrumentManagement.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.TeoaeQuick;
using QuareVel.Connectivity.Noah.Contracts.Services;
using QuareVel.FlashDataManagement.Model;
using QuareVel.Nora.Connectivity.Contracts.Services;
using QuareVel.Nora.Model;
using QuareVel.PatientManagement.Model;
using ScreeningDevice;
using Xunit;

namespace QuareVel.Connectivity.Tests;

/// <summary>
/// NoRa's patient viewer takes the patient and the tests that the Noah host hands on through the
/// Nora connectivity services, and exchanges the patient and its tests with an instrument.
/// </summary>
[Collection("Noah host")]
public sealed class NoraViewerTests : IDisposable
{
    public NoraViewerTests() => NoahHost.Reset();

    public void Dispose() => NoahHost.Reset();

    [Fact]
    public void TheViewerShowsTheHostsPatientAndTests()
    {
        var container = NoahContainer.Create();
        Assert.True(container.Resolve<INoahApplicationRegistrationService>().TryRegister());
        // Opening the patient in the host is what Connect then takes as the current patient.
        Assert.True(NoahHost.OpenPatient(new Himsa.Noah.Modules.Patient { Id = 3, FirstName = "Ada", LastName = "Byron", Gender = 1, BirthDate = new DateTime(1990, 12, 10) }));
        container.Resolve<IConnectExternalDataSourceService>().Connect();
        var test = new TeoaeQuickTestInformation
        {
            Id = Guid.NewGuid(), TestTypeCode = FlashDataRecordIdentifiers.TeoaeQuickRecord, Ear = DeviceEarCode.LeftEar, TestTimeStamp = DateTime.Now, TestName = "TEOAE quick"
        };
        container.Resolve<IStoreTestsExternallyService>().StorePatientTests(container.Resolve<IProvideExternalPatientService>().GetCurrentPatient(), new[] { test });

        var viewModel = container.Resolve<TestModuleMainWindowViewModel>();
        // Initialize, called with null, loads the connected patient and its tests into the view
        // model.
        viewModel.Initialize(null);

        // The patient's own contact is the association whose relation is Patient; the other
        // associations are ignored.
        var contact = viewModel.Patient.PatientContactAssociations.Single(a => a.RelationToPatient == ContactRelationType.Patient).Contact;
        Assert.Equal(("Byron", (DateTime?)new DateTime(1990, 12, 10)), (contact.Surname, contact.DateOfBirth));
        var shown = Assert.Single(viewModel.Tests);
        Assert.Equal(test.Id, ((TeoaeQuickTestInformation)shown.TestInformation).Id);
        // Upload is not executable at this point; the second test selects an instrument before it
        // executes the command.
        Assert.False(viewModel.UploadNoahPatientCommand.CanExecute(null));
    }

    [Fact]
    public async Task ThePatientGoesToTheInstrumentAndItsTestsFromThereIntoNoah()
    {
        // A simulated device; attaching it lets the viewer discover it as an instrument.
        var device = new JalrovexDevice(0x04036001, 0x51, "FT00E5", "Screener");
        FTDI.Attach(device);
        try
        {
            var container = NoahContainer.Create();
            Assert.True(container.Resolve<INoahApplicationRegistrationService>().TryRegister());
            var noahPatient = new Himsa.Noah.Modules.Patient { Id = 5, FirstName = "Ada", LastName = "Byron", Gender = 1, BirthDate = new DateTime(1990, 12, 10) };
            Assert.True(NoahHost.OpenPatient(noahPatient));
            container.Resolve<IConnectExternalDataSourceService>().Connect();
            var viewModel = container.Resolve<TestModuleMainWindowViewModel>();
            viewModel.Initialize(null);
            // Instruments appear asynchronously, so the test polls up to 100 times at 100 ms
            // intervals, about ten seconds, and stops as soon as one is listed.
            for (var wait = 0; wait < 100 && viewModel.Instruments.Count == 0; wait++)
                await Task.Delay(100);
            viewModel.SelectedInstrument = Assert.Single(viewModel.Instruments);

            // The cast to AsyncCommand lets the test await completion; the upload writes data into
            // the device's flash list.
            await ((AsyncCommand)viewModel.UploadNoahPatientCommand).ExecuteAsync();
            Assert.NotEmpty(device.Flash);
            // A test the instrument measured for the patient: a TEOAE quick record that refers to its patient record.
            var testId = Guid.NewGuid();
            var toFlash = new PcToFlashDataValueConverterService();
            // Each field goes into the flash as a UInt16 field number, then a UInt16 payload
            // length, then the payload bytes, all made by the PC-to-flash converter. ReferenceId
            // is set to the viewer patient's Id so the downloaded test belongs to that patient.
            foreach (var (field, type, value) in new (UniqueFieldNumbers, DataExchangeDataType, object)[]
                     {
                         (UniqueFieldNumbers.Sync, DataExchangeDataType.UInt16, (ushort)0xC3C3), (UniqueFieldNumbers.RecordIdentifier, DataExchangeDataType.UInt16, (ushort)0x80E0),
                         (UniqueFieldNumbers.PrimaryRecordId, DataExchangeDataType.Guid, testId), (UniqueFieldNumbers.ReferenceId, DataExchangeDataType.Guid, viewModel.Patient.Id),
                         (UniqueFieldNumbers.TestTimeStamp, DataExchangeDataType.DateTime, DateTime.Now), (UniqueFieldNumbers.TestedEar, DataExchangeDataType.Int8, (sbyte)DeviceEarCode.LeftEar),
                     })
            {
                var payload = toFlash.GetByteArray(type, value);
                device.Flash.AddRange(toFlash.GetByteArray(DataExchangeDataType.UInt16, (ushort)field).Concat(toFlash.GetByteArray(DataExchangeDataType.UInt16, (ushort)payload.Length)).Concat(payload));
            }

            // The download reads the flash, lists the record in the viewer and stores it in the
            // host, which gives exactly one action across the patient's sessions.
            await ((AsyncCommand)viewModel.DownloadNoahPatientCommand).ExecuteAsync();

            var listed = Assert.Single(viewModel.Tests);
            Assert.Equal(testId, ((TeoaeQuickTestInformation)listed.TestInformation).Id);
            Assert.Single(noahPatient.Sessions.SelectMany(s => s.Actions));
        }
        finally
        {
            FTDI.Detach(device);
        }
    }
}
