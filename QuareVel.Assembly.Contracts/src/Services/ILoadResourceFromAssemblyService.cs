using System.IO;
using System.Reflection;

namespace QuareVel.Assembly.Contracts.Services;

/// <summary>
///     Defines a method to load a resource from an assembly.
/// </summary>
public interface ILoadResourceFromAssemblyService
{
  /// <summary>
  ///     Loads a resource from the specified assembly.
  /// </summary>
  /// <param name="assembly">The assembly from which to load the resource.</param>
  /// <param name="resourceName">The name of the resource to load.</param>
  /// <returns>A stream containing the loaded resource.</returns>
  Stream Load(System.Reflection.Assembly assembly, string resourceName);
}
