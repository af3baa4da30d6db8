// A short Noah host on the Noah stand-in (stubs/Himsa.Noah.Modules): it builds NoRa's container
// through NoRa's own registrations (its WPF window left out), registers the module as `-r` does,
// opens a patient, lists the instrument that the FTDI discovery finds (the simulated device on the
// FTDI stand-in), sends the patient to it, lets the device hold a test for that patient, downloads
// the patient's tests into Noah through the window's view model, prints what Noah holds and selects
// the downloaded test as the window's list does.
using System.Diagnostics;
using DevExpress.Mvvm;
using FTD2XX_NET;
using Himsa.Noah.Modules;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.Connectivity.Noah.Contracts.Services;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FlashDataManagement.Services.ValueConverter;
using QuareVel.InstrumentManagement.Model;
using QuareVel.IoC.AutoFac.Services;
using QuareVel.Nora;
using QuareVel.Nora.Connectivity.Contracts.Services;
using QuareVel.Nora.Model;
using QuareVel.TestViewer.Contracts.Viewers;
using ScreeningDevice;

var folder = Path.Combine(Path.GetTempPath(), "NoRa-example");
Directory.CreateDirectory(folder);
var configurationFileName = Path.Combine(folder, "NoRa.json");
File.WriteAllText(configurationFileName, "{}");

var typeManagement = new AutofacTypeManagementService();
DependencyRegistrationNoRaServices.RegisterFrameworkServices(typeManagement, configurationFileName);
DependencyRegistrationNoRaServices.RegisterServices(typeManagement, configurationFileName);
// The patient viewer registers its view model beside its WPF window, which doesn't run here.
typeManagement.TryRegisterTypeAsLifetimeScope<TestModuleMainWindowViewModel, TestModuleMainWindowViewModel>();
var module = typeManagement.RegistrationComplete();
module.Resolve<ISetupApplicationSystemInformationService>().Setup(ApplicationSystem.NoRa, ApplicationBranding.QuareVel, "NoRa");
module.Resolve<ISetupApplicationEnvironmentInformationService>().Setup(folder, null, null);
Console.WriteLine($"Module registered: {module.Resolve<INoahApplicationRegistrationService>().TryRegister()}");

var noahPatient = new Patient { Id = 1, FirstName = "Ada", LastName = "Byron", Gender = 1, BirthDate = new DateTime(2024, 3, 1) };
NoahHost.OpenPatient(noahPatient);
Console.WriteLine($"Module connects: {module.Resolve<IConnectExternalDataSourceService>().Connect()}");

var device = new JalrovexDevice(0x04036001, 0x31, "FT00C7", "Screener");
FTDI.Attach(device);
var viewModel = module.Resolve<TestModuleMainWindowViewModel>();
viewModel.Initialize(null);
for (var wait = 0; wait < 100 && viewModel.Instruments.Count == 0; wait++)
    await Task.Delay(100);
Console.WriteLine($"Opened for: {viewModel.NoraPatient.PatientFirstName} {viewModel.NoraPatient.PatientLastName}; instruments: {string.Join(", ", viewModel.Instruments)}");
viewModel.SelectedInstrument = viewModel.Instruments.First();

await ((AsyncCommand)viewModel.UploadNoahPatientCommand).ExecuteAsync();
Console.WriteLine($"Uploaded the patient: the instrument's flash holds {device.Flash.Count} bytes");

// The instrument measures: a TEOAE quick record that refers to the patient's record.
var toFlash = new PcToFlashDataValueConverterService();
foreach (var (field, type, value) in new (UniqueFieldNumbers, DataExchangeDataType, object)[]
         {
             (UniqueFieldNumbers.Sync, DataExchangeDataType.UInt16, (ushort)0xC3C3), (UniqueFieldNumbers.RecordIdentifier, DataExchangeDataType.UInt16, (ushort)0x80E0),
             (UniqueFieldNumbers.PrimaryRecordId, DataExchangeDataType.Guid, Guid.NewGuid()), (UniqueFieldNumbers.ReferenceId, DataExchangeDataType.Guid, viewModel.Patient.Id),
             (UniqueFieldNumbers.TestTimeStamp, DataExchangeDataType.DateTime, DateTime.Now), (UniqueFieldNumbers.TestedEar, DataExchangeDataType.Int8, (sbyte)DeviceEarCode.LeftEar),
         })
{
    var payload = toFlash.GetByteArray(type, value);
    device.Flash.AddRange(toFlash.GetByteArray(DataExchangeDataType.UInt16, (ushort)field).Concat(toFlash.GetByteArray(DataExchangeDataType.UInt16, (ushort)payload.Length)).Concat(payload));
}

await ((AsyncCommand)viewModel.DownloadNoahPatientCommand).ExecuteAsync();
foreach (var action in noahPatient.Sessions.SelectMany(s => s.Actions))
{
    Console.WriteLine($"Noah holds action {action.Id}: '{action.Description}', data type {action.DataType.Code}, module {action.ModuleId}, {action.GetPrivateData().Length} bytes");
}

foreach (var test in viewModel.Tests)
{
    Console.WriteLine($"The viewer lists test {test.TestDescription} of {test.TestDate:yyyy-MM-dd}, ear {test.TestInformation.Ear}");
}

// The list's selection: the window shows the viewer registered for the test's type, started with it.
try
{
    viewModel.SelectedTest = viewModel.Tests.First();
    var labels = new[] { "testResultLabel", "artefactLabel", "stabilityLabel" }.Select(name => Controls((Control)viewModel.TestViewer).Single(control => control.Name == name).Text);
    Console.WriteLine($"The window shows {viewModel.TestViewer.GetType().Name}: {string.Join(", ", labels)}");
}
catch (Exception e) when (e.GetBaseException() is NotImplementedException notImplemented)
{
    // The viewer draws the test in charts, and Mono's chart control builds none.
    var viewer = new StackTrace(notImplemented).GetFrames().Select(frame => frame.GetMethod().DeclaringType).First(typeof(ITestViewer).IsAssignableFrom);
    Console.WriteLine($"The window shows {viewer.Name}, which Mono can't build: {notImplemented.TargetSite.DeclaringType.Name}.{notImplemented.TargetSite.Name} is not implemented");
}

FTDI.Detach(device);
module.Dispose();

static IEnumerable<Control> Controls(Control parent) => parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Controls(child)));
