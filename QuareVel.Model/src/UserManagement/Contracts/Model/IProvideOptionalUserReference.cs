/*
 * Exposes a user account Guid as a read-only property that may be null.
 */
using System;

namespace QuareVel.UserManagement.Contracts.Model;

public interface IProvideOptionalUserReference
{
  Guid? UserAccountId
  {
    get;
  }
}
