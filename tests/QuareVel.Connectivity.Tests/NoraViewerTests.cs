using Himsa.Noah.Modules;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.TeoaeQuick;
using QuareVel.Connectivity.Noah.Contracts.Services;
using QuareVel.FlashDataManagement.Model;
using QuareVel.Nora.Connectivity.Contracts.Services;
using QuareVel.Nora.Model;
using QuareVel.PatientManagement.Model;
using Xunit;

namespace QuareVel.Connectivity.Tests;

/// <summary>
/// NoRa's patient viewer takes the patient and the tests that the Noah host hands on through the
/// Nora connectivity services.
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
        Assert.True(NoahHost.OpenPatient(new Himsa.Noah.Modules.Patient { Id = 3, FirstName = "Ada", LastName = "Byron", Gender = 1, BirthDate = new DateTime(1990, 12, 10) }));
        container.Resolve<IConnectExternalDataSourceService>().Connect();
        var test = new TeoaeQuickTestInformation
        {
            Id = Guid.NewGuid(), TestTypeCode = FlashDataRecordIdentifiers.TeoaeQuickRecord, Ear = DeviceEarCode.LeftEar, TestTimeStamp = DateTime.Now, TestName = "TEOAE quick"
        };
        container.Resolve<IStoreTestsExternallyService>().StorePatientTests(container.Resolve<IProvideExternalPatientService>().GetCurrentPatient(), new[] { test });

        // The viewer's registration also registers its WPF window, which Mono can't load: the view
        // model is built here from the registered services, as the container builds it there.
        var viewModel = new TestModuleMainWindowViewModel(container.Resolve<IProvideExternalPatientService>(), container.Resolve<IProvideExternalPatientTestsService>(),
            container.Resolve<IConvertNoraPatientEntityToPatientService>(), container.Resolve<IStoreTestsExternallyService>());
        viewModel.Initialize(null);

        var contact = viewModel.Patient.PatientContactAssociations.Single(a => a.RelationToPatient == ContactRelationType.Patient).Contact;
        Assert.Equal(("Byron", (DateTime?)new DateTime(1990, 12, 10)), (contact.Surname, contact.DateOfBirth));
        var shown = Assert.Single(viewModel.Tests);
        Assert.Equal(test.Id, ((TeoaeQuickTestInformation)shown.TestInformation).Id);
        Assert.False(viewModel.UploadNoahPatientCommand.CanExecute(null));
    }
}
