/*
 * Loads string-keyed nursery types from a file, or retrieves them as local changes plus remote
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

internal interface IImportHiTrackNurseryTypesService
{
    /// <summary>
    /// The result matches the nurseryTypes argument type of ImportPatients.
    /// </summary>
    Dictionary<string, NurseryType> ImportNurseryTypes(string fileName, IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);

    (List<NurseryType> LocalChanges, Dictionary<string, NurseryType> RemoteChanges) RetrieveNurseryTypes(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);
}
