namespace QuareVel.UserManagement.Contracts.Services;

/// <summary>
/// Deletes a user by id.
/// </summary>
public interface IDeleteUserService
{
    (bool, Guid?) DeleteUser(Guid userId);

    Task<(bool, Guid?)> DeleteUserAsync(Guid userId, CancellationToken cancellationToken);
}
