// A short Noah host on the Noah stand-in (stubs/Himsa.Noah.Modules): it loads the Noah module with
// the services the NoRa application registers, registers it, opens a patient for it, lets it save
// a test and prints what the host holds and what the module reads back.
using Himsa.Noah.Modules;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.TeoaeQuick;
using QuareVel.Connectivity.Noah.Contracts.Services;
using QuareVel.Connectivity.Tests;
using QuareVel.FlashDataManagement.Model;
using QuareVel.Nora.Connectivity.Contracts.Services;

var module = NoahContainer.Create();
Console.WriteLine($"Module registered: {module.Resolve<INoahApplicationRegistrationService>().TryRegister()}");

var noahPatient = new Patient { Id = 1, FirstName = "Ada", LastName = "Byron", Gender = 1 };
NoahHost.OpenPatient(noahPatient);
Console.WriteLine($"Module connects: {module.Resolve<IConnectExternalDataSourceService>().Connect()}");

var patient = module.Resolve<IProvideExternalPatientService>().GetCurrentPatient();
Console.WriteLine($"Module opened for: {patient.PatientFirstName} {patient.PatientLastName}");

var test = new TeoaeQuickTestInformation
{
    Id = Guid.NewGuid(), TestTypeCode = FlashDataRecordIdentifiers.TeoaeQuickRecord, Ear = DeviceEarCode.LeftEar,
    TestTimeStamp = DateTime.Now, TestName = "TEOAE quick"
};
module.Resolve<IStoreTestsExternallyService>().StorePatientTests(patient, new[] { test });

foreach (var action in noahPatient.Sessions.SelectMany(s => s.Actions))
{
    Console.WriteLine($"Host holds action {action.Id}: '{action.Description}', data type {action.DataType.Code}, module {action.ModuleId}, {action.GetPrivateData().Length} bytes");
}

foreach (var readBack in module.Resolve<IProvideExternalPatientTestsService>().GetCurrentPatientTests())
{
    Console.WriteLine($"Module reads back test {readBack.TestInformation.TestName} of {readBack.TestDate}, ear {readBack.TestInformation.Ear}");
}
