using System.Reflection;

namespace QuareVel.Assembly.Contracts.Services;

/// <summary>
///     Defines a method to load a resource of type T from an assembly.
/// </summary>
/// <typeparam name="T">The type of the resource to be loaded.</typeparam>
public interface ILoadResourceFromAssemblyService<out T>
{
	/// <summary>
	///     Loads a resource of type T from the specified assembly.
	/// </summary>
	/// <param name="assembly">The assembly from which to load the resource.</param>
	/// <param name="resourceName">The name of the resource to load.</param>
	/// <returns>The loaded resource of type T.</returns>
	T Load(System.Reflection.Assembly assembly, string resourceName);
}
