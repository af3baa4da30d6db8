/*
 * Loads string-keyed race types from a file, or retrieves them as local changes plus remote
 * entries.
 */
#region Using Directives

using System.Collections.Generic;

using QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;
using QuareVel.DataExchange.HiTrack.Csv.Model;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement.Model;

#endregion

namespace QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Import;

internal interface IImportHiTrackRaceTypesService
{
    /// <summary>
    /// The result matches the raceTypes argument type of ImportPatients.
    /// </summary>
    Dictionary<string, RaceType> ImportRaceTypes(string fileName, IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);

    (List<RaceType> LocalChanges, Dictionary<string, RaceType> RemoteChanges) RetrieveRaceTypes(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);
}
