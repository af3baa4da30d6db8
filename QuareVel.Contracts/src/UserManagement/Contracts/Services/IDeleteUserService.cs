/*
 * Contract that deletes a user by id, synchronously or asynchronously, returning success and a
 * nullable messageId.
 */
namespace QuareVel.UserManagement.Contracts.Services;

public interface IDeleteUserService
{
    (bool success, Guid? messageId) DeleteUser(Guid userId);

    Task<(bool success, Guid? messageId)> DeleteUserAsync(Guid userId, CancellationToken cancellationToken);
}
