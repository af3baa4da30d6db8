/*
 * Contract for per-setting configuration: loading and storing checksum strings keyed by
 * HiTrackImportKind, and fetching the HiTrackConfigurationSetting for a setting id.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;

#endregion

namespace QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Configuration;

public interface IHiTrackConfigurationService
{
    Dictionary<HiTrackImportKind, string> LoadCheckSums(Guid settingId);

    void StoreCheckSums(Guid settingId, Dictionary<HiTrackImportKind, string> newCheckSums);

    HiTrackConfigurationSetting GetSetting(Guid settingId);
}
