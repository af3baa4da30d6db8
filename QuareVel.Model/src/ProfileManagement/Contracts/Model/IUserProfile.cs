/*
 * Exposes a profile's Guid identifier and name as read-only properties.
 */
using System;

namespace QuareVel.ProfileManagement.Contracts.Model;

public interface IUserProfile
{
  Guid Id
  {
    get;
  }
  string Name
  {
    get;
  }
}
