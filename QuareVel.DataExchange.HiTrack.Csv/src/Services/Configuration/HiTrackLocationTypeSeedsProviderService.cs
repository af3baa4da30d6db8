/*
 * Supplies two fixed location types, Inpatient with code "I" and Outpatient with code "O", as
 * seeds for location management.
 */
namespace QuareVel.DataExchange.HiTrack.Csv.Services.Configuration;

using System;
using System.Collections.Generic;

using QuareVel.LocationManagement.Contracts.Services;
using QuareVel.LocationManagement.Model;

internal class HiTrackLocationTypeSeedsProviderService : IProvideLocationTypeSeedsService
{
    #region Fields

    /// <summary>
    /// The fixed Guids and order numbers (10 and 20) make the seeds identical on every run. Get
    /// returns this same list instance each time.
    /// </summary>
    private readonly IEnumerable<LocationType> _locationTypes = new List<LocationType>
    {
        new LocationType
        {
            Id = new Guid("414CD448-9A0C-475D-8806-A48EC03CC80E"),
            Name = "Inpatient",
            Code = "I",
            OrderNumber = 10,
        },
        new LocationType
        {
            Id = new Guid("005745AF-7F60-4A93-B9A7-4D19470B4240"),
            Name = "Outpatient",
            Code = "O",
            OrderNumber = 20,
        },
    };

    #endregion

    #region Methods

    public IEnumerable<LocationType> Get()
    {
        return _locationTypes;
    }

    #endregion
}
