/*
 * Builds device test records the way the device import stores them, then checks that the viewer
 * view models, the speech-in-noise reader, the device memory reader and the ASSR settings read
 * them back with the right type and ear. Each test makes its own fixture and resolves every
 * service from it. Records are either built as flash data, turned into raw data and loaded back,
 * or written field by field into a byte image. The viewer tests then put the stored bytes into a
 * viewer context, hand that context to `Initialize`, and inspect the entities the view models
 * decode from it.
 */
using QuareVel.ANNA.Dto.AudiologyTestManagement.Results;
using QuareVel.ANNA.Modules.Patient.Models;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.DataExchange.Model;
using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Assr;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Sun;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.TeoaeQuick;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.Assr;
using QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.RawData;
using QuareVel.TestViewer.Common.Wpf.TestViewers.ViewModels;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.UserManagement.Model;
using DeviceEarCode = QuareVel.JALROVEX.Model.AudiologyTestInformation.DeviceEarCode;

namespace QuareVel.DeviceServices.Tests;

/// <summary>
/// A stored test opened from the patient list in the WPF viewers, with the registrations in
/// AppBootstrap's order (the Algo3i part before the JALROVEX parts).
/// </summary>
public sealed class TestViewerContextTests
{
    /// <summary>
    /// Runs the same import-to-viewer path once per record kind, so a reader missing for either
    /// kind fails here.
    /// </summary>
    [Fact]
    public void ThePatientListsViewerContextFindsEachStoredTestAndTheJalrovexReaderReadsIt()
    {
        // The fixture is disposed when the test ends, together with the resolver it holds.
        using var fixture = DeviceDataFixture.Create();
        // Pins which implementation the resolver hands out for this interface under the fixture's
        // registration order; a change in that order shows up here first.
        Assert.Equal("AsagTestDetailDeserializationService", fixture.Get<IDeserializeTestDetailDataService>().GetType().Name);

        // Each tuple gives the record identifier to store, the ear to store it on, and the entity
        // type the viewers must decode it to.
        foreach (var (record, ear, type) in new[]
                 {
                     (FlashDataRecordIdentifier.QuickAbrRecord, DeviceEarCode.LeftEar, typeof(AbrQuickTestInformation)),
                     (FlashDataRecordIdentifier.TeoaeQuickRecord, DeviceEarCode.RightEar, typeof(TeoaeQuickTestInformation)),
                 })
        {
            // The test of a patient as the device import stores it: its flash record's raw data.
            var testId = Guid.NewGuid();
            // The record goes through the full round trip: empty flash data, one added record, raw
            // bytes, then loaded back. The viewer therefore sees bytes in the stored layout rather
            // than the in-memory record.
            var flashData = fixture.Get<ICreateFlashDataService>().CreateEmptyFlashData();
            // Only the identifier, the two ids and the ear are set, so the test covers reading
            // just these fields.
            flashData.Add(new TestDetailFlashRecord { RecordIdentifier = (ushort)record, PrimaryRecordId = testId, ReferenceId = Guid.NewGuid(), Ear = ear });
            // Raw data creation must succeed, or there is nothing to load.
            Assert.True(fixture.Get<ICreateInstrumentRawDataService>().TryCreateRawData(flashData, out var rawData));
            // `stored` is only used after `TryLoad` returns true, which is why the `!` on it below
            // holds.
            Assert.True(fixture.Get<ILoadFlashDataService>().TryLoad(rawData, false, out var stored));
            // Only left maps to `TestObject.LeftEar`; any other device ear code becomes
            // `RightEar`. The serializer id tells the viewer which reader decodes the raw bytes.
            var item = new PatientTestListViewItemModel(new DtoAudiologyTestOverview
            {
                AudiologyTestId = testId, Ear = ear == DeviceEarCode.LeftEar ? TestObject.LeftEar : TestObject.RightEar,
                TestRawData = stored!.Get((ushort)record).Single().GetRawData(), TestRawDataSerializerId = Signatures.SerializerPathFlashDataWithTestDetails,
            }, null);

            // PatientListViewModel.SetShowTestViewer names WPF types, so Mono can't compile it: its
            // context lines are made here as it makes them, for the selected test without partner.
            var context = fixture.Get<ICreateTestViewerContextService>().Create();
            // The context holds exactly one test, so there is no partner ear to pair with.
            context.AudiologyTests = new[]
            {
                new AudiologyTestInformation
                {
                    // A null `TestId` would give a fresh `Id` but an empty `TestDetailId`; here
                    // `TestId` is set, so both equal `testId`.
                    Id = item.TestId ?? Guid.NewGuid(), TestDetailId = item.TestId ?? Guid.Empty, ETestObject = item.Ear,
                    TestRawData = item.TestRawData, TestRawDataSerializerId = item.TestRawDataSerializerId,
                }
            };
            // Marks which of the context's tests is the selected one.
            context.PrimaryAudiologyTestId = item.TestId;

            // The WPF viewers' view models, as the viewer's Start hands them the context.
            var viewer = new TestViewerViewModel(fixture.Resolver);
            // `Initialize` decodes the raw bytes, so the type and ear checks below prove that the
            // right reader ran.
            viewer.Initialize(context);
            Assert.IsType(type, viewer.TestEntity);
            // The ear has to survive the round trip from the flash record through the raw bytes to
            // the entity.
            Assert.Equal(ear, ((IJalrovexTestInformation)viewer.TestEntity).Ear);
            var binaural = new BinauralTestDetailTestViewerViewModel(fixture.Resolver);
            binaural.Initialize(context);
            // `Assert.Same` checks reference identity: the lone test becomes the leading one as
            // is, without being copied.
            Assert.Same(context.AudiologyTests.Single(), binaural.LeadingAudiologyTestInformation);
            Assert.IsType(type, binaural.LeadingTestEntity);
        }
    }

    /// <summary>
    /// Checks that the binaural view model places tests by their stored ear and not by which one is
    /// selected.
    /// </summary>
    [Fact]
    public void TheBinauralViewerShowsEachEarsStoredTestOnThatEar()
    {
        // One fixture serves both ears, so both records are read by the same services.
        using var fixture = DeviceDataFixture.Create();
        var leftId = Guid.NewGuid();
        var rightId = Guid.NewGuid();

        // A binaural Algo ABR test as the device import stores it: one record per ear, each
        // naming the other ear's record as its partner.
        AudiologyTestInformation Stored(Guid id, DeviceEarCode ear, Guid partnerId)
        {
            var flashData = fixture.Get<ICreateFlashDataService>().CreateEmptyFlashData();
            flashData.Add(new TestDetailFlashRecord
            {
                RecordIdentifier = (ushort)FlashDataRecordIdentifier.AlgoAbrRecord, PrimaryRecordId = id, ReferenceId = Guid.NewGuid(), Ear = ear,
                BinauralTestInformationId = partnerId,
            });
            // As in the first test, the record is turned into raw data and loaded back before its
            // bytes are used.
            Assert.True(fixture.Get<ICreateInstrumentRawDataService>().TryCreateRawData(flashData, out var rawData));
            Assert.True(fixture.Get<ILoadFlashDataService>().TryLoad(rawData, false, out var stored));
            return new AudiologyTestInformation
            {
                Id = id, TestDetailId = id, ETestObject = ear == DeviceEarCode.LeftEar ? TestObject.LeftEar : TestObject.RightEar,
                TestRawData = stored!.Get((ushort)FlashDataRecordIdentifier.AlgoAbrRecord).Single().GetRawData(),
                TestRawDataSerializerId = Signatures.SerializerPathFlashDataWithTestDetails,
            };
        }

        // The ids are crossed: left names `rightId` as its partner and right names `leftId`.
        var left = Stored(leftId, DeviceEarCode.LeftEar, rightId);
        var right = Stored(rightId, DeviceEarCode.RightEar, leftId);

        // Whichever ear's test is selected, each test is shown on its own ear.
        foreach (var primary in new[] { left, right })
        {
            var context = fixture.Get<ICreateTestViewerContextService>().Create();
            context.AudiologyTests = new[] { left, right };
            // Only the primary id changes between passes.
            context.PrimaryAudiologyTestId = primary.TestDetailId;

            var binaural = new BinauralTestDetailTestViewerViewModel(fixture.Resolver);
            binaural.Initialize(context);

            // In both passes each ear slot must hold the very object built for that ear, whichever
            // test is primary.
            Assert.Same(left, binaural.LeftEarAudiologyTestInformation);
            Assert.Same(right, binaural.RightEarAudiologyTestInformation);
            // The decoded entities must carry the ear stored in their own record.
            Assert.Equal(DeviceEarCode.LeftEar, ((IJalrovexTestInformation)binaural.LeftEarTestEntity).Ear);
            Assert.Equal(DeviceEarCode.RightEar, ((IJalrovexTestInformation)binaural.RightEarTestEntity).Ear);
        }
    }

    /// <summary>
    /// Writes a single speech-in-noise record field by field and reads it straight through the test
    /// detail reader, with no viewer involved.
    /// </summary>
    [Fact]
    public void TheJalrovexReaderReadsTheLanguageOfASpeechInNoiseTest()
    {
        using var fixture = DeviceDataFixture.Create();
        // A speech-in-noise record whose language field holds the two-letter code 'de'.
        var record = DeviceMemory(fixture,
            (UniqueFieldNumber.Sync, DataExchangeDataType.UInt16, (ushort)0xC3C3),
            (UniqueFieldNumber.RecordIdentifier, DataExchangeDataType.UInt16, (ushort)FlashDataRecordIdentifier.SunRecord),
            (UniqueFieldNumber.PrimaryRecordId, DataExchangeDataType.Guid, Guid.NewGuid()),
            (UniqueFieldNumber.SunLanguageId, DataExchangeDataType.UInt32, (uint)SunLanguageId.German));

        // The record's bytes go directly to `Deserialize`; the other two arguments stay fixed
        // here.
        var test = fixture.Get<IDeserializeTestDetailDataService>().Deserialize(record, 100, null);

        // `Assert.IsType` returns the cast entity, so a wrong entity type fails before the
        // language is compared.
        Assert.Equal(SunLanguageId.German, Assert.IsType<SunTestInformation>(test).LanguageId);
    }

    /// <summary>
    /// Checks that a record with no reader neither stops nor breaks the reading of a readable one
    /// in the same image.
    /// </summary>
    [Fact]
    public void TheDeviceReaderSkipsARecordItHasNoReaderForAndReadsTheRest()
    {
        // Both records sit back to back in one byte image, and each starts with its Sync and
        // RecordIdentifier fields.
        using var fixture = DeviceDataFixture.Create();
        // Device memory with a user record and a facility record, which this reader has no case
        // or mapped type for.
        var image = DeviceMemory(fixture,
            (UniqueFieldNumber.Sync, DataExchangeDataType.UInt16, (ushort)0xC3C3),
            (UniqueFieldNumber.RecordIdentifier, DataExchangeDataType.UInt16, (ushort)FlashDataRecordIdentifier.UserRecord),
            (UniqueFieldNumber.PrimaryRecordId, DataExchangeDataType.Guid, Guid.NewGuid()),
            (UniqueFieldNumber.UserLoginName, DataExchangeDataType.String, "anna"),
            (UniqueFieldNumber.Sync, DataExchangeDataType.UInt16, (ushort)0xC3C3),
            (UniqueFieldNumber.RecordIdentifier, DataExchangeDataType.UInt16, (ushort)FlashDataRecordIdentifier.FacilityRecord),
            (UniqueFieldNumber.PrimaryRecordId, DataExchangeDataType.Guid, Guid.NewGuid()));

        // The reader is resolved by the serializer path key, the same key the viewer tests set on
        // each test.
        var resultSet = fixture.Resolver.Resolve<IDeserializeDeviceRawDataService>(Signatures.SerializerPathFlashDataWithTestDetails).Deserialize(image);

        // `Deserialize` must not throw on the unreadable record, and exactly one `User` with the
        // written login name must come out.
        Assert.Equal("anna", Assert.Single(resultSet.GetEntities<User>()).LoginName);
    }

    /// <summary>
    /// A settings block too short for the reader has to yield null instead of an exception.
    /// </summary>
    [Fact]
    public void AnAssrTestWhoseSettingsBlockIsTooShortHasNoSettings()
    {
        using var fixture = DeviceDataFixture.Create();
        // The ASSR test carries only a 30-byte settings block and nothing else.
        var test = new AssrTestInformation { Settings = new byte[30] };

        // `GetAssrSetting` uses the registered flash-to-PC converter to read the block.
        Assert.Null(test.GetAssrSetting(fixture.Get<IConvertFlashToPcDataValueService>()));
    }

    /// <summary>Device memory holding the given fields, each written as the program writes it.</summary>
    private static byte[] DeviceMemory(DeviceDataFixture fixture, params (UniqueFieldNumber Ufn, DataExchangeDataType Type, object Value)[] fields)
    {
        // Fields are appended in the order given, with no separator between them, so a new record
        // begins wherever the caller puts its next Sync field.
        var memory = new List<byte>();
        foreach (var (ufn, type, value) in fields)
        {
            // Each field is encoded by the program's own field writer, so the test image matches
            // the device layout without spelling out the bytes here. An encoding failure fails the
            // test.
            Assert.True(fixture.Get<ICreateInstrumentRawDataFieldService>().TryCreate((ushort)ufn, type, value, out var field));
            memory.AddRange(field);
        }

        return memory.ToArray();
    }
}
