/*
 * Contract that maps string-keyed localized entries to an integer-slot dictionary for the
 * supported device cultures.
 */
using System.Collections.Generic;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.Helper;

public interface ILocalizeFlashDataRecordService
{
    Dictionary<int, string> GetLocalizationListBySlot(IDictionary<string, string> localizedDataEntries, string[] supportedDeviceCultures);
}
