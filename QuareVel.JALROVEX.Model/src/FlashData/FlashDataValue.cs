/*
 * Holds code values for flash data plus a flags enum for reporting how a record failed validation.
 * FlashDataValue packs unrelated code sets into one int enum, so a number can recur across groups
 * (0x0001 alone names six members), and ToString or Enum.GetName on such a value may return any of
 * them. Compare a field only with members of its own group. FlashDataRecordValidationResult is a
 * ushort bit set, so several failures can be reported together.
 */
using System;
using System.Linq;

namespace QuareVel.JALROVEX.Model.FlashData
{
    public enum FlashDataValue : int
    {
        #region Structure

        /// <summary>
        /// Both bytes of 0xC3C3 are equal, so it reads the same in either byte order.
        /// </summary>
        Sync                                  = 0xC3C3, // Sync value to determine correct start of record
        TransmissionHeaderSignal              = 0x2468, // Value to indicate start of transmission such as from AccuScreenBrowser to PC

        #endregion

        #region Record Valid Flag Value

        RecordIsValidMask                     = 0x00F0, // RecordIsValid is not stored in histories earlier than History 7 (version 2.33). It does not exist in History 2-6 therefore the marker value is stored outside the record.

        /// <summary>
        /// With RecordIsValidMask, 0xFFF0 &amp; 0x00F0 and 0xFFFF &amp; 0x00F0 both give 0x00F0,
        /// while 0xFF00 &amp; 0x00F0 gives 0; the two valid values differ only in the low nibble.
        /// </summary>
        RecordIsValidAndTransferred           = 0xFFF0,
        RecordIsValidAndNotTransferred        = 0xFFFF,
        RecordIsInvalid                       = 0xFF00,

        #endregion

        #region Age Group

        AgeGroupNewBorn                       = 0x0000,
        AgeGroupChild1                        = 0x0001,
        AgeGroupChild2                        = 0x0002,
        AgeGroupChild3                        = 0x0003,
        AgeGroupAdult                         = 0x0004,

        #endregion

        #region DPOAE Mode

        DpoaeModeInvalid                      = 0x0000,
        DpoaeModeDpThreshold                  = 0x0001,
        DpoaeModeDpDiag                       = 0x0002,
        DpoaeModeHires                        = 0x0003,
        DpoaeModeDpQuick                      = 0x0004,

        #endregion

        #region History 5

        #region Device Status

        // A bit field indicating device status
        DeviceStatusFlashRuntimeError         = 0x0001,
        /// <summary>
        /// Each status flag is a separate bit, so a status word of 0x0003 carries both.
        /// </summary>
        DeviceStatusIncompleteConfiguration   = 0x0002,

        #endregion

        #endregion

        #region History 9

        #region Stimulation Source Mode

        /// <summary>
        /// The right-side value is the left-side one shifted up four bits, and the both-sides value
        /// is their OR: 0x0007 | 0x0070 = 0x0077, and for loudspeakers 0x0005 | 0x0050 = 0x0055.
        /// </summary>
        Type1077LeftEar                       = 0x0007,
        Type1077RightEar                      = 0x0070,
        Type1077BothEars                      = 0x0077,

        Type1077LeftLoudspeaker               = 0x0005,
        Type1077RightLoudspeaker              = 0x0050,
        Type1077BothLoudspeakers              = 0x0055,

        #region Obsolete Values

        /// <summary>
        /// 0x7077 has the extra bits 0x7000 on top of 0x0077, so an exact comparison with
        /// Type1077BothEars does not match it.
        /// </summary>
        Type1077BothEarsObsolete              = 0x7077,

        #endregion Obsolete Values

        #endregion Stimulation Source Mode

        #endregion 

        #region History 10

        #region Pass/Refer

        /// <summary>
        /// Pass and Refer share their numbers with DiagnosticValidResponse and
        /// DiagnosticInvalidResponse, so the stored value alone cannot tell a screening result from
        /// a diagnostic one.
        /// </summary>
        ScreeningPass                         = 0x3377,
        ScreeningRefer                        = 0x7777,

        DiagnosticValidResponse               = 0x3377,
        DiagnosticInvalidResponse             = 0x7777,

        #endregion Pass/Refer

        #region NICU status

        /// <summary>
        /// NICU status, consent state and gender each keep one high byte for the group and number
        /// their members in the low byte.
        /// </summary>
        NicuStatusYes                         = 0x4E01,
        NicuStatusNo                          = 0x4E02,

        #endregion

        #region Consent State

        ConsentStateScreening                 = 0x4302,
        ConsentStateFull                      = 0x4301,

        #endregion

        #region Gender

        GenderMale                            = 0x4701,
        GenderFemale                          = 0x4702,
        GenderIndeterminate                   = 0x4703,

        #endregion

        #region Screening consent

        ScreeningConsentYes                   = 0x0001,
        ScreeningConsentNo                    = 0x0002,

        #endregion

        #region Patient type
 
        PatientTypeLocalPatient               = 0x0000,
        PatientTypeTrackingPatient            = 0x0001,

        #endregion

        #region Calibration state

        CalibrationOk                         = 0x1003,
        CalibrationSkipped                    = 0x1008,

        #endregion

        #region Tracking Important Data Structure Entries

        #region Tracking attendance initial check

        TrackingAttendanceAttended            = 0xD201,
        TrackingAttendanceNotAttended         = 0xD202,
        TrackingAttendanceCancelled           = 0xD203,

        #endregion Tracking attendance initial check

        #region Tracking reassessment

        /// <summary>
        /// Reassessment codes 0xD211 to 0xD219 are consecutive, but Referred is 0xD224, which falls
        /// between the tracking result codes 0xD223 and 0xD225.
        /// </summary>
        TrackingReassessmentNone              = 0xD211,
        TrackingReassessment14Days            = 0xD212,
        TrackingReassessment1Month            = 0xD213,
        TrackingReassessment2Month            = 0xD214,
        TrackingReassessment3Month            = 0xD215,
        TrackingReassessment4Month            = 0xD216,
        TrackingReassessment6Month            = 0xD217,
        TrackingReassessment9Month            = 0xD218,
        TrackingReassessment1Year             = 0xD219,
        TrackingReassessmentReferred          = 0xD224,

        #endregion Tracking reassessment

        #region Tracking consent by parents

        /// <summary>
        /// These codes count down from no tracking at 0x5403 to full tracking at 0x5401.
        /// </summary>
        TrackingConsentNoTracking             = 0x5403,
        TrackingConsentSimpleTracking         = 0x5402,
        TrackingConsentFullTracking           = 0x5401,

        #endregion Tracking consent by parents

        #region Tracking result

        TrackingResultInClarification         = 0xD221,
        TrackingResultNoHearingLoss           = 0xD223,
        TrackingResultDiagnosis               = 0xD225,

        #endregion Tracking result 

        #endregion Tracking Important Data Structure Entries

        #region User Tracking Flag

        UserTrackingFlag                      = 0x0001,

        #endregion

        #region Device state

        DeviceInLoginScreen                   = 0x8047,
        DeviceInMeasuringMode                 = 0x8046,

        #endregion

        #region Power state
        /// <summary>
        /// Power states are 1 to 3 and fit in one byte.
        /// </summary>
        PowerStateCharging                    = 0x01,
        PowerStateBattery                     = 0x02,
        PowerStateMains                       = 0x03,
        #endregion
        #endregion 
    }

    /// <summary>
    /// Each member after Unknown is a single bit, so failures combine with |; a size mismatch
    /// together with a bad sync value gives 0x0003.
    /// </summary>
    [Flags]
    public enum FlashDataRecordValidationResult : ushort
    {
        /// <summary>
        /// As zero, Unknown sets no bit, and HasFlag(Unknown) is true for any value, so test for it
        /// with equality.
        /// </summary>
        Unknown                          = 0x0000,
        RecordSizeMismatch               = 0x0001,
        InvalidRecordSyncValue           = 0x0002,
        FlashMarkRecordIsValidMask       = 0x0004, // History 5-6 Only
        FlashMarkRecordIsInvalid         = 0x0008, // History 5-6 Only
        FlashMarkRecordIsValidAndTransferred   = 0x0010, // History 7 Only
        FlashMarkRecordIsValidAndNotTransferred = 0x0020, // History 7 Only
        FlashRecordHasFieldSizeMismatches     = 0x0040,
    }
}
