using System.Collections.Generic;
using System.Reflection;

namespace QuareVel.Assembly.Contracts.Services;

/// <summary>
///     Defines a method to load a resource of type T from an assembly.
/// </summary>
/// <typeparam name="T">The type of the resource to be loaded.</typeparam>
public interface ILoadMultipleResourceFromAssemblyService<out T>
{
	/// <summary>
	///     Loads a resource of type T from the specified assembly.
	/// </summary>
	/// <param name="assembly">The assembly from which to load the resource.</param>
	/// <param name="resourceNames">The names of the resources to load.</param>
	/// <returns>The loaded resource of type T.</returns>
	T Load(System.Reflection.Assembly assembly, IEnumerable<string> resourceNames);
}
