/*
 * Decodes manufacturer private data stored with Noah actions back into test entities, following
 * the byte layout the serialization service writes: a two-byte type prefix followed by compressed
 * UTF-8 text. DeserializeSingleTest strips the prefix, uncompresses and decodes the text, then
 * uses the prefix as the record identifier. DeserializeMultipleTests does the same but treats the
 * text as a list of blobs, each carrying its own identifier and text. Both build entities through
 * CreateNoraTestEntity and fill them through LoadManufacturerTestInformation, which picks the
 * model type for the identifier and then renames the test through the test name service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuareVel.Connectivity.Noah.Contracts.Services.Serialization;
using QuareVel.Connectivity.Noah.Model;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.Archive.Contracts.Services;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;
using QuareVel.Infrastructure.Serialization.Contracts.Services;
using QuareVel.Nora.Connectivity.Model;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.AudiologyTestManagement.Model.Assr;
using QuareVel.AudiologyTestManagement.Model.Basd;
using QuareVel.AudiologyTestManagement.Model.DpoaeDiagnostic;
using QuareVel.AudiologyTestManagement.Model.DpoaeThreshold;
using QuareVel.AudiologyTestManagement.Model.Etf;
using QuareVel.AudiologyTestManagement.Model.Magic.Audio;
using QuareVel.AudiologyTestManagement.Model.Magic.Screen;
using QuareVel.AudiologyTestManagement.Model.Match;
using QuareVel.AudiologyTestManagement.Model.Maus;
using QuareVel.AudiologyTestManagement.Model.Mire;
using QuareVel.AudiologyTestManagement.Model.Pta;
using QuareVel.AudiologyTestManagement.Model.Reflex;
using QuareVel.AudiologyTestManagement.Model.Sun;
using QuareVel.AudiologyTestManagement.Model.TeoaeDiagnostic;
using QuareVel.AudiologyTestManagement.Model.TeoaeQuick;
using QuareVel.AudiologyTestManagement.Model.Tymp;
using QuareVel.AudiologyTestManagement.Model.Ust;
using QuareVel.FlashDataManagement.Model;

namespace QuareVel.Connectivity.Noah.Services.Noah.Serialization
{
    /// <summary>
    /// Provides deserialization of test session data as saved from / provided to Noah.
    /// </summary>
    public class NoahCustomizedDeserializationService : IProvideNoahCustomizedDeserializationService
    {
        /// <summary>
        /// Shared by all instances; records single-test failures before they are rethrown.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);

        #region - Ctor(s) -

        /// <summary>
        /// Turns text into model objects, both the blob list and each individual test model.
        /// </summary>
        private readonly IEntityDeserializationProviderService<string> _deserializationService;
        /// <summary>
        /// Reverses the compression that the serialization side applies to everything after the
        /// prefix.
        /// </summary>
        private readonly IUncompressRawDataService _rawDataUncompressionService;
        /// <summary>
        /// Supplies the final test description once a model has been read.
        /// </summary>
        private readonly IProvideTestNameService _testNameService;

        /// <summary>
        /// Initializes a new instance of the <see cref="NoahCustomizedDeserializationService"/> class.
        /// </summary>
        /// <param name="deserializationService">An instance of the <see cref="string" /> typed deserialization service to use.</param>
        /// <param name="rawDataUncompressionService">An instance of the <see cref="IUncompressRawDataService" /> service implementation to use.</param>
        /// <param name="testNameService">An instance of the <see cref="IProvideTestNameService" /> implementation to use.</param>
        public NoahCustomizedDeserializationService([NotNull] IEntityDeserializationProviderService<string> deserializationService
            , [NotNull]IUncompressRawDataService rawDataUncompressionService
            , [NotNull]IProvideTestNameService testNameService )
        {
            // Each dependency is checked up front so that a missing one fails at construction, not
            // mid-decode.
            if (deserializationService == null) throw new ArgumentNullException(nameof(deserializationService));
            if (rawDataUncompressionService == null) throw new ArgumentNullException(nameof(rawDataUncompressionService));
            if (testNameService == null) throw new ArgumentNullException(nameof(testNameService));

            _deserializationService = deserializationService;
            _rawDataUncompressionService = rawDataUncompressionService;
            _testNameService = testNameService;
        }

        #endregion

        #region - Implementation of IProvideNoahCustomizedDeserializationService -

        /// <summary>
        /// Deserializes a single test into an instance of the <see cref="NoraTestEntity"/> class. <para/>
        /// Throws an exception if Noah data can't be read.
        /// </summary>
        /// <param name="noahSessionId">The unique identifier of the session in Noah to process.</param>
        /// <param name="noahActionId">The unique identifier of the action in Noah to process.</param>
        /// <param name="noahActionGroup">The optional action group to group the test by.</param>
        /// <param name="noahActionDescription">The action description from Noah.</param>
        /// <param name="noahActionUserInitials">User name entered in client side.</param>
        /// <param name="noahActionCreateDate">The creation timestamp of the test.</param>
        /// <param name="manufacturerPrivateData">Manufacturer specific data.</param>
        public NoraTestEntity DeserializeSingleTest(DateTime noahSessionId
            , int noahActionId
            , DateTime noahActionGroup
            , string noahActionDescription
            , string noahActionUserInitials
            , DateTime noahActionCreateDate
            , byte[] manufacturerPrivateData )
        {
            var noraTestEntity = default(NoraTestEntity);
            // Declared outside the try so the catch can name the type id; it stays 0 when the
            // prefix itself could not be read.
            var manufacturerDataTypeId = default(ushort);

            try
            {
                // Same prefix the converter inspected; BitConverter throws on a null array or on
                // one shorter than two bytes, and that exception lands in the catch below.
                manufacturerDataTypeId = BitConverter.ToUInt16(manufacturerPrivateData, 0);
                // Everything after the two-byte prefix is compressed text; for a 10-byte array,
                // bytes 2 to 9 go to the uncompression service.
                var rawData = manufacturerPrivateData.Skip(2).ToArray();
                var uncompressedRawData = _rawDataUncompressionService.Uncompress(rawData);
                // The serialization side encodes with UTF-8 before compressing, so the same
                // encoding must be used here.
                var manufacturerData = Encoding.UTF8.GetString(uncompressedRawData);

                // RawData receives the full array with its prefix, not the uncompressed text.
                noraTestEntity = CreateNoraTestEntity(noahSessionId, noahActionId, noahActionGroup, noahActionDescription,
                    noahActionUserInitials, noahActionCreateDate, manufacturerPrivateData);

                // An unknown identifier or blank text leaves the entity without TestInformation,
                // and it is still returned.
                LoadManufacturerTestInformation(noraTestEntity, manufacturerDataTypeId, manufacturerData);
            }
            catch (Exception exception)
            {
                // Logs and rethrows the original exception, so callers still see the failure with
                // its stack.
                Logger.Error(exception, $"Failure while loading Noah data of type {manufacturerDataTypeId}.");
                throw;
            }

            return noraTestEntity;
        }

        /// <summary>
        /// Deserializes multiple tests into an instance of the <see cref="IEnumerable{T}" /> class with generic constraint to
        /// <see cref="NoraTestEntity" />. <para />
        /// Throws an exception if Noah data can't be read.
        /// </summary>
        /// <param name="noahSessionId">The unique identifier of the session in Noah to process.</param>
        /// <param name="noahActionId">The unique identifier of the action in Noah to process.</param>
        /// <param name="noahActionGroup">The optional action group to group the test by.</param>
        /// <param name="noahActionDescription">The action description from Noah.</param>
        /// <param name="noahActionUserInitials">User name entered in client side.</param>
        /// <param name="noahActionCreateDate">The creation timestamp of the test.</param>
        /// <param name="manufacturerPrivateData">Manufacturer specific data.</param>
        public IEnumerable<NoraTestEntity> DeserializeMultipleTests(DateTime noahSessionId
            , int noahActionId
            , DateTime noahActionGroup
            , string noahActionDescription
            , string noahActionUserInitials
            , DateTime noahActionCreateDate
            , byte[] manufacturerPrivateData )
        {
            // Unlike the single path there is no try/catch here, so a decoding failure reaches the
            // caller without a log entry.
            var noraTestEntities = new List<NoraTestEntity>();
            var rawData = manufacturerPrivateData.Skip(2).ToArray();
            // Same prefix stripping and decompression as the single path; the prefix itself is not
            // read here.
            var uncompressedRawData = _rawDataUncompressionService.Uncompress(rawData);
            var manufacturerData = Encoding.UTF8.GetString(uncompressedRawData);
            // The text is a serialized List of ManufacturerPrivateDataBlob, the same shape
            // SerializeMultipleTests writes, with one blob per test.
            var manufacturerPrivateDataBlobs = _deserializationService.Deserialize<List<ManufacturerPrivateDataBlob>>(manufacturerData);

            foreach (var manufacturerPrivateDataBlob in manufacturerPrivateDataBlobs)
            {
                // Jewett marker blobs produce no entity of their own, so the AbrJewettRecord
                // branch of LoadManufacturerTestInformation is reached only through the
                // single-test path.
                if (manufacturerPrivateDataBlob.RecordIdentifier == (ushort)FlashDataRecordIdentifiers.AbrJewettRecord)
                    continue;

                // Every entity from one action shares the same Noah ids and grouping dates, and
                // gets the whole container payload as RawData.
                var noraTestEntity = CreateNoraTestEntity(noahSessionId, noahActionId, noahActionGroup, noahActionDescription,
                    noahActionUserInitials, noahActionCreateDate, manufacturerPrivateData);

                // Each blob's identifier and text are used as they are, because blob text is not
                // compressed separately.
                LoadManufacturerTestInformation(noraTestEntity, manufacturerPrivateDataBlob.RecordIdentifier, manufacturerPrivateDataBlob.Data);

                // Added even when loading left TestInformation unset, so the result holds exactly
                // one entity per non-Jewett blob.
                noraTestEntities.Add(noraTestEntity);
            }

            return noraTestEntities;
        }

        #endregion

        #region - Helpers -

        /// <summary>
        /// Copies Noah metadata onto a fresh entity; the test content is filled in afterwards.
        /// </summary>
        private NoraTestEntity CreateNoraTestEntity(DateTime noahSessionId
            , int noahActionId
            , DateTime noahActionGroup
            , string noahActionDescription
            , string noahActionUserInitials
            , DateTime noahActionCreateDate
            , byte[] manufacturerPrivateData)
        {
            // The session date becomes the first grouping level, and the action group, or its
            // fallback date, the second.
            var noraTestEntity = new NoraTestEntity
            {
                UserName = noahActionUserInitials,
                TestDescription = noahActionDescription,
                TestDate = noahActionCreateDate,
                RawData = manufacturerPrivateData,
                ExternalTestId = noahActionId,
                FristLevelGrouping = noahSessionId,
                SecondLevelGrouping = noahActionGroup,
            };

            return noraTestEntity;
        }

        /// <summary>
        /// Loads the manufacturer's test information.
        /// </summary>
        /// <param name="noraTestEntity">The entity to load the test information into.</param>
        /// <param name="testTypeCode">The test type identifier.</param>
        /// <param name="rawData">The raw data related to the test.</param>
        /// <exception cref="System.ArgumentNullException">noraTestEntity</exception>
        private void LoadManufacturerTestInformation([NotNull] NoraTestEntity noraTestEntity, ushort testTypeCode, string rawData)
        {
            if (noraTestEntity == null) throw new ArgumentNullException(nameof(noraTestEntity));

            // Blank text means there is nothing to read, so the entity keeps the Noah description
            // and has no TestInformation.
            if (string.IsNullOrWhiteSpace(rawData))
            {
                return;
            }

            // The ushort is cast without a range check, and values without a case fall through to
            // default.
            var typeCode = (FlashDataRecordIdentifiers)testTypeCode;

            switch (typeCode)
            {
                // Several record identifiers share one model type, so these four all read as
                // AbrQuickTestInformation.
                case FlashDataRecordIdentifiers.QuickAbrRecord:
                case FlashDataRecordIdentifiers.AbrRecord:
                case FlashDataRecordIdentifiers.EAbrRecord:
                case FlashDataRecordIdentifiers.ECochGRecord:
                    noraTestEntity.TestInformation = _deserializationService.Deserialize<AbrQuickTestInformation>(rawData);
                    break;
                case FlashDataRecordIdentifiers.AssrRecord:
                    noraTestEntity.TestInformation = _deserializationService.Deserialize<AssrTestInformation>(rawData);
                    break;
                case FlashDataRecordIdentifiers.BasdRecord:
                    noraTestEntity.TestInformation = _deserializationService.Deserialize<BasdTestInformation>(rawData);
                    break;
                // Diagnostic, fine-structure and quick DPOAE records all read as
                // DpoaeDiagnosticTestInformation.
                case FlashDataRecordIdentifiers.DpoaeDiagnosticRecord:
                case FlashDataRecordIdentifiers.DpoaeFineStructureRecord:
                case FlashDataRecordIdentifiers.DpoaeQuickRecord:
                    noraTestEntity.TestInformation = _deserializationService.Deserialize<DpoaeDiagnosticTestInformation>(rawData);
                    break;
                case FlashDataRecordIdentifiers.DpoaeThresholdRecord:
                    noraTestEntity.TestInformation = _deserializationService.Deserialize<DpoaeThresholdTestInformation>(rawData);
                    break;
                case FlashDataRecordIdentifiers.EtfPerforatedRecord:
                case FlashDataRecordIdentifiers.EtfPatulousRecord:
                    noraTestEntity.TestInformation = _deserializationService.Deserialize<EtfTestInformation>(rawData);
                    break;
                case FlashDataRecordIdentifiers.MagicAudioRecord:
                    noraTestEntity.TestInformation = _deserializationService.Deserialize<MagicAudioTestInformation>(rawData);
                    break;
                case FlashDataRecordIdentifiers.MagicScreenRecord:
                    noraTestEntity.TestInformation = _deserializationService.Deserialize<MagicScreenTestInformation>(rawData);
                    break;
                case FlashDataRecordIdentifiers.MatchRecord:
                    noraTestEntity.TestInformation = _deserializationService.Deserialize<MatchTestInformation>(rawData);
                    break;
                case FlashDataRecordIdentifiers.MausRecord:
                    noraTestEntity.TestInformation = _deserializationService.Deserialize<MausTestInformation>(rawData);
                    break;
                case FlashDataRecordIdentifiers.MireRecord:
                    noraTestEntity.TestInformation = _deserializationService.Deserialize<MireTestInformation>(rawData);
                    break;
                case FlashDataRecordIdentifiers.PtaRecord:
                    noraTestEntity.TestInformation = _deserializationService.Deserialize<PtaTestInformation>(rawData);
                    break;
                // All four reflex variants read as one ReflexTestInformation model.
                case FlashDataRecordIdentifiers.ReflexRecord:
                case FlashDataRecordIdentifiers.EReflexRecord:
                case FlashDataRecordIdentifiers.ReflexDecayRecord:
                case FlashDataRecordIdentifiers.ReflexLatencyRecord:
                    noraTestEntity.TestInformation = _deserializationService.Deserialize<ReflexTestInformation>(rawData);
                    break;
                case FlashDataRecordIdentifiers.SunRecord:
                    noraTestEntity.TestInformation = _deserializationService.Deserialize<SunTestInformation>(rawData);
                    break;
                case FlashDataRecordIdentifiers.TeoaeDiagnosticRecord:
                    noraTestEntity.TestInformation = _deserializationService.Deserialize<TeoaeDiagnosticTestInformation>(rawData);
                    break;
                case FlashDataRecordIdentifiers.TeoaeQuickRecord:
                    noraTestEntity.TestInformation =_deserializationService.Deserialize<TeoaeQuickTestInformation>(rawData);
                    break;
                // EtfNonPerforatedRecord reads as a tymp model, while the two ETF records above
                // use EtfTestInformation.
                case FlashDataRecordIdentifiers.TympRecord:
                case FlashDataRecordIdentifiers.EtfNonPerforatedRecord:
                    noraTestEntity.TestInformation = _deserializationService.Deserialize<TympTestInformation>(rawData);
                    break;
                // Live speech and CD player records share the Ust model.
                case FlashDataRecordIdentifiers.UstRecord:
                case FlashDataRecordIdentifiers.LiveSpeechRecord:
                case FlashDataRecordIdentifiers.CdPlayerRecord:
                    noraTestEntity.TestInformation =_deserializationService.Deserialize<UstTestInformation>(rawData);
                    break;
                case FlashDataRecordIdentifiers.AbrJewettRecord:
                    // Markers are appended to AdditionalTestInformation instead of replacing
                    // TestInformation, so that collection must already exist on the entity.
                    noraTestEntity.AdditionalTestInformation.Add(_deserializationService.Deserialize<AbrQuickJewettMarker>(rawData));
                    var test = _deserializationService.Deserialize<AbrQuickJewettMarker>(rawData);
                    break;
                // Unknown identifiers return before the rename, leaving the entity as created.
                default:
                    return;
            }

            // Runs only when a model was set, which the Jewett branch never does; the name service
            // picks a name from the model's test name, type code and type, overwriting the Noah
            // description.
            if (noraTestEntity.TestInformation != null)
                noraTestEntity.TestDescription = _testNameService.GetTestNameByOrderedPreferedCriteria(noraTestEntity.TestInformation.TestName, noraTestEntity.TestInformation.TestTypeCode, noraTestEntity.TestInformation.TestType);
        }

        #endregion
    }
}
