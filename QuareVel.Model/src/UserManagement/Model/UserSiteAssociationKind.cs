/*
 * Two-valued user-site association flag; the enum's default value, zero, means No.
 */
namespace QuareVel.UserManagement.Model
{
    public enum UserSiteAssociationKind
    {
        No = 0,
        Yes = 1,
    }
}
