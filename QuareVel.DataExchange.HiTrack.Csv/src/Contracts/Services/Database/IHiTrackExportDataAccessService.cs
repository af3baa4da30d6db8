/*
 * Declares read access to the Guid-keyed text maps an export needs: nursery types, race types,
 * audiologists, pediatricians, facilities, location types, users and risks, plus risk and
 * predefined-comment translations for a given culture code. Each of the ten methods takes the
 * messaging service for HiTrack message categories. Each returns a success flag alongside a
 * read-only map.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using QuareVel.DataExchange.HiTrack.Csv.Model;
using QuareVel.Messaging.Contracts.Services;

#endregion

namespace QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Database;

/// <summary>
/// Callers should read map only when success is true; the contract itself does not say whether map
/// is null or empty after a failure.
/// </summary>
public interface IHiTrackExportDataAccessService
{
    (bool success, IReadOnlyDictionary<Guid, string> map) RetrieveNurseryTypeMap(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);

    (bool success, IReadOnlyDictionary<Guid, string> map) RetrieveRaceTypeMap(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);

    (bool success, IReadOnlyDictionary<Guid, string> map) RetrieveAudiologistMap(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);

    (bool success, IReadOnlyDictionary<Guid, string> map) RetrievePediatricianMap(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);

    (bool success, IReadOnlyDictionary<Guid, string> map) RetrieveFacilityMap(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);

    (bool success, IReadOnlyDictionary<Guid, string> map) RetrieveLocationTypeMap(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);

    (bool success, IReadOnlyDictionary<Guid, string> map) RetrieveUserMap(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);

    (bool success, IReadOnlyDictionary<Guid, string> map) RetrieveRiskMap(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);

    (bool success, IReadOnlyDictionary<Guid, string> map) RetrieveRiskTranslations(string cultureCode, IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);

    (bool success, IReadOnlyDictionary<Guid, string> map) RetrievePredefinedCommentTranslations(string cultureCode, IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);
}
