/*
 * Contract that supplies seed User entities for a given CultureInfo.
 */
using System.Globalization;
using QuareVel.UserManagement.Model;

namespace QuareVel.UserManagement.Contracts.Services;

public interface IProvideUserSeedService
{
    IEnumerable<User> Get(CultureInfo cultureInfo);
}
