/*
 * Builds string-keyed ContactStuff dictionaries from audiologist and pediatrician files, and
 * retrieves each contact kind as a local change list paired with a remote dictionary.
 */
#region Using Directives

using System.Collections.Generic;

using QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;
using QuareVel.DataExchange.HiTrack.Csv.Model;
using QuareVel.Messaging.Contracts.Services;

#endregion

namespace QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Import;

internal interface IImportHiTrackContactTypesService
{
    /// <summary>
    /// The result has the type ImportPatients takes for its audiologists argument.
    /// </summary>
    Dictionary<string, ContactStuff> ImportAudiologists(string fileName, IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);

    /// <summary>
    /// Likewise feeds the pediatricians argument of ImportPatients.
    /// </summary>
    Dictionary<string, ContactStuff> ImportPediatricians(string fileName, IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);

    (List<ContactStuff> LocalChanges, Dictionary<string, ContactStuff> RemoteChanges) RetrieveAudiologists(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);

    (List<ContactStuff> LocalChanges, Dictionary<string, ContactStuff> RemoteChanges) RetrievePediatricians(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);
}
