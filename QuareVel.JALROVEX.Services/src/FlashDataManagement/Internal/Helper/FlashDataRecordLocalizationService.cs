using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.Helper;
using System.Collections.Generic;
using System.Globalization;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.Helper
{
    internal class FlashDataRecordLocalizationService : ILocalizeFlashDataRecordService
    {
        /// <summary>
        /// Generates a mapping between the slot index and localizedData as defined by the device culture.
        /// If no mapping exist for a particular device culture, the mapped value will be null.
        /// </summary>
        /// <param name="localizedDataEntries">The list of localized entries.</param>
        /// <param name="supportedDeviceCultures">The list of device cultures supported by the device, which are defined in the users profile.</param>
        /// <returns>A mapping as defined by the method sumary.</returns>
        public Dictionary<int, string> GetLocalizationListBySlot(IDictionary<string, string> localizedDataEntries, string[] supportedDeviceCultures)
        {
            var result = new Dictionary<int, string>();

            // The loop index is the slot number, so slot order follows the order of
            // supportedDeviceCultures and null entries leave a gap in the keys.
            for (int i = 0; i < supportedDeviceCultures.Length; i++)
            {
                var culture = supportedDeviceCultures[i];
                if (culture == null)
                    continue;

                string localizedText;
                // An exact culture match wins only when its text is not blank; a blank entry falls
                // through to the parent culture.
                if (localizedDataEntries.TryGetValue(culture, out localizedText) &&
                    !string.IsNullOrWhiteSpace(localizedText))
                {
                    result.Add(i, localizedText);
                }
                else
                {
                    try
                    {
                        // An unknown culture tag throws CultureNotFoundException, which is
                        // swallowed below, so that slot gets no key at all rather than a null
                        // value.
                        var cutlureInfo = new CultureInfo(culture);
                        var parentCultureTag = cutlureInfo.Parent.IetfLanguageTag;

                        if (!string.IsNullOrWhiteSpace(parentCultureTag) &&
                            localizedDataEntries.TryGetValue(parentCultureTag, out localizedText) &&
                            !string.IsNullOrWhiteSpace(localizedText))
                        {
                            result.Add(i, localizedText);
                        }
                        else
                        {
                            // The slot is still present with a null value, so callers can tell a
                            // known but untranslated culture from an unknown one.
                            result.Add(i, null);
                        }
                    }
                    catch (CultureNotFoundException)
                    {
                    }                    
                }
            }

            return result;
        }
    }
}
