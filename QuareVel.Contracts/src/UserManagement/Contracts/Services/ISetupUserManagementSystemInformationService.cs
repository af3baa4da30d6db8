/*
 * Contract that sets up user management from an AuthenticationUserInformation and reports success
 * as a bool.
 */
using QuareVel.UserManagement.Model.Authentication;

namespace QuareVel.UserManagement.Contracts.Services;

public interface ISetupUserManagementSystemInformationService
{
    bool SetupAuthenticationUserInformation(AuthenticationUserInformation authenticationUserInformation);
}
