/*
 * Exposes a user's Guid, full name and language as read-only properties.
 */
using System;

namespace QuareVel.UserManagement.Contracts.Model;

public interface IUser
{
  Guid Id { get; }
  String FullName { get; }
  String Language { get; }
}
