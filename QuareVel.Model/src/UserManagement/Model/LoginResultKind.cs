/*
 * Lists the outcomes of a login attempt; the enum's default value, zero, means Successful.
 */
namespace QuareVel.UserManagement.Model
{
    public enum LoginResultKind
    {
        Successful = 0,
        WrongPassword = 1,
        UnknownUser = 2,
        UserLocked = 3,
    }
}
