/*
 * Declares supplying LocationType seed entries as a plain sequence, with no arguments.
 */
using System.Collections.Generic;
using QuareVel.FacilityManagement.Model;
using QuareVel.LocationManagement.Model;

namespace QuareVel.LocationManagement.Contracts.Services;

public interface IProvideLocationTypeSeedsService
{
    IEnumerable<LocationType> Get();
}
