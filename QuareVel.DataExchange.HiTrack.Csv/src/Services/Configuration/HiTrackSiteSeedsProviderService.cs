/*
 * Supplies one default site, with code "HT", for site seeding in a HiTrack setup.
 */
namespace QuareVel.DataExchange.HiTrack.Csv.Services.Configuration;

using System;
using System.Collections.Generic;

using QuareVel.SiteManagement.Contracts.Services;
using QuareVel.SiteManagement.Model;

internal class HiTrackSiteSeedsProviderService : IProvideSiteSeedsService
{
    #region Fields

    /// <summary>
    /// The fixed Guid keeps the seeded site's id identical across calls and runs. Get returns this
    /// same list instance each time.
    /// </summary>
    private readonly IEnumerable<Site> _defaultSites = new List<Site>
    {
        new Site
        {
            Id = new Guid("981B1780-2053-42BA-A621-D0A745716201"),
            Name = "HiTrack Site",
            Description = "Default site for HiTrack configuration",
            Code = "HT",
        },
    };

    #endregion

    #region Methods

    public IEnumerable<Site> Get()
    {
        return _defaultSites;
    }

    #endregion
}
