/*
 * Names password complexity levels; the members take the default values 0 to 3 in the order they
 * are declared.
 */
namespace QuareVel.UserManagement.Model;

public enum PasswordComplexity
{
  None,
  Simple,
  Complex,
  Medium
}
