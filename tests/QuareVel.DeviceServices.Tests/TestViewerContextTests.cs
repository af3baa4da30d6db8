using QuareVel.ANNA.Dto.AudiologyTestManagement.Results;
using QuareVel.ANNA.Modules.Patient.Models;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.TeoaeQuick;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.RawData;
using QuareVel.TestViewer.Common.Wpf.TestViewers.ViewModels;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using DeviceEarCode = QuareVel.JALROVEX.Model.AudiologyTestInformation.DeviceEarCode;

namespace QuareVel.DeviceServices.Tests;

/// <summary>
/// A stored test opened from the patient list in the WPF viewers, with the registrations in
/// AppBootstrap's order (the Algo3i part before the JALROVEX parts).
/// </summary>
public sealed class TestViewerContextTests
{
    [Fact]
    public void ThePatientListsViewerContextFindsEachStoredTestAndTheJalrovexReaderReadsIt()
    {
        using var fixture = DeviceDataFixture.Create();
        Assert.Equal("AsagTestDetailDeserializationService", fixture.Get<IDeserializeTestDetailDataService>().GetType().Name);

        foreach (var (record, ear, type) in new[]
                 {
                     (FlashDataRecordIdentifier.QuickAbrRecord, DeviceEarCode.LeftEar, typeof(AbrQuickTestInformation)),
                     (FlashDataRecordIdentifier.TeoaeQuickRecord, DeviceEarCode.RightEar, typeof(TeoaeQuickTestInformation)),
                 })
        {
            // The test of a patient as the device import stores it: its flash record's raw data.
            var testId = Guid.NewGuid();
            var flashData = fixture.Get<ICreateFlashDataService>().CreateEmptyFlashData();
            flashData.Add(new TestDetailFlashRecord { RecordIdentifier = (ushort)record, PrimaryRecordId = testId, ReferenceId = Guid.NewGuid(), Ear = ear });
            Assert.True(fixture.Get<ICreateInstrumentRawDataService>().TryCreateRawData(flashData, out var rawData));
            Assert.True(fixture.Get<ILoadFlashDataService>().TryLoad(rawData, false, out var stored));
            var item = new PatientTestListViewItemModel(new DtoAudiologyTestOverview
            {
                AudiologyTestId = testId, Ear = ear == DeviceEarCode.LeftEar ? TestObject.LeftEar : TestObject.RightEar,
                TestRawData = stored!.Get((ushort)record).Single().GetRawData(), TestRawDataSerializerId = Signatures.SerializerPathFlashDataWithTestDetails,
            }, null);

            // PatientListViewModel.SetShowTestViewer names WPF types, so Mono can't compile it: its
            // context lines are made here as it makes them, for the selected test without partner.
            var context = fixture.Get<ICreateTestViewerContextService>().Create();
            context.AudiologyTests = new[]
            {
                new AudiologyTestInformation
                {
                    Id = item.TestId ?? Guid.NewGuid(), TestDetailId = item.TestId ?? Guid.Empty, ETestObject = item.Ear,
                    TestRawData = item.TestRawData, TestRawDataSerializerId = item.TestRawDataSerializerId,
                }
            };
            context.PrimaryAudiologyTestId = item.TestId;

            // The WPF viewers' view models, as the viewer's Start hands them the context.
            var viewer = new TestViewerViewModel(fixture.Resolver);
            viewer.Initialize(context);
            Assert.IsType(type, viewer.TestEntity);
            Assert.Equal(ear, ((IJalrovexTestInformation)viewer.TestEntity).Ear);
            var binaural = new BinauralTestDetailTestViewerViewModel(fixture.Resolver);
            binaural.Initialize(context);
            Assert.Same(context.AudiologyTests.Single(), binaural.LeadingAudiologyTestInformation);
            Assert.IsType(type, binaural.LeadingTestEntity);
        }
    }
}
