/*
 * Lays out one screening record as a mutable struct with public fields. It holds patient identity
 * and comments, the raw record bytes with a length, device and user fields, and screening
 * settings. A right-ear block and a left-ear block of ABR values follow, and three small enums
 * complete the file. The per-ear fields match those of Algo3IAbrTestInformation, but here the
 * results use ScreeningResult and both LR values are plain ints.
 */
namespace QuareVel.Algo3I.Contracts.Model
{
    /// <summary>
    /// As a struct it is copied on assignment, but RawData and the per-ear arrays are references,
    /// so every copy shares them and a change made through one copy shows in the others.
    /// </summary>
    public struct PatientStruct
    {
        public Guid PatientId;
        public Guid TestId;
        public Guid CommentId;
        public byte[] RawData;
        public int RecordLength;
        public int UserSaved;
        public byte LimitInputEntry;
        public int DeviceId;
        public int SequenceTestNumber;
        public string UserId;
        public string MedRecNumber;
        public string LastName;
        public string FirstName;
        public string Comments;
        public string CodeVersion;
        public DateTime? DateOfBirth;
        public DateTime DateAndTimeOfScreen;
        public int ScreeningMethod;
        public int? ScreeningLevel;
        /// <summary>
        /// Both enums are nullable, so default(PatientStruct) leaves them null rather than Both or
        /// Sequential, which are their 0 values.
        /// </summary>
        public ScreeningEar? ScreeningEar;
        public ScreeningOrder? ScreeningOrder;
        public int ScreeningDuration;
        public int PercentAmbient;
        public int PercentMyogenic;

        #region rechts

        /// <summary>
        /// In a default struct ResultRight is null, which differs from Incomplete (0); ResultLeft
        /// behaves the same.
        /// </summary>
        public ScreeningResult? ResultRight;
        public int RightEarAbrResultNSweep;
        public int RightEarAbrResultLr;
        public int RightEarAbrResultShift;
        public int[] RightEarAbrResultBinoRan;
        public int[] RightEarAbrResultAbrSum;
        public int[] RightEarAbrResultLrValue;
        public int RightEarAbrResultLrCount;

        #endregion

        #region links

        public ScreeningResult? ResultLeft;
        public int LeftEarAbrResultNSweep;
        public int LeftEarAbrResultLr;
        public int LeftEarAbrResultShift;
        public int[] LeftEarAbrResultBinoRan;
        public int[] LeftEarAbrResultAbrSum;
        public int[] LeftEarAbrResultLrValue;
        public int LeftEarAbrResultLrCount;

        #endregion
    }

    public enum ScreeningEar {
        Both = 0,
        Left = 1,
        Right = 2,
    }

    public enum ScreeningOrder {
        Sequential = 0,
        Simultaneous = 1,
        LeftOnly = 2,
        RightOnly = 3,
    }

    public enum ScreeningResult {
        Incomplete = 0,
        Pass = 1,
        Refer = 2,
    }
}
