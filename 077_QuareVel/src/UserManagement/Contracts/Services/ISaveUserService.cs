using QuareVel.UserManagement.Model;

namespace QuareVel.UserManagement.Contracts.Services;

/// <summary>
/// Creates, updates and unlocks users and changes their passwords.
/// </summary>
public interface ISaveUserService
{
    (bool, Guid?) AddUser(User user, bool verifyPasswordRules);

    Task<(bool, Guid?)> AddUserAsync(User user, bool verifyPasswordRules, CancellationToken cancellationToken);
    
    (bool, Guid?) UpdateUser(User user);

    Task<(bool, Guid?)> UpdateAsync(User user, CancellationToken cancellationToken);
    
    (bool, Guid?, DateTime?) ChangePassword(Guid userId, string password);

    Task<(bool, Guid?, DateTime?)> ChangePasswordAsync(Guid userId, string password, CancellationToken cancellationToken);
    
    (bool, Guid?) ChangePassword(Guid userId, string encryptedPassword, Guid salt);

    Task<(bool, Guid?)> ChangePasswordAsync(Guid userId, string encryptedPassword, Guid salt, CancellationToken cancellationToken);
    
    (bool, DateTime?) UnlockUser(Guid userId);

    Task<(bool, DateTime?)> UnlockUserAsync(Guid userId, CancellationToken cancellationToken);
}
