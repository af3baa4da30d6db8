#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using QuareVel.DataExchange.HiTrack.Csv.Model;
using QuareVel.Messaging.Contracts.Services;

#endregion

namespace QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Database;

/// <summary>
/// Each lookup returns a success flag along with a map from local id to tracking system code.
/// Failures are reported through the messaging service that is passed in.
/// </summary>
public interface IHiTrackExportDataAccessService
{
    (bool, IReadOnlyDictionary<Guid, string>) RetrieveNurseryTypeMap(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);

    (bool, IReadOnlyDictionary<Guid, string>) RetrieveRaceTypeMap(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);

    (bool, IReadOnlyDictionary<Guid, string>) RetrieveAudiologistMap(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);

    (bool, IReadOnlyDictionary<Guid, string>) RetrievePediatricianMap(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);

    (bool, IReadOnlyDictionary<Guid, string>) RetrieveFacilityMap(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);

    (bool, IReadOnlyDictionary<Guid, string>) RetrieveLocationTypeMap(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);

    (bool, IReadOnlyDictionary<Guid, string>) RetrieveUserMap(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);

    (bool, IReadOnlyDictionary<Guid, string>) RetrieveRiskMap(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);

    (bool, IReadOnlyDictionary<Guid, string>) RetrieveRiskTranslations(string cultureCode, IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);

    (bool, IReadOnlyDictionary<Guid, string>) RetrievePredefinedCommentTranslations(string cultureCode, IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);
}
