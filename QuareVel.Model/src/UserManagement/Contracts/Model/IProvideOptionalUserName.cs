/*
 * Exposes a user name string as a read-only property.
 */
using System;

namespace QuareVel.UserManagement.Contracts.Model;

public interface IProvideOptionalUserName
{
  String UserName
  {
    get;
  }
}
