/*
 * Exposes static conversions between HiTrack CSV codes and the domain model, backed by the tables
 * in HiTrackHelper.Constants.cs. Each lookup has a defined fallback for null or unmapped input: an
 * empty string, "99", or the Unknown code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.DataExchange.HiTrack.Csv.Contracts;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;
using QuareVel.DataExchange.HiTrack.Csv.Model;
using QuareVel.DataExchange.HiTrack.Csv.ResourceFiles;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataExchange.HiTrack.Csv
{
    internal partial class HiTrackHelper
    {
        /// <summary>
        /// These strings repeat the values in CodeFormats; a change to one needs the same change in
        /// the other.
        /// </summary>
        public const string PediatricianCodeFormat = "{0:0000}";
        public const string AudiologistCodeFormat = "{0:000}";
        private const string ScreenerCodeFormat = "{0:000}";
        public const string NurseryTypeCodeFormat = "{0:0}";
        public const string RaceTypeCodeFormat = "{0:00}";
        public const string HospitalCodeFormat = "{0:000}";

        public static string GetNormalizedCodeFormat(HiTrackImportKind importKind)
        {
            // A kind without an entry, such as Patients, gets PediatricianCodeFormat.
            return CodeFormats.TryGetValue(importKind, out var codeFormat) && codeFormat != null
                ? codeFormat
                : PediatricianCodeFormat;
        }

        public static string GetIsoCodeFromHiTrackLanguageId(string languageCode)
        {
            // Example: "10" gives "ja", while "07" or null gives an empty string.
            return languageCode != null && LanguageCodeToIsoMap.Value.TryGetValue(languageCode, out var isoCode)
                ? isoCode
                : string.Empty;
        }

        public static string GetHiTrackLanguageIdFromIsoCode(string isoCode)
        {
            // Lookup is case-sensitive, so "ja" gives "10" but "JA" gives "99"; "99" is not a key
            // of the forward map, so converting it back yields an empty string.
            return isoCode != null && LanguageIsoToCodeMap.Value.TryGetValue(isoCode, out var languageCode)
                ? languageCode
                : "99";
        }

        public static string GetCodeForEducationLevel(EducationLevel? education)
        {
            // Null, or a level with no mapped code, yields the Unknown education code.
            return education is not null && EducationToEducationCodeMap.Value.TryGetValue(education.Value, out var id) && id is not null
                ? id
                : EducationUnknown;
        }

        public static string GetCodeForEthnicity(Ethnicity? ethnicity)
        {
            // Null, or a value absent from the map, yields the Unknown ethnicity code.
            return ethnicity is not null && EthnicityToEthnicityCodeMap.TryGetValue(ethnicity.Value, out var id)
                ? id
                : EthnicityUnknownCode;
        }

        /// <summary>
        /// Reads an education code of the import file; a null or unknown code gives false.
        /// </summary>
        public static bool TryGetEducationLevelFromCode(string? code, out EducationLevel educationLevel)
        {
            // Only a null code keeps this Unknown value; for a non-null code that is not found,
            // TryGetValue overwrites it with default(EducationLevel), so the bool is what signals
            // success.
            educationLevel = EducationLevel.Unknown;
            return code != null && EducationCodeToEducationMap.Value.TryGetValue(code, out educationLevel);
        }

        /// <summary>
        /// Reads an ethnicity code of the import file; a null or unknown code gives false.
        /// </summary>
        public static bool TryGetEthnicityFromCode(string? code, out Ethnicity ethnicity)
        {
            // Only a null code keeps Unknown; a missed lookup leaves default(Ethnicity) in the out
            // value.
            ethnicity = Ethnicity.Unknown;
            return code != null && EthnicityCodeToEthnicityMap.TryGetValue(code, out ethnicity);
        }

        public static string GetTypeName(HiTrackImportKind importKind)
        {
            // Resource strings fall back to empty; an undefined value such as 42 produces "Unknown
            // 42/42", because both placeholders format the enum with its default "G" form.
            return importKind switch
            {
                HiTrackImportKind.Audiologists => Resources.HiTrackPickListImporter_Audiologist ?? string.Empty,
                HiTrackImportKind.Pediatricians => Resources.HiTrackPickListImporter_Pediatrician ?? string.Empty,
                HiTrackImportKind.Hospitals => Resources.HiTrackPickListImporter_Hospital ?? string.Empty,
                HiTrackImportKind.NurseryTypes => Resources.HiTrackPickListImporter_NurseryType ?? string.Empty,
                HiTrackImportKind.RaceTypes => Resources.HiTrackPickListImporter_RaceType ?? string.Empty,
                HiTrackImportKind.Screeners => Resources.HiTrackPickListImporter_Screener ?? string.Empty,
                HiTrackImportKind.Patients => Resources.HiTrackPickListImporter_Patient ?? string.Empty,
                _ => $"Unknown {importKind:g}/{importKind}"
            };
        }

        private static Dictionary<TV, TK> Invert<TK, TV>(IReadOnlyDictionary<TK, TV> source) where TV : notnull
        {
            // Values become keys, so they must be non-null and distinct; otherwise ToDictionary
            // throws.
            return source.ToDictionary(kv => kv.Value, kv => kv.Key);
        }

        /// <summary>
        /// Example: " fx " becomes "FX", and null becomes an empty string, so the result can always
        /// be used as a key lookup in the risk maps.
        /// </summary>
        public static string NormalizeRiskCode(string code) => code?.Trim().ToUpperInvariant() ?? string.Empty;
    }
}
