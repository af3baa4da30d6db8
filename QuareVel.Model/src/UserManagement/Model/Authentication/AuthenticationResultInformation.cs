/*
 * Reports the outcome of a login attempt: the login name, user id, failure counts, lock details
 * and language, all fixed when the object is built.
 */
using System;

namespace QuareVel.UserManagement.Model.Authentication;

public sealed class AuthenticationResultInformation
{
    public Guid? UserId { get; }

    public string LoginName { get; }

    public AuthenticationResult AuthenticationResult { get; }

    public int? FailedLogins { get; }

    public int? RemainingTries { get; }

    public DateTime? LockTimeStamp { get; }

    public int? LockTimeInMinutes { get; }

    public string Language { get; }
        
    /// <summary>
    /// Only the result, login name and user id are required; the rest default to null, and
    /// remainingLoginAttempts is stored as RemainingTries.
    /// </summary>
    public AuthenticationResultInformation(AuthenticationResult authenticationResult, string loginName, Guid? userId,int? failedLogins = null, int? remainingLoginAttempts = null, DateTime? lockTimeStamp = null, int? lockTimeInMinutes = null, string language = null)
    {
        LoginName = loginName;
        UserId = userId;
        AuthenticationResult = authenticationResult;
        FailedLogins = failedLogins;
        RemainingTries = remainingLoginAttempts;
        LockTimeInMinutes = lockTimeInMinutes;
        LockTimeStamp = lockTimeStamp;
        this.Language = language;
    }
}
