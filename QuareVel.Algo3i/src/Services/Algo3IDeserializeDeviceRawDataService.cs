/*
 * Decodes Algo3i device bytes in two ways. The bulk path lets the flash reader split a whole
 * buffer into patient entries, runs each entry through the patient, test and comment converters,
 * and collects their non-null output in a result set. The single-test path asks the same reader
 * for one entry and copies its fields into an ABR test information object, mapping ear and result
 * values through two local functions. Apart from the readonly injected services, the class holds
 * no state, so the two overloads can be called in any order.
 */
using System;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.Algo3i.Contracts.Services;
using QuareVel.Algo3I.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.CommentManagement.Model;
using QuareVel.DataExchange.Contracts.Services.DataExchangeResultSets;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.Dto.PatientManagement;

namespace QuareVel.Algo3i.Services
{
    /// <summary>
    /// Turns device flash data into data-exchange entities, and also rebuilds a single stored test
    /// from its raw bytes for detail display.
    /// </summary>
    internal class Algo3IDeserializeDeviceRawDataService : IAlgo3IDeserializeDeviceRawDataService, IDeserializeTestDetailDataService
    {
        /// <summary>
        /// Used by both overloads: GetAll splits a full device buffer into entries, and GetOne
        /// reads a single test entry.
        /// </summary>
        private readonly IAlgo3IFlashDataReaderService<PatientStruct> _flashReaderService;
        
        /// <summary>
        /// Patient, test and comment converters each map one flash entry to one entity; the bulk
        /// path null-checks every result before adding it.
        /// </summary>
        private readonly IAlgo3IConvertDataService<DtoPatientInformation> _dtoPatientConverterService;
        
        private readonly IAlgo3IConvertDataService<AudiologyTestInformation> _audiologyTestInformationConvertService;
        
        private readonly IAlgo3IConvertDataService<FreeTextComment> _freeTextCommentConvertService;
        
        /// <summary>
        /// Called once at the start of each bulk deserialization to obtain the set that collects
        /// that call's entities.
        /// </summary>
        private readonly ICreateDataExchangeResultSetService _createDataExchangeResultSetService;
        
        /// <summary>
        /// All five dependencies are required, so a container that cannot supply one fails here
        /// rather than on first use.
        /// </summary>
        public Algo3IDeserializeDeviceRawDataService(IAlgo3IFlashDataReaderService<PatientStruct> flashReaderService,
                                                     IAlgo3IConvertDataService<DtoPatientInformation> dtoPatientConverterService,
                                                     IAlgo3IConvertDataService<AudiologyTestInformation> audiologyTestInformationConvertService,
                                                     IAlgo3IConvertDataService<FreeTextComment> freeTextCommentConvertService,
                                                     ICreateDataExchangeResultSetService createDataExchangeResultSetService)
        {
            // A null argument throws ArgumentNullException naming that parameter.
            _flashReaderService = flashReaderService ?? throw new ArgumentNullException(nameof(flashReaderService));
            
            _dtoPatientConverterService = dtoPatientConverterService ?? throw new ArgumentNullException(nameof(dtoPatientConverterService));
            _audiologyTestInformationConvertService = audiologyTestInformationConvertService ?? throw new ArgumentNullException(nameof(audiologyTestInformationConvertService));
            _freeTextCommentConvertService = freeTextCommentConvertService ?? throw new ArgumentNullException(nameof(freeTextCommentConvertService));
            
            _createDataExchangeResultSetService = createDataExchangeResultSetService ?? throw new ArgumentNullException(nameof(createDataExchangeResultSetService));
        }

        /// <summary>
        /// Each flash entry may yield a patient, a test and a comment; any converter returning null
        /// just leaves that entity out, so an entry can contribute zero to three entities. No input
        /// entries gives an empty result set.
        /// </summary>
        public IDataExchangeResultSet Deserialize(byte[] deviceRawData)
        {
            // The set is created before any reading, so a buffer that yields no entries still
            // returns a set, just an empty one.
            var result = _createDataExchangeResultSetService.Create();
            
            // How the bytes are cut into entries is decided entirely by the reader; this method
            // only walks what it returns.
            var entries = _flashReaderService.GetAll(deviceRawData);
            // Entities are added in entry order and, within each entry, as patient, then test,
            // then comment.
            foreach (var dataEntry in entries)
            {
                // Each converter receives the same raw entry and never sees another converter's
                // output, so the three conversions are independent.
                var dtoPatientInformation = _dtoPatientConverterService.Get(dataEntry);
                if (dtoPatientInformation != null)
                {
                    result.AddEntity(dtoPatientInformation);
                }
                
                // A null here drops only the test; the patient already added from this entry stays
                // in the set.
                var audiologyTestEntity = _audiologyTestInformationConvertService.Get(dataEntry);
                if (audiologyTestEntity != null)
                {
                    result.AddEntity(audiologyTestEntity);
                }

                // The comment is checked last, so an entry can add a patient and a test without
                // adding a comment.
                var commentEntity = _freeTextCommentConvertService.Get(dataEntry);
                if (commentEntity != null)
                {
                    result.AddEntity(commentEntity);
                }
            }
            
            // Only the set created at the start of this call is returned; nothing is cached
            // between calls.
            return result;
        }

        /// <summary>
        /// testRawDataType and testRawDataSerializerConfigurationId are not used; the bytes alone
        /// decide the result.
        /// </summary>
        public ITestInformation Deserialize(byte[] testRawData, int? testRawDataType, Guid? testRawDataSerializerConfigurationId)
        {
            // The result is used without a null check, so GetOne must return a value for these
            // bytes or the next statement throws.
            var screeningDetails = _flashReaderService.GetOne(testRawData);

            // Duration is scaled by 1000, for example 45 becomes 45000, so it is stored in a unit
            // a thousand times finer than the device value.
            var result = new Algo3IAbrTestInformation
            {
                Id = screeningDetails.TestId,
                TestTimeStamp = screeningDetails.DateAndTimeOfScreen,
                Ear = MapEar(screeningDetails.ScreeningEar),
                Duration = screeningDetails.ScreeningDuration * 1000,
                UserSaved = screeningDetails.UserSaved,
                LimitInputEntry = screeningDetails.LimitInputEntry,
                DeviceId = screeningDetails.DeviceId,
                SequenceTestNumber = screeningDetails.SequenceTestNumber,
                UserId = screeningDetails.UserId,
                CodeVersion = screeningDetails.CodeVersion,
                ScreeningLevel = screeningDetails.ScreeningLevel,
                ScreeningOrder = screeningDetails.ScreeningOrder == null ? null : (int?)screeningDetails.ScreeningOrder,
                PercentAmbient = screeningDetails.PercentAmbient,
                PercentMyogenic = screeningDetails.PercentMyogenic,
                
                ResultRight = MapResult(screeningDetails.ResultRight),
                RightEarAbrResultNSweep = screeningDetails.RightEarAbrResultNSweep,
                RightEarAbrResultLr = screeningDetails.RightEarAbrResultLr,
                RightEarAbrResultShift = screeningDetails.RightEarAbrResultShift,
                RightEarAbrResultBinoRan = screeningDetails.RightEarAbrResultBinoRan,
                RightEarAbrResultAbrSum = screeningDetails.RightEarAbrResultAbrSum,
                RightEarAbrResultLrValue = screeningDetails.RightEarAbrResultLrValue,
                RightEarAbrResultLrCount = screeningDetails.RightEarAbrResultLrCount,
                
                ResultLeft = MapResult(screeningDetails.ResultLeft),
                LeftEarAbrResultNSweep = screeningDetails.LeftEarAbrResultNSweep,
                LeftEarAbrResultLr = screeningDetails.LeftEarAbrResultLr,
                LeftEarAbrResultShift = screeningDetails.LeftEarAbrResultShift,
                LeftEarAbrResultBinoRan = screeningDetails.LeftEarAbrResultBinoRan,
                LeftEarAbrResultAbrSum = screeningDetails.LeftEarAbrResultAbrSum,
                LeftEarAbrResultLrValue = screeningDetails.LeftEarAbrResultLrValue,
                LeftEarAbrResultLrCount = screeningDetails.LeftEarAbrResultLrCount
            };
            
            // The two mapping functions below are local functions, so they can be called from the
            // initializer above even though they are declared after this return.
            return result;
            
            // A null ear, or any value outside the three known ones, maps to null.
            Algo3IDeviceEarCode? MapEar(ScreeningEar? ear)
            {
                // A null ear matches none of the case labels and falls through to default.
                switch (ear)
                {
                    case ScreeningEar.Both:
                        // For example, ScreeningEar.Both becomes BothEars, and the other two cases
                        // map left to LeftEar and right to RightEar.
                        return Algo3IDeviceEarCode.BothEars;
                    
                    case ScreeningEar.Left:
                        return Algo3IDeviceEarCode.LeftEar;
                    
                    case ScreeningEar.Right:
                        return Algo3IDeviceEarCode.RightEar;
                    
                    // An unrecognized enum value, such as an integer cast with no named member,
                    // also lands here.
                    default:
                        // A null ear code means the result leaves the ear unset rather than
                        // guessing one.
                        return null;
                }
            }
            
            // Refer, Incomplete and Pass map to the device result codes; null stays null.
            Algo3ITestDetailResult? MapResult(ScreeningResult? result)
            {
                // Apart from null, any value outside the three named cases also reaches default
                // and maps to null.
                switch (result)
                {
                    case ScreeningResult.Refer:
                        // Refer becomes Referred.
                        return Algo3ITestDetailResult.Referred;
                    
                    case ScreeningResult.Incomplete:
                        // Incomplete becomes Unclear, not a separate incomplete code, so the
                        // detail view shows unfinished screenings as unclear.
                        return Algo3ITestDetailResult.Unclear;
                    
                    case ScreeningResult.Pass:
                        // Pass keeps the same name on both sides.
                        return Algo3ITestDetailResult.Pass;
                    
                    default:
                        // Both ResultRight and ResultLeft go through this mapping, so an unknown
                        // result for one ear leaves only that ear's result empty.
                        return null;
                }
            }
        }
    }
}
