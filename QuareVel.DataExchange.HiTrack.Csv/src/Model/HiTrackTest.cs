/*
 * Maps one HiTrack record to typed properties through DataExchange attributes. Each property names
 * its column identifier and maximum length, and some also set an export format, an import format
 * or an explicit order number. The record holds child identity and birth data, and per-ear OAE and
 * ABR results with their dates and user codes. It also holds mother and alternate-contact details,
 * single-character risk flags and notes. Dates and times are nullable DateTime, birth weight and
 * gestational age are nullable int, and every other column is a string.
 */
#region Using Directives

using System;

using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;

#endregion

namespace QuareVel.DataExchange.HiTrack.Csv.Model;

/// <summary>
/// The record attribute ties the class to DataExchangeSystem.HiTrack, and every property below
/// carries a DataExchangeColumn attribute.
/// </summary>
[DataExchangeRecord(DataExchangeSystem.HiTrack)]
public class HiTrackTest
{
    [DataExchangeColumn(Identifier = "CMID", MaxLength = 15)]
    public string MedicalNumber { get; set; }

    [DataExchangeColumn(Identifier = "CLAST", MaxLength = 20)]
    public string Lastname { get; set; }

    [DataExchangeColumn(Identifier = "CFIRST", MaxLength = 15)]
    public string Firstname { get; set; }

    [DataExchangeColumn(Identifier = "SEX", MaxLength = 1)]
    public string Gender { get; set; }

    /// <summary>
    /// The export format writes year, month and day as eight digits with no separators, which
    /// matches MaxLength 8; the import format reads the same shape.
    /// </summary>
    [DataExchangeColumn(Identifier = "CDOB", MaxLength = 8, ExportFormat = "{0:yyyyMMdd}", ImportFormat = "yyyyMMdd")]
    public DateTime? DateOfBirth { get; set; }

    /// <summary>
    /// HH:mm writes 24-hour hours and minutes with a colon, exactly five characters, which matches
    /// MaxLength 5.
    /// </summary>
    [DataExchangeColumn(Identifier = "CTOB", MaxLength = 5, ExportFormat = "{0:HH:mm}")]
    public DateTime? TimeOfBirth { get; set; }

    [DataExchangeColumn(Identifier = "MULTI_CODE", MaxLength = 1)]
    public string MultipleBirthCode { get; set; }

    [DataExchangeColumn(Identifier = "RACE", MaxLength = 2)]
    public string Race { get; set; }

    /// <summary>
    /// This is the first property with an explicit OrderNumber; eight properties are declared
    /// before it.
    /// </summary>
    [DataExchangeColumn(Identifier = "STAGE", MaxLength = 1, OrderNumber = 10)]
    public string InOutPatient { get; set; }

    [DataExchangeColumn(Identifier = "HOSP_CODE", MaxLength = 3)]
    public string HospitalCode { get; set; }

    [DataExchangeColumn(Identifier = "SCRN_SITE", MaxLength = 3)]
    public string FacilityCode { get; set; }

    [DataExchangeColumn(Identifier = "TYPE", MaxLength = 1)]
    public string NurseryType { get; set; }

    [DataExchangeColumn(Identifier = "PE_ID", MaxLength = 4)]
    public string PediatricianId { get; set; }

    /// <summary>
    /// OrderNumber 18 follows 10 with four unnumbered properties between them. MaxLength 5 leaves
    /// room for weights up to 99999 written as plain digits.
    /// </summary>
    [DataExchangeColumn(Identifier = "BW_GRAMS", MaxLength = 5, OrderNumber = 18)]
    public int? BirthWeight { get; set; }

    [DataExchangeColumn(Identifier = "SCRN_TYPE", MaxLength = 1)]
    public string TestType { get; set; }

    [DataExchangeColumn(Identifier = "IRO", MaxLength = 1)]
    public string RightEarOaeResult { get; set; }

    /// <summary>
    /// This is a date-only format like the birth date, so the export format does not write any time
    /// of day held in the value.
    /// </summary>
    [DataExchangeColumn(Identifier = "IDRO", MaxLength = 8, ExportFormat = "{0:yyyyMMdd}", ImportFormat = "yyyyMMdd")]
    public DateTime? RightEarOaeTestTime { get; set; }

    /// <summary>
    /// User code columns are three characters wide, and the same width repeats on the left-ear and
    /// ABR user codes.
    /// </summary>
    [DataExchangeColumn(Identifier = "INITSCRNRO", MaxLength = 3, OrderNumber = 23)]
    public string RightEarOaeTestUserCode { get; set; }

    /// <summary>
    /// Only the OAE results carry an audiologist code column; the ABR columns have none.
    /// </summary>
    [DataExchangeColumn(Identifier = "INAUDOAE_R", MaxLength = 3)]
    public string RightEarOaeTestAudologistCode { get; set; }

    [DataExchangeColumn(Identifier = "ILO", MaxLength = 1)]
    public string LeftEarOaeResult { get; set; }

    [DataExchangeColumn(Identifier = "IDLO", MaxLength = 8, ExportFormat = "{0:yyyyMMdd}", ImportFormat = "yyyyMMdd")]
    public DateTime? LeftEarOaeTestTime { get; set; }

    [DataExchangeColumn(Identifier = "INITSCRNLO", MaxLength = 3, OrderNumber = 28)]
    public string LeftEarOaeTestUserCode { get; set; }

    [DataExchangeColumn(Identifier = "INAUDOAE_L", MaxLength = 3)]
    public string LeftEarOaeTestAudologistCode { get; set; }

    [DataExchangeColumn(Identifier = "IRA", MaxLength = 1)]
    public string RightEarAbrResult { get; set; }

    [DataExchangeColumn(Identifier = "IDRA", MaxLength = 8, ExportFormat = "{0:yyyyMMdd}", ImportFormat = "yyyyMMdd")]
    public DateTime? RightEarAbrTestResultTime { get; set; }

    [DataExchangeColumn(Identifier = "INITSCRNRA", MaxLength = 3, OrderNumber = 33)]
    public string RightEarAbrTestUserCode { get; set; }

    [DataExchangeColumn(Identifier = "ILA", MaxLength = 1)]
    public string LeftEarAbrResult { get; set; }

    [DataExchangeColumn(Identifier = "IDLA", MaxLength = 8, ExportFormat = "{0:yyyyMMdd}", ImportFormat = "yyyyMMdd")]
    public DateTime? LeftEarAbrTestResultTime { get; set; }

    [DataExchangeColumn(Identifier = "INITSCRNLA", MaxLength = 3, OrderNumber = 37)]
    public string LeftEarAbrTestUserCode { get; set; }

    /// <summary>
    /// OrderNumber 39 follows 37 on LeftEarAbrTestUserCode with no property between them.
    /// </summary>
    [DataExchangeColumn(Identifier = "MLAST", MaxLength = 20, OrderNumber = 39)]
    public string MotherLastName { get; set; }

    [DataExchangeColumn(Identifier = "MFIRST", MaxLength = 15)]
    public string MotherFirstName { get; set; }

    [DataExchangeColumn(Identifier = "MMAIDEN", MaxLength = 20, OrderNumber = 41)]
    public string MotherMaidenName { get; set; }

    /// <summary>
    /// The next numbered column, RegionUniqueIdNumber at 53, comes after eight unnumbered mother
    /// columns.
    /// </summary>
    [DataExchangeColumn(Identifier = "MIDNUM", MaxLength = 15, OrderNumber = 42)]
    public string MotherIdNumber { get; set; }

    [DataExchangeColumn(Identifier = "MADD", MaxLength = 30)]
    public string MotherAddress1 { get; set; }

    [DataExchangeColumn(Identifier = "MADD2", MaxLength = 30)]
    public string MotherAddress2 { get; set; }

    [DataExchangeColumn(Identifier = "MCTY_TOWN", MaxLength = 16)]
    public string MotherCityTown { get; set; }

    [DataExchangeColumn(Identifier = "MSTATE", MaxLength = 2)]
    public string MotherState { get; set; }

    [DataExchangeColumn(Identifier = "MZIP", MaxLength = 10)]
    public string MotherZip { get; set; }

    [DataExchangeColumn(Identifier = "M_PHONE", MaxLength = 13)]
    public string MotherPhone { get; set; }

    [DataExchangeColumn(Identifier = "M_LANG", MaxLength = 2)]
    public string MotherLanguageCode { get; set; }

    /// <summary>
    /// Uses the same eight-digit date format as the other date columns.
    /// </summary>
    [DataExchangeColumn(Identifier = "M_BIRTH", MaxLength = 8, ExportFormat = "{0:yyyyMMdd}", ImportFormat = "yyyyMMdd")]
    public DateTime? MotherDateOfBirth { get; set; }

    [DataExchangeColumn(Identifier = "TRKVAR3", MaxLength = 15, OrderNumber = 53)]
    public string RegionUniqueIdNumber { get; set; }

    /// <summary>
    /// Risk flags are one-character strings; OTHER below is the only risk column that allows longer
    /// text, up to 20 characters.
    /// </summary>
    [DataExchangeColumn(Identifier = "FX", MaxLength = 1)]
    public string RiskFactorFamilyHistory { get; set; }

    [DataExchangeColumn(Identifier = "BW", MaxLength = 1)]
    public string RiskFactorLowBirthWeight { get; set; }

    [DataExchangeColumn(Identifier = "ME", MaxLength = 1)]
    public string RiskFactorBacterialMeningitis { get; set; }

    [DataExchangeColumn(Identifier = "OD", MaxLength = 1)]
    public string RiskFactorOtotoxicMedication { get; set; }

    [DataExchangeColumn(Identifier = "HL", MaxLength = 1)]
    public string RiskFactorPhysicalFindings { get; set; }

    [DataExchangeColumn(Identifier = "HY", MaxLength = 1)]
    public string RiskFactorHyperbilirubinemia { get; set; }

    [DataExchangeColumn(Identifier = "CI", MaxLength = 1)]
    public string RiskFactorCongenitalInfection { get; set; }

    [DataExchangeColumn(Identifier = "CF", MaxLength = 1)]
    public string RiskFactorCranioFacialAnomalies { get; set; }

    [DataExchangeColumn(Identifier = "MV", MaxLength = 1)]
    public string RiskFactorMechanicalVentilation { get; set; }

    [DataExchangeColumn(Identifier = "AP", MaxLength = 1)]
    public string RiskFactorAbnormalApgarScores { get; set; }

    [DataExchangeColumn(Identifier = "OTHER", MaxLength = 20)]
    public string RiskFactorOther { get; set; }

    [DataExchangeColumn(Identifier = "ALTLAST", MaxLength = 20)]
    public string AlternateContactLastname { get; set; }

    [DataExchangeColumn(Identifier = "ALTFIRST", MaxLength = 15)]
    public string AlternateContactFirstname { get; set; }

    [DataExchangeColumn(Identifier = "ALTADD", MaxLength = 30)]
    public string AlternateContactAddress1 { get; set; }

    [DataExchangeColumn(Identifier = "ALTADD2", MaxLength = 30)]
    public string AlternateContactAddress2 { get; set; }

    [DataExchangeColumn(Identifier = "ALT_MCTY", MaxLength = 16)]
    public string AlternateContactCity { get; set; }

    [DataExchangeColumn(Identifier = "ALT_STATE", MaxLength = 2)]
    public string AlternateContactState { get; set; }

    [DataExchangeColumn(Identifier = "ALT_ZIP", MaxLength = 10)]
    public string AlternateContactZip { get; set; }

    [DataExchangeColumn(Identifier = "ALT_PHONE", MaxLength = 13)]
    public string AlternateContactPhone { get; set; }

    [DataExchangeColumn(Identifier = "ALT_LANG", MaxLength = 2)]
    public string AlternateContactLanguage { get; set; }

    /// <summary>
    /// NOTES, at 255 characters, is the widest column in the record.
    /// </summary>
    [DataExchangeColumn(Identifier = "NOTES", MaxLength = 255, OrderNumber = 75)]
    public string Notes { get; set; }

    /// <summary>
    /// Six further single-character risk flags sit between NOTES at 75 and RightEarTestTime at 104.
    /// </summary>
    [DataExchangeColumn(Identifier = "RILLNICU", MaxLength = 1)]
    public string RiskFactorNicu { get; set; }

    [DataExchangeColumn(Identifier = "RCAREGC", MaxLength = 1)]
    public string RiskFactorCaregiverConcern { get; set; }

    [DataExchangeColumn(Identifier = "RHEADT", MaxLength = 1)]
    public string RiskFactorHeadTrauma { get; set; }

    [DataExchangeColumn(Identifier = "ROMEFF", MaxLength = 1)]
    public string RiskFactorEffusion { get; set; }

    [DataExchangeColumn(Identifier = "RSYNPHL", MaxLength = 1)]
    public string RiskFactorProgressiveHearingLoss { get; set; }

    [DataExchangeColumn(Identifier = "RNEONATI", MaxLength = 1)]
    public string RiskFactorEcmo { get; set; }

    /// <summary>
    /// OrderNumber jumps from 75 to 104 here. Like TimeOfBirth, the export format writes a
    /// five-character HH:mm time.
    /// </summary>
    [DataExchangeColumn(Identifier = "RSCRNTIME", MaxLength = 5, OrderNumber = 104, ExportFormat = "{0:HH:mm}")]
    public DateTime? RightEarTestTime { get; set; }

    [DataExchangeColumn(Identifier = "LSCRNTIME", MaxLength = 5, ExportFormat = "{0:HH:mm}")]
    public DateTime? LeftEarTestTime { get; set; }

    /// <summary>
    /// MaxLength 2 fits values up to 99 as plain digits; OrderNumber 111 follows 104 with one
    /// property between them.
    /// </summary>
    [DataExchangeColumn(Identifier = "GESTAGE", MaxLength = 2, OrderNumber = 111)]
    public int? GestationalAge { get; set; }

    /// <summary>
    /// The three mother columns after GestationalAge carry no OrderNumber; ETHNICITY and EDUCATION
    /// allow 36 characters each.
    /// </summary>
    [DataExchangeColumn(Identifier = "M_RACE", MaxLength = 2)]
    public string MotherRace { get; set; }

    [DataExchangeColumn(Identifier = "ETHNICITY", MaxLength = 36)]
    public string MotherEthnicity { get; set; }

    [DataExchangeColumn(Identifier = "EDUCATION", MaxLength = 36)]
    public string MotherEducation { get; set; }
}
