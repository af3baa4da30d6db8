/*
 * Gives a tag a settable name and a settable description string.
 */
namespace QuareVel.TagManagement.Contracts.Model;

public interface IProvideTagContent
{
  string Name { get; set; }
  string Description { get; set; }
}
