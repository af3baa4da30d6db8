/*
 * Loads hospitals as Facility objects keyed by string, either from a file with a success flag or
 * by retrieval.
 */
#region Using Directives

using System.Collections.Generic;

using QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;
using QuareVel.DataExchange.HiTrack.Csv.Model;
using QuareVel.FacilityManagement.Model;
using QuareVel.Messaging.Contracts.Services;

#endregion

namespace QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Import;

/// <summary>
/// ImportHospitals also takes the setting and reports settingsChanged as an out flag; both results
/// fit the hospitals argument of ImportPatients.
/// </summary>
internal interface IImportHiTrackHospitalsService
{
    (bool, Dictionary<string, Facility>) ImportHospitals(string fileName, HiTrackConfigurationSetting settings, out bool settingsChanged, IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);

    Dictionary<string, Facility> RetrieveHospitals(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);
}
