/*
 * Reports the outcome of an authentication attempt: general failures take 0 to 2, a bad user or
 * password and a locked account take 10 and 11, and success takes 100.
 */
namespace QuareVel.UserManagement.Model.Authentication;

public enum AuthenticationResult
{
  Failure = 0,
  FailureDataStoreConnectionProblem = 1,
  FailureUserAccountCorrupt = 2,
  BadUserOrPassword = 10,
  UserAccountIsLocked = 11,
  Successfully = 100
}
