/*
 * Converts between culture names and two-byte firmware language codes. When encoding, known names
 * are first shortened through a fixed table. The two ASCII characters are then packed big-endian
 * into a ushort, and anything else falls back to the "en" code. When decoding, the reverse table
 * restores full names, "00" becomes null, and other codes pass through unchanged.
 */
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal;

/// <inheritdoc />
internal class FirmwareCultureConverterService : IConvertFirmwareCultureService
{
   private static readonly IReadOnlyDictionary<string, string> LanguageCodeReplacements = new Dictionary<string, string>
   {
      { "en-US", "en" },
      { "en-GB", "ex" },
      { "en-ZA", "ez" },
      { "pt-BR", "pt" },
      { "pt", "pp" },
      { "zh-Hans", "zh" },
   };

   /// <summary>
   /// This is the inverse of LanguageCodeReplacements, so each replaced name survives a round trip,
   /// e.g. "pt" → "pp" → "pt" and "pt-BR" → "pt" → "pt-BR".
   /// </summary>
   private static readonly IReadOnlyDictionary<string, string> LanguageCodeReplacementsReverse = new Dictionary<string, string>
   {
      { "en", "en-US" },
      { "ex", "en-GB" },
      { "ez", "en-ZA" },
      { "pt", "pt-BR" },
      { "pp", "pt" },
      { "zh", "zh-Hans" },
   };

   private static readonly IEnumerable<string> InvalidFirmwareCulture = new List<string>
   {
      "00"
   };

   /// <inheritdoc />
   public ushort[] GetFirmwareCultureCodes(IEnumerable<string> cultureCodes)
   {
      // Reuses the array if the input already is one, so it is not enumerated twice. A null
      // sequence throws.
      var languages = cultureCodes as string[] ?? cultureCodes.ToArray();

      var languageCodes = new ushort[languages.Length];

      for (var i = 0; i < languages.Length; i++)
      {
         var language = languages[i];
         // Null entries skip the lookup and end up with the default code. Names not in the table,
         // such as "de", are encoded as given.
         if (language is not null && LanguageCodeReplacements.TryGetValue(language, out var replacementLanguage))
         {
            language = replacementLanguage;
         }

         languageCodes[i] = GetFirmwareCultureCode(language);
      }

      return languageCodes;
   }

   public string GetCultureCode(string firmwareCultureCode)
   {
      // Null, empty or blank input is returned unchanged rather than turned into null.
      if (string.IsNullOrWhiteSpace(firmwareCultureCode))
      {
         return firmwareCultureCode;
      }

      if(LanguageCodeReplacementsReverse.TryGetValue(firmwareCultureCode, out var cultureCode))
      {
         return cultureCode;
      }

      // exclude cultureCode "00" because of a firmware bug
      if(InvalidFirmwareCulture.Contains(firmwareCultureCode))
      {
         return null;
      }
      
      return firmwareCultureCode;
   }

   private ushort GetFirmwareCultureCode(string cultureName)
   {
      // Flag to signalize a default language code
      var useDefaultCode = false;
      var encoding = System.Text.Encoding.ASCII;
      var bytes = Array.Empty<byte>();

      try
      {
         if (string.IsNullOrWhiteSpace(cultureName))
         {
            useDefaultCode = true;
         }
         else
         {
            bytes = encoding.GetBytes(cultureName);
         }
      }
      catch (Exception)
      {
         useDefaultCode = true;
      }

      // Names of any other length, e.g. "zh-Hant", fall through to the default.
      if (bytes.Length == 2)
      {
         // For "de", the bytes 0x64 and 0x65 give (0x64 << 8) + 0x65 = 0x6465.
         return (ushort)(bytes[1] + (bytes[0] << 8));
      }

      // Return the default language code "en"
      return 0x65_6E;
   }
}
