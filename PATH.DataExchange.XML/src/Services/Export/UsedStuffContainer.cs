/*
 * Gathers the distinct ids of users, risks, sites, locations, facilities, race types, nursery
 * types and predefined comments referenced during export. Each kind has its own HashSet, so a
 * repeated id collapses to one entry.
 */
using System;
using System.Collections.Generic;

namespace PATH.DataExchange.XML.Services.Export;

internal class UsedStuffContainer
{
    /// <summary>
    /// The getters hand out the sets themselves as read-only views, so ids added later are also
    /// visible to earlier callers.
    /// </summary>
    internal IReadOnlyCollection<Guid> GetUserIds() => _userIds;
    internal IReadOnlyCollection<Guid> GetRiskIds() => _riskIds;
    internal IReadOnlyCollection<Guid> GetSiteIds() => _siteIds;
    internal IReadOnlyCollection<Guid> GetLocationIds() => _locationIds;
    internal IReadOnlyCollection<Guid> GetFacilityIds() => _facilityIds;
    internal IReadOnlyCollection<Guid> GetRaceTypeIds() => _raceTypeIds;
    internal IReadOnlyCollection<Guid> GetNurseryTypeIds() => _nurseryTypeIds;
    internal IReadOnlyCollection<Guid> GetPredefinedCommentIds() => _predefinedCommentIds;

    internal void AddUserId(Guid? userId)
    {
        // Null and Guid.Empty are skipped, so AddUserId(null) leaves the set unchanged. The site,
        // facility, location, race type and nursery type adders behave the same way.
        if (userId == null || userId == Guid.Empty) return;
        _userIds.Add(userId.Value);
    }

    internal void AddRiskId(Guid riskId)
    {
        // Unlike the nullable adders, this one does not filter out Guid.Empty, so an empty id is
        // stored as given. AddPredefinedComment behaves the same way.
        _riskIds.Add(riskId);
    }

    internal void AddSiteId(Guid? siteId)
    {
        if (siteId == null || siteId == Guid.Empty) return;
        // Adding the same site id twice keeps one entry, because HashSet.Add ignores duplicates.
        _siteIds.Add(siteId.Value);
    }

    internal void AddFacilityId(Guid? facilityId)
    {
        if (facilityId == null || facilityId == Guid.Empty) return;
        _facilityIds.Add(facilityId.Value);
    }

    internal void AddLocationId(Guid? locationId)
    {
        if (locationId == null || locationId == Guid.Empty) return;
        _locationIds.Add(locationId.Value);
    }

    internal void AddRaceTypeId(Guid? raceTypeId)
    {
        if (raceTypeId == null || raceTypeId == Guid.Empty) return;
        _raceTypeIds.Add(raceTypeId.Value);
    }

    internal void AddNurseryTypeId(Guid? nurseryTypeId)
    {
        if (nurseryTypeId == null || nurseryTypeId == Guid.Empty) return;
        _nurseryTypeIds.Add(nurseryTypeId.Value);
    }

    public void AddPredefinedComment(Guid commentId)
    {
        _predefinedCommentIds.Add(commentId);
    }

    private readonly HashSet<Guid> _userIds = [];
    private readonly HashSet<Guid> _riskIds = [];
    private readonly HashSet<Guid> _siteIds = [];
    private readonly HashSet<Guid> _locationIds = [];
    private readonly HashSet<Guid> _facilityIds = [];
    private readonly HashSet<Guid> _raceTypeIds = [];
    private readonly HashSet<Guid> _nurseryTypeIds = [];
    private readonly HashSet<Guid> _predefinedCommentIds = [];
}
