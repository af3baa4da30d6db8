/*
 * Tells system, user and single-usage tags apart; the members take the default values 0 to 2.
 */
namespace QuareVel.TagManagement.Model;

public enum TagType
{
  System,
  User,
  SingleUsage
}
