using QuareVel.DataExchange.Audble.Contracts.Services.Initialization;
using QuareVel.DataExchange.Audble.Model.Version2_0;

namespace QuareVel.DataExchange.Audble.Services.Converter.Initialization.Tests
{
    internal class TestModelTypeCreationService : ICreateTestModelType
    {
        /// <summary>
        /// Builds a blank test record with every string set to empty and every date set to default.
        /// UniqueId is the all-zero Guid text, unlike the patient extension creators, which
        /// generate a fresh Guid per call.
        /// </summary>
        public TestModelType Create()
        {
            // The version is fixed at 2 here, while every patient and extension creator in this
            // module uses 1. Callers are expected to overwrite the placeholder UniqueId and the
            // default dates before the record is exported.
            return new TestModelType
            {
                version = 2,
                UniqueId = $"{Guid.Empty}",
                // NOTE: This is not a string but a class object; you can be assured that new data doesn't need to be added to the fields
                TestType = new ProtocolType(),
                TestDateTime = default,
                EarType = new EarType(),
                Left_Result = new LeftTestResultType(),
                Right_Result = new RightTestResultType(),
                Duration = string.Empty,
                Pediatrician = string.Empty,
                Medication = string.Empty,
                Physician = string.Empty,
                Examiner = string.Empty,
                Reason = string.Empty,
                ReferredBy = string.Empty,
                TestFacility = string.Empty,
                Comment = string.Empty,
                Other = string.Empty,
                Conclusion = string.Empty,
                Recommendation = string.Empty,
                Interpretation = string.Empty,
                TestInfo = string.Empty,
                Location = string.Empty,
                // NOTE: This is not a string but a class object; you can be assured that new data doesn't need to be added to the fields
                LocationType = new LocationTypeType(),
                HourOffset = string.Empty,
                MinuteOffset = string.Empty,
                TestGroup = string.Empty,
                // NOTE: This is not a string but a class object; you can be assured that new data doesn't need to be added to the fields
                ExamType = new ExamType(),
                ImportUser = string.Empty,
                ImportDate = default,
                DeviceSerialNumber = string.Empty,
                ProbeSerialNumber = string.Empty,
                CollectingDevice = string.Empty,
                TransportSystem = string.Empty,
                UserText1 = string.Empty,
                UserText2 = string.Empty,
                UserText3 = string.Empty,
                UserText4 = string.Empty,
                UserText5 = string.Empty,
                UserDate1 = default,
                UserDate2 = default,
                UserDate3 = default,
                UserDate4 = default,
                UserDate5 = default,
                UserMemo1 = string.Empty,
                UserMemo2 = string.Empty,
                UserMemo3 = string.Empty,
                UserMemo4 = string.Empty,
                UserMemo5 = string.Empty,
                UserLogical1 = false,
                UserLogical2 = false,
                UserLogical3 = false,
                UserLogical4 = false,
                UserLogical5 = false,
                Audiologist = string.Empty
            };
        }
    }
}
