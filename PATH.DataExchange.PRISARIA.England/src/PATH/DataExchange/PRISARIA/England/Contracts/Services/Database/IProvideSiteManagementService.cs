using QuareVel.SiteManagement.Model;
using System;
using System.Collections.Generic;

namespace PATH.DataExchange.PRISARIA.England.Contracts.Services.Database;

/// <summary>
/// An interface describes a service to handle data exchanges with database tables of Exam-RM with sites.
/// </summary>
internal interface IProvideSiteManagementService
{
    /// <summary>
    /// Gets all available sites from Exam-RMs database.
    /// </summary>
    /// <returns>An enumeration of sites available in Exam-RMs database.</returns>
    List<Site> LoadSites();

    /// <summary>
    /// Gets the codes of all active sites.
    /// </summary>
    IEnumerable<(Guid codeId, string code)> GetCodesFromActiveSites();

    /// <summary>
	/// Adds new site to Exam-RM's database.
	/// </summary>
	/// <param name="site">The site to be added.</param>
	/// <returns>The result of the operation. Some providers may return the new ID assigned on success.</returns>
	(bool success, Guid? siteId) SaveNew(Site site);

    /// <summary>
    /// Updates an existing site in Exam-RM's database.
    /// </summary>
    /// <param name="site">The site to be updated.</param>
    (bool success, Guid? siteId) SaveChanged(Site site);
}
