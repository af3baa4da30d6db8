/*
 * Holds the static lookup tables that translate between HiTrack CSV codes and the domain model:
 * number formats per import kind, language codes to ISO codes, education and ethnicity codes to
 * enum values, and two-letter or longer risk codes to the matching HiTrackTest properties. The
 * reverse maps are built from the forward ones through Invert, so each pair stays consistent as
 * long as only the forward map is edited. HiTrackHelper.cs reads these tables, and callers use the
 * public risk maps by code to read or write a test's risk fields generically.
 */
using System;
using System.Collections.Generic;
using QuareVel.DataExchange.HiTrack.Csv.Contracts;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;
using QuareVel.DataExchange.HiTrack.Csv.Model;
using QuareVel.DataExchange.HiTrack.Csv.ResourceFiles;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataExchange.HiTrack.Csv
{
    partial class HiTrackHelper
    {
        /// <summary>
        /// Composite format strings applied to numeric codes, e.g. string.Format("{0:0000}", 7)
        /// gives "0007" and "{0:00}" with 3 gives "03"; Patients has no entry and falls back to the
        /// pediatrician format in GetNormalizedCodeFormat.
        /// </summary>
        private static readonly IReadOnlyDictionary<HiTrackImportKind, string> CodeFormats = new Dictionary<HiTrackImportKind, string>
        {
            { HiTrackImportKind.Pediatricians, "{0:0000}" },
            { HiTrackImportKind.Audiologists, "{0:000}" },
            { HiTrackImportKind.Screeners, "{0:000}" },
            { HiTrackImportKind.NurseryTypes, "{0:0}" },
            { HiTrackImportKind.RaceTypes, "{0:00}" },
            { HiTrackImportKind.Hospitals, "{0:000}" }
        };
        /// <summary>
        /// Built on first access through Lazy, which is thread-safe by default; keys are
        /// two-character HiTrack codes compared case-sensitively, and gaps in the numbering simply
        /// have no mapping.
        /// </summary>
        private static readonly Lazy<IReadOnlyDictionary<string, string>> LanguageCodeToIsoMap = new(
            () => new Dictionary<string, string>
            {
                { "01", "en" },      // English
                { "02", "es" },      // Spanish
                { "03", "fr" },      // French
                { "04", "zh" },      // Chinese
                { "05", "it" },      // Italian
                { "06", "pt" },      // Portuguese
                { "10", "ja" },      // Japanese
                { "11", "de" },      // German
                { "12", "vi" },      // Vietnamese
                { "13", "ko" },      // Korean
                { "14", "nl" },      // Dutch
                { "15", "he" },      // Hebrew
                { "16", "yi" },      // Yiddish
                { "19", "el" },      // Greek
                { "20", "ar" },      // Arabic
                { "21", "sh" },      // Serbo-Croatian
                { "22", "uk" },      // Ukrainian
                { "23", "pl" },      // Polish
                { "25", "fa" },      // Persian/Iranian
                { "26", "tr" },      // Turkish
                { "28", "ro" },      // Romanian
                { "29", "hy" },      // Armenian
                { "30", "ru" },      // Russian
                { "31", "th" },      // Thai
                { "32", "hu" }       // Hungarian       
            });
        /// <summary>
        /// Every ISO value above is distinct, which Invert requires; adding a duplicate ISO code
        /// would make ToDictionary throw ArgumentException on the first use of this map rather than
        /// at startup.
        /// </summary>
        private static readonly Lazy<IReadOnlyDictionary<string, string>> LanguageIsoToCodeMap = new(() => Invert(LanguageCodeToIsoMap.Value));
        /// <summary>
        /// Maps the import file's education identifiers to EducationLevel; lookups use the default
        /// case-sensitive comparer, so the identifiers must match letter for letter.
        /// </summary>
        private static readonly Lazy<IReadOnlyDictionary<string, EducationLevel>> EducationCodeToEducationMap = new(
            () => new Dictionary<string, EducationLevel>
            {
                { "eded6464-f022-1e7e-1479-4e91d70dd001", EducationLevel.HighSchool },
                { "eded6464-f022-1e7e-1479-4e91d70dd002", EducationLevel.College },
                { "eded6464-f022-1e7e-1479-4e91d70dd003", EducationLevel.SomeDegree },
                { "eded6464-f022-1e7e-1479-4e91d70dd004", EducationLevel.Graduate },
                { "eded6464-f022-1e7e-1479-4e91d70dd005", EducationLevel.Unknown }
            });
        /// <summary>
        /// Invert of the map above; each EducationLevel appears once there, so the inversion
        /// succeeds, and levels absent from it have no code.
        /// </summary>
        private static readonly Lazy<IReadOnlyDictionary<EducationLevel, string>> EducationToEducationCodeMap = new(() => Invert(EducationCodeToEducationMap.Value));
        /// <summary>
        /// Initialized eagerly, unlike the lazy maps, so it is filled during type initialization.
        /// </summary>
        private static readonly IReadOnlyDictionary<string, Ethnicity> EthnicityCodeToEthnicityMap = new Dictionary<string, Ethnicity>
        {
            {"eeeebbbb-fa1c-4398-9230-045d3ce5abe0", Ethnicity.Hispanic},
            {"eeeebbbb-fa1c-4398-9230-045d3ce5abe1", Ethnicity.NotHispanic},
            {"eeeebbbb-fa1c-4398-9230-045d3ce5abe3", Ethnicity.Unknown},
        };
        /// <summary>
        /// Relies on static initializers in one file running in textual order:
        /// EthnicityCodeToEthnicityMap must stay declared above this line, or Invert would receive
        /// null; a duplicate Ethnicity value would throw during type initialization.
        /// </summary>
        private static readonly IReadOnlyDictionary<Ethnicity, string> EthnicityToEthnicityCodeMap = Invert(EthnicityCodeToEthnicityMap);
        /// <summary>
        /// Same string as the key mapped to EducationLevel.Unknown, so the fallback code and the
        /// map agree; change both together.
        /// </summary>
        private const string EducationUnknown = "eded6464-f022-1e7e-1479-4e91d70dd005";
        /// <summary>
        /// Same string as the key mapped to Ethnicity.Unknown; keep the two in step.
        /// </summary>
        private const string EthnicityUnknownCode = "eeeebbbb-fa1c-4398-9230-045d3ce5abe3";

        /// <summary>
        /// Risk codes as they appear in the import file; each serves as the key in both
        /// CodeRiskGetters and CodeRiskSetters.
        /// </summary>
        private const string FamilyHistory = "FX";
        private const string LowBirthWeight = "BW";
        private const string BacterialMeningitis = "ME";
        private const string OtotoxicMedication = "OD";
        private const string Hyperbilirubinemia = "HY";
        private const string CongenitalInfection = "CI";
        private const string CranioFacialAnomalies = "CF";
        private const string MechanicalVentilation = "MV";
        private const string AbnormalApgarScores = "AP";
        private const string Nicu = "RILLNICU";
        private const string CaregiverConcern = "RCAREGC";
        private const string HeadTrauma = "RHEADT";
        private const string Effusion = "ROMEFF";
        private const string ProgressiveHearingLoss = "RSYNPHL";
        private const string Ecmo = "RNEONATI";
        private const string PhysicalFindings = "HL";

        /// <summary>
        /// Keys match ordinally, so a raw code such as " fx " must pass through NormalizeRiskCode
        /// to become "FX" first; every getter uses ?. and returns null for a null test.
        /// </summary>
        public static readonly IReadOnlyDictionary<string, Func<HiTrackTest, string?>> CodeRiskGetters = new Dictionary<string, Func<HiTrackTest, string?>>
        {
            { FamilyHistory, hiTrackTest => hiTrackTest?.RiskFactorFamilyHistory },
            { LowBirthWeight, hiTrackTest => hiTrackTest?.RiskFactorLowBirthWeight },
            { BacterialMeningitis, hiTrackTest => hiTrackTest?.RiskFactorBacterialMeningitis },
            { OtotoxicMedication, hiTrackTest => hiTrackTest?.RiskFactorOtotoxicMedication },
            { Hyperbilirubinemia, hiTrackTest => hiTrackTest?.RiskFactorHyperbilirubinemia },
            { CongenitalInfection, hiTrackTest => hiTrackTest?.RiskFactorCongenitalInfection },
            { CranioFacialAnomalies, hiTrackTest => hiTrackTest?.RiskFactorCranioFacialAnomalies },
            { MechanicalVentilation, hiTrackTest => hiTrackTest?.RiskFactorMechanicalVentilation },
            { AbnormalApgarScores, hiTrackTest => hiTrackTest?.RiskFactorAbnormalApgarScores },
            { Nicu, hiTrackTest => hiTrackTest?.RiskFactorNicu },
            { CaregiverConcern, hiTrackTest => hiTrackTest?.RiskFactorCaregiverConcern },
            { HeadTrauma, hiTrackTest => hiTrackTest?.RiskFactorHeadTrauma },
            { Effusion, hiTrackTest => hiTrackTest?.RiskFactorEffusion },
            { ProgressiveHearingLoss, hiTrackTest => hiTrackTest?.RiskFactorProgressiveHearingLoss },
            { Ecmo, hiTrackTest => hiTrackTest?.RiskFactorEcmo },
            { PhysicalFindings, hiTrackTest => hiTrackTest?.RiskFactorPhysicalFindings },
        };

        /// <summary>
        /// Same keys as CodeRiskGetters, one setter per risk property; each setter does nothing
        /// when the test is null, so a caller can pair a getter and setter by code to copy a risk
        /// value.
        /// </summary>
        public static readonly Dictionary<string, Action<HiTrackTest, string?>> CodeRiskSetters = new()
        {
            { FamilyHistory, (hiTrackTest, rv) => { if (hiTrackTest != null) { hiTrackTest.RiskFactorFamilyHistory = rv; } } },
            { LowBirthWeight, (hiTrackTest, rv) => { if (hiTrackTest != null) { hiTrackTest.RiskFactorLowBirthWeight = rv; } } },
            { BacterialMeningitis, (hiTrackTest, rv) => { if (hiTrackTest != null) { hiTrackTest.RiskFactorBacterialMeningitis = rv; } } },
            { OtotoxicMedication, (hiTrackTest, rv) => { if (hiTrackTest != null) { hiTrackTest.RiskFactorOtotoxicMedication = rv; } } },
            { Hyperbilirubinemia, (hiTrackTest, rv) => { if (hiTrackTest != null) { hiTrackTest.RiskFactorHyperbilirubinemia = rv; } } },
            { CongenitalInfection, (hiTrackTest, rv) => { if (hiTrackTest != null) { hiTrackTest.RiskFactorCongenitalInfection = rv; } } },
            { CranioFacialAnomalies, (hiTrackTest, rv) => { if (hiTrackTest != null) { hiTrackTest.RiskFactorCranioFacialAnomalies = rv; } } },
            { MechanicalVentilation, (hiTrackTest, rv) => { if (hiTrackTest != null) { hiTrackTest.RiskFactorMechanicalVentilation = rv; } } },
            { AbnormalApgarScores, (hiTrackTest, rv) => { if (hiTrackTest != null) { hiTrackTest.RiskFactorAbnormalApgarScores = rv; } } },
            { Nicu, (hiTrackTest, rv) => { if (hiTrackTest != null) { hiTrackTest.RiskFactorNicu = rv; } } },
            { CaregiverConcern, (hiTrackTest, rv) => { if (hiTrackTest != null) { hiTrackTest.RiskFactorCaregiverConcern = rv; } } },
            { HeadTrauma, (hiTrackTest, rv) => { if (hiTrackTest != null) { hiTrackTest.RiskFactorHeadTrauma = rv; } } },
            { Effusion, (hiTrackTest, rv) => { if (hiTrackTest != null) { hiTrackTest.RiskFactorEffusion = rv; } } },
            { ProgressiveHearingLoss, (hiTrackTest, rv) => { if (hiTrackTest != null) { hiTrackTest.RiskFactorProgressiveHearingLoss = rv; } } },
            { Ecmo, (hiTrackTest, rv) => { if (hiTrackTest != null) { hiTrackTest.RiskFactorEcmo = rv; } } },
            { PhysicalFindings, (hiTrackTest, rv) => { if (hiTrackTest != null) { hiTrackTest.RiskFactorPhysicalFindings = rv; } } },
        };

        /// <summary>
        /// Codes with no entry in the getter or setter maps, so none of them maps to a HiTrackTest
        /// property.
        /// </summary>
        public static readonly ISet<string> HiTrackOtherRisksCodes = new HashSet<string>
        {
            "NN5L",
            "ND",
            "CHEM",
        };
    }
}
