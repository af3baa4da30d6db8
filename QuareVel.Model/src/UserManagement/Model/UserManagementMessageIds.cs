/*
 * Lists message ids for user management: duplicate names, profile problems, auto-login user
 * changes, password rule failures, concurrency and data store failures, protected account deletion
 * and configuration save failures. Each read builds a new Guid.
 */
using System;

namespace QuareVel.UserManagement.Model;

public static class UserManagementMessageIds
{
    public static Guid CategoryId => new Guid("96CF1698-D231-46AE-A96F-4494883CE7B0");

    public static Guid DuplicateLoginName => new Guid("E10C0168-2974-496D-BC19-03B93B0CB96E");

    public static Guid UserProfileIsUndefined => new Guid("2FBDDAC0-ECC4-4B51-A7FD-FA48CC6FF214");

    public static Guid AutoLoginUserDeactivation => new Guid("FAD10F7A-6AED-4B55-B842-809A5D616EDF");

    public static Guid AutoLoginUserDeletion => new Guid("B586B818-3636-42F7-B5B0-AE626FA3A776");

    public static Guid UserProfileNotExisting => new Guid("9EF69C3A-1712-4147-A7FA-22E04287050F");

    /// <summary>
    /// Two separate ids let the simple and complex password rules be reported apart.
    /// </summary>
    public static Guid PasswordComplexityFailureSimpleRule => new Guid("E88D82CF-C2D9-4F44-A573-93D29B2BCC01");

    public static Guid PasswordComplexityFailureComplexRule => new Guid("B91440C3-9CA1-42E1-9FA8-D0902C9999E9");

    public static Guid ConcurrencyFailure => new Guid("10B858B7-7FFE-43AE-8AC4-5EAB5DCA6B83");

    /// <summary>
    /// Load, save and delete failures in the data store each get their own id, separate from the
    /// configuration save failures further down.
    /// </summary>
    public static Guid DataStoreLoadFailure => new Guid("4EC4B895-46F6-4CC3-BE11-95ECF5B90039");

    public static Guid DataStoreSaveFailure => new Guid("F3A32398-C434-4490-9A7A-49583400A61B");

    public static Guid DataStoreDeleteFailure => new Guid("290E13D5-CF5B-4FE3-9EEE-5318FDB215F6");

    /// <summary>
    /// This id is distinct from DataStoreDeleteFailure, so a rejected request and a store failure
    /// can be told apart.
    /// </summary>
    public static Guid DeleteRequestRejectedProtectedSystemAccount => new Guid("90F62658-6C83-4D40-9413-2AA14DF8883D");

    public static Guid DataStoreFailureSaveSystemConfiguration => new Guid("C49DFB75-2DF0-429C-BFC7-8CD456568502");

    public static Guid FailureSaveSystemConfiguration => new Guid("066FB238-18FF-4FC5-9FBC-3B13BD3485DC");

    public static Guid FailureWhileEvaluatingUpdateUsers => new Guid("7327AEAE-4D23-4E0D-861F-3923196B84F7");
}
