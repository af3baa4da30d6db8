/*
 * Permission check that answers true for every access permission identifier, so no access is ever
 * denied.
 */
using System;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;

namespace QuareVel.ProfileManagement.Services
{
    public class AlwaysGrantAccessPermissionVerificationService: IVerifyAccessPermissionService
    {
        public bool HasPermission(Guid accessPermissionId)
        {
            return true;
        }
    }
}
