/*
 * An optional site identifier as a nullable Guid.
 */
using System;

namespace QuareVel.InstrumentManagement.Contracts.Model
{
    public interface IProvideSiteInformation
    {
        Guid? SiteId { get; set; }
    }
}
