/*
 * Contract that decides from a DtoAuthorizationInformation whether a user is locked.
 */
using QuareVel.Dto.UserManagement;

namespace QuareVel.UserManagement.Contracts.Services.Authentication;

public interface IValidateUserLockedService
{
    bool IsUserLocked(DtoAuthorizationInformation dtoAuthorizationInformation);
}
