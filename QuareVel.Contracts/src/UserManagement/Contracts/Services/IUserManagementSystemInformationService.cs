/*
 * Contract that exposes an AuthenticationUserInformation as a read-only property.
 */
using QuareVel.UserManagement.Model.Authentication;

namespace QuareVel.UserManagement.Contracts.Services;

public interface IUserManagementSystemInformationService
{
    AuthenticationUserInformation AuthenticationUserInformation { get; }
}
