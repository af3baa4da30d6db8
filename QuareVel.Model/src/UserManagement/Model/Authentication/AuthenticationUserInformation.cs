/*
 * Carries the details of a logged-in user: profile, permission map, hierarchy level, login time
 * and terminal. All are set once in the constructor and are read-only afterwards.
 */
using System;
using System.Collections.Generic;

namespace QuareVel.UserManagement.Model.Authentication;

public sealed class AuthenticationUserInformation
{
    public Guid UserId { get; }

    public string UserLoginName { get; }

    public string UserFullName { get; }

    public string UserLanguage { get; }
        
    public Guid ProfileId { get; }
        
    public string ProfileName { get; }
        
    /// <summary>
    /// The dictionary reference is kept as passed, so entries that the caller adds or changes
    /// through its own reference still show up here, even though the property itself cannot be
    /// reassigned.
    /// </summary>
    public Dictionary<Guid, bool> AccessPermissions { get; }

    public int? UserProfileHierarchyLevel { get; }

    public DateTime LoginTimeStamp { get; }

    public string LoginTerminal { get; }
        
    /// <summary>
    /// The parameters list the login time and terminal before the profile id, unlike the
    /// properties, so positional calls must follow this order.
    /// </summary>
    public AuthenticationUserInformation(Guid userId, string userLoginName, string userFullName, string userLanguage, DateTime loginTimeStamp, string loginTerminal, Guid profileId, string profileName, Dictionary<Guid, bool> accessPermissions, int? userProfileHierarchyLevel)
    {
        this.UserId = userId;
        this.UserLoginName = userLoginName;
        this.UserFullName = userFullName;
        this.UserLanguage = userLanguage;
        this.ProfileId = profileId;
        this.ProfileName = profileName;
        this.AccessPermissions = accessPermissions;
        this.UserProfileHierarchyLevel = userProfileHierarchyLevel;
        this.LoginTimeStamp = loginTimeStamp;
        this.LoginTerminal = loginTerminal;
    }
}
