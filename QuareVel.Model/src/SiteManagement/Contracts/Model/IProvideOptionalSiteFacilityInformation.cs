/*
 * Lets an object carry a facility Guid and a location Guid, each of which may be null.
 */
using System;

namespace QuareVel.SiteManagement.Contracts.Model;

public interface IProvideOptionalSiteFacilityInformation
{
  Guid? FacilityId { get; set; }
  Guid? LocationId { get; set; }
}
