/*
 * Contract that derives a name string from a User.
 */
using QuareVel.UserManagement.Model;

namespace QuareVel.UserManagement.Contracts.Services;

public interface IExtractUserInformationService
{
    string GetName(User user);
}
