/*
 * Gathers fixed numeric codes for device records, age groups, modes, patient fields, tracking
 * states, software kinds and document states into one int enum. Members are grouped by their name
 * prefix.
 */
namespace QuareVel.InstrumentManagement.Model
{
    public enum DefaultDataValues
    {
        Sync = 50115,
        TransmissionHeaderSignal = 9320,
        /// <summary>
        /// A record's validity is tested by ANDing with the 0xF0 mask. 0xFFF0 &amp; 0xF0 and 0xFFFF
        /// &amp; 0xF0 both give 0xF0, while 0xFF00 &amp; 0xF0 gives 0.
        /// </summary>
        RecordIsValidMask = 0xF0,
        RecordIsValidAndTransferred = 0xFFF0,
        RecordIsValidAndNotTransferred = 0xFFFF,
        RecordIsInvalid = 0xFF00,

        /// <summary>
        /// Many groups reuse small values. AgeGroupNewBorn, DpoaeModeInvalid,
        /// PatientTypeLocalPatient, BooleanIsFalse and No are all 0, so the number alone does not
        /// say which group it came from.
        /// </summary>
        AgeGroupNewBorn =  0,
        AgeGroupChild1 =  1,
        AgeGroupChild2 =  2,
        AgeGroupChild3 =  3,
        AgeGroupAdult =  4,  

        DpoaeModeInvalid = 0,
        DpoaeModeDpThreshold = 1,
        DpoaeModeDpDiag = 2,
        DpoaeModeHires = 3,
        DpoaeModeDpQuick = 4,
        
        DeviceStatusFlashRuntimeError = 1,
        DeviceStatusIncompleteConfiguration = 2,

        /// <summary>
        /// The both-sides codes are ORs of the single sides: 7 | 112 = 119 and 5 | 80 = 85.
        /// </summary>
        Type1077LeftEar =  7,
        Type1077RightEar =  112,
        Type1077BothEars =  119,
        Type1077LeftLoudspeaker =  5,
        Type1077RightLoudspeaker =  80,
        Type1077BothLoudspeakers =  85,
        Type1077BothEarsObsolete = 28791,

        ScreeningPass = 13175,
        ScreeningRefer = 30583,
        
        /// <summary>
        /// These share values with ScreeningPass (13175) and ScreeningRefer (30583), so ToString or
        /// GetName on such a value may return either name.
        /// </summary>
        DiagnosticValidResponse = 13175,
        DiagnosticInvalidResponse = 30583,
        
        NicuStatusYes = 19969,
        NicuStatusNo = 19970,

        ConsentStateScreening = 17154,
        ConsentStateFull = 17153,

        PatientProtocolWellBaby = 20481,
        PatientProtocolNicuBaby = 20482,

        GenderMale = 18177,
        GenderFemale = 18178,
        GenderIndeterminate = 18179,

        ScreeningConsentYes = 1,
        ScreeningConsentNo = 2,
        
        PatientTypeLocalPatient = 0,
        PatientTypeTrackingPatient = 1,

        BooleanIsTrue = 1,
        BooleanIsFalse = 0,

        Yes = 1,
        No = 0,

        CategoryBasicScreening = 0,
        CategoryEnhancedScreening = 1,

        CalibrationOk = 4099,
        CalibrationSkipped = 4104,

        TrackingAttendanceAttended = 53761,
        TrackingAttendanceNotAttended = 53762,
        TrackingAttendanceCancelled = 53763,

        /// <summary>
        /// The reassessment codes run consecutively from 53777 to 53785, and then Referred jumps to
        /// 53796.
        /// </summary>
        TrackingReassessmentNone = 53777,
        TrackingReassessment14Days = 53778,
        TrackingReassessment1Month = 53779,
        TrackingReassessment2Month = 53780,
        TrackingReassessment3Month = 53781,
        TrackingReassessment4Month = 53782,
        TrackingReassessment6Month = 53783,
        TrackingReassessment9Month = 53784,
        TrackingReassessment1Year = 53785,
        TrackingReassessmentReferred = 53796,

        TrackingConsentNoTracking = 21507,
        TrackingConsentSimpleTracking = 21506,
        TrackingConsentFullTracking = 21505,

        TrackingResultInClarification = 53793,
        TrackingResultNoHearingLoss = 53795,
        TrackingResultDiagnosis = 53797,

        PcSoftwareMira = 0x1,
        PcSoftwareServiceTool = 0x2,
        PcSoftwarePathTrack = 0x3,
        PcSoftwareWirelessModem = 0x4,
        PcSoftwareNora = 0x5,
        PcSoftwareBioLink = 0x6,
        PcSoftwareAlgoLink = 0x7,
        PcSoftwareQLink = 0x8,

        UserTrackingFlag = 1 << 0,

        DeviceInLoginScreen = 32839,
        DeviceInMeasuringMode = 32838,

        PathTrackWirelessDeviceYes = 1,

        /// <summary>
        /// This name differs from PcSoftwareBioLink only by letter case; both resolve to 6.
        /// </summary>
        PcSoftwareBiolink = 0x6,

        /// <summary>
        /// The document states are consecutive: None is 268431360, and each later state adds 1, up
        /// to Received at 268431363.
        /// </summary>
        DocumentStatusNone = 268431360,
        DocumentStatusDraft = 268431361, 
        DocumentStatusSent = 268431362,
        DocumentStatusReceived = 268431363
    }
}
