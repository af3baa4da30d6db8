/*
 * Holds one ABR screening record and exposes it through the generic test, patient, user, site,
 * serial, entity and binaural-result interfaces. The class attribute binds the record to one
 * data-exchange system. Each DataExchangeColumn attribute fixes the wire type, maximum length or
 * mandatory flag of a device field, grouped into shared, right-ear and left-ear blocks. One static
 * signature acts as test type, detail type and exchange entity signature. The binaural result
 * properties read and write the same storage as the per-ear result columns.
 */
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;
using QuareVel.InstrumentManagement.Contracts.Model;
using QuareVel.PatientManagement.Contracts.Model;
using QuareVel.SiteManagement.Contracts.Model;
using QuareVel.UserManagement.Contracts.Model;
using QuareVel.Algo3I.Contracts.Services;

namespace QuareVel.Algo3I.Contracts.Model;

/// <summary>
/// Only properties that carry a DataExchangeColumn attribute describe device fields of this record;
/// the IDs, time stamp, duration, site and audit properties carry none.
/// </summary>
[DataExchangeRecord(DataExchangeSystem.ZalrorioAlgo3IInstrument)]
public class Algo3IAbrTestInformation : ITestInformation, IProvideOptionalPatientReference, IProvideOptionalUserReference,
    IProvideOptionalUserName, IProvideOptionalSiteFacilityInformation, IProvideSerialInformation, IProvideEntityWithId,
    ISupportBinauralTestResultTestInformation
{

    /// <summary>
    /// One static Guid identifies this record everywhere: DetailTestTypeSignature and
    /// DataExchangeEntitySignature both return it, so changing it here changes the record's test
    /// type and its exchange entity together.
    /// </summary>
    public static Guid TestTypeSignature => Signatures.TestAlgo3iAbrScreening;

    public Guid AudiologyTestId { get; set; }

    public Guid DetailTestTypeSignature => TestTypeSignature;

    public Guid? BinauralTestInformationId { get; set; }

    public DateTime? TestTimeStamp { get; set; }

    public int? Duration { get; set; }
    
    public string TestName { get; set; }

    /// <summary>
    /// Always reports the quick ABR test type, like the other Algo3i ABR record; the signature tells them apart.
    /// </summary>
    public TestType TestType => TestType.AbrQuick;

    /// <summary>
    /// The explicit ITestInformation.Ear below casts this enum straight to the kernel enum, and an
    /// enum-to-enum cast in C# does no checking, so any stored number, matched or not, passes
    /// through unchanged.
    /// </summary>
    public Algo3IDeviceEarCode? Ear { get; set; }

    /// <summary>The kernel names the ear with its own enum of the same values.</summary>
    QuareVel.AudiologyTestManagement.Model.DeviceEarCode? ITestInformation.Ear => (QuareVel.AudiologyTestManagement.Model.DeviceEarCode?)Ear;

    public Guid DataExchangeEntitySignature => TestTypeSignature;
    
    public int? FirmwareVersion { get; set; }

    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.Int32)]
    public int UserSaved { get; set; }

    /// <summary>
    /// Held in a byte and exchanged as UInt8, so the value is limited to 0 through 255.
    /// </summary>
    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.UInt8)]
    public byte LimitInputEntry { get; set; }

    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.Int32)]
    public int DeviceId { get; set; }

    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.Int32)]
    public int SequenceTestNumber { get; set; }

    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.String, MaxLength = 12)]
    public string UserId { get; set; }

    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.String, MaxLength = 8)]
    public string CodeVersion { get; set; }

    /// <summary>
    /// Nullable and not mandatory, so a record may arrive without a screening level; ScreeningOrder
    /// below follows the same rule.
    /// </summary>
    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.Int32, IsMandatory = false)]
    public int? ScreeningLevel { get; set; }

    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.Int32, IsMandatory = false)]
    public int? ScreeningOrder { get; set; }

    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.Int32)]
    public int PercentAmbient { get; set; }

    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.Int32)]
    public int PercentMyogenic { get; set; }

    // ------------------------ rechts

    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.Int32)]
    public Algo3ITestDetailResult? ResultRight { get; set; }

    /// <summary>
    /// ResultRight above is exchanged as Int32, so its enum travels as its number, for example Pass
    /// as 13175; the right-ear columns from here to RightEarAbrResultLrCount mirror the left-ear
    /// block field for field.
    /// </summary>
    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.Int32)]
    public int RightEarAbrResultNSweep { get; set; }

    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.Int32)]
    public int? RightEarAbrResultLr { get; set; }

    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.Int32)]
    public int RightEarAbrResultShift { get; set; }

    /// <summary>
    /// BinoRan and AbrSum are capped at 100 entries and LrValue at 30; nothing in the class
    /// initializes these arrays, so they stay null until assigned.
    /// </summary>
    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.Int32Array, MaxLength = 100)]
    public int[] RightEarAbrResultBinoRan { get; set; }

    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.Int32Array, MaxLength = 100)]
    public int[] RightEarAbrResultAbrSum { get; set; }

    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.Int32Array, MaxLength = 30)]
    public int[] RightEarAbrResultLrValue { get; set; }

    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.Int32)]
    public int RightEarAbrResultLrCount { get; set; }

    // ------------------------ links

    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.Int32, IsMandatory = false)]
    public Algo3ITestDetailResult? ResultLeft { get; set; }

    /// <summary>
    /// In the left-ear block, ResultLeft and LeftEarAbrResultLr are marked IsMandatory = false,
    /// while their right-ear counterparts carry no such flag.
    /// </summary>
    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.Int32)]
    public int LeftEarAbrResultNSweep { get; set; }

    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.Int32, IsMandatory = false)]
    public int? LeftEarAbrResultLr { get; set; }

    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.Int32)]
    public int LeftEarAbrResultShift { get; set; }

    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.Int32Array, MaxLength = 100)]
    public int[] LeftEarAbrResultBinoRan { get; set; }

    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.Int32Array, MaxLength = 100)]
    public int[] LeftEarAbrResultAbrSum { get; set; }

    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.Int32Array, MaxLength = 30)]
    public int[] LeftEarAbrResultLrValue { get; set; }

    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.Int32)]
    public int LeftEarAbrResultLrCount { get; set; }

    // -------------------------

    public Algo3ITestDetailResult? LeftEarTestResult
    {
        // No field of its own: reading or writing LeftEarTestResult goes straight to ResultLeft,
        // so the binaural interface always sees the exchanged column value.
        get => ResultLeft;
        set => ResultLeft = value;
    }

    public Algo3ITestDetailResult? RightEarTestResult
    {
        // Same aliasing for the right ear, so RightEarTestResult and ResultRight are always the
        // same value.
        get => ResultRight;
        set => ResultRight = value;
    }

    public Guid? PatientId { get; }
    public Guid? UserAccountId { get; }
    public string UserName { get; }

    public Guid? FacilityId { get; set; }
    public Guid? LocationId { get; set; }

    public string Serial { get; set; }

    public Guid Id { get; set; }

    public DateTime Created { get; set; }
    public DateTime Modified { get; set; }
}
