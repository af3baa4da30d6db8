/*
 * Declares user writes (adding, updating, changing passwords and unlocking), each in synchronous
 * and asynchronous form, returning a success flag with a nullable id or time.
 */
using QuareVel.UserManagement.Model;

namespace QuareVel.UserManagement.Contracts.Services;

/// <summary>
/// Creates, updates and unlocks users and changes their passwords.
/// </summary>
public interface ISaveUserService
{
    (bool Success, Guid? ErrorMessageId) AddUser(User user, bool verifyPasswordRules);

    Task<(bool Success, Guid? ErrorMessageId)> AddUserAsync(User user, bool verifyPasswordRules, CancellationToken cancellationToken);
    
    (bool Success, Guid? ErrorMessageId) UpdateUser(User user);

    /// <summary>
    /// Asynchronous counterpart of UpdateUser, despite the shorter name UpdateAsync.
    /// </summary>
    Task<(bool Success, Guid? ErrorMessageId)> UpdateAsync(User user, CancellationToken cancellationToken);
    
    (bool Success, Guid? ErrorMessageId, DateTime? LastModified) ChangePassword(Guid userId, string password);

    /// <summary>
    /// Overload taking the password alone; unlike the overload with encryptedPassword and salt, it
    /// also returns a nullable LastModified time.
    /// </summary>
    Task<(bool Success, Guid? ErrorMessageId, DateTime? LastModified)> ChangePasswordAsync(Guid userId, string password, CancellationToken cancellationToken);
    
    (bool Success, Guid? ErrorMessageId) ChangePassword(Guid userId, string encryptedPassword, Guid salt);

    Task<(bool Success, Guid? ErrorMessageId)> ChangePasswordAsync(Guid userId, string encryptedPassword, Guid salt, CancellationToken cancellationToken);
    
    (bool Success, DateTime? UnlockedAt) UnlockUser(Guid userId);

    /// <summary>
    /// Reports a nullable UnlockedAt time in place of an error id.
    /// </summary>
    Task<(bool Success, DateTime? UnlockedAt)> UnlockUserAsync(Guid userId, CancellationToken cancellationToken);
}
