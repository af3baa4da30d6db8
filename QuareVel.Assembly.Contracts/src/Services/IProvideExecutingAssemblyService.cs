using System.Reflection;

namespace QuareVel.Assembly.Contracts.Services;

/// <summary>
///     Represents a service that provides access to the currently executing assembly.
/// </summary>
public interface IProvideExecutingAssemblyService
{
	/// <summary>
	///     Gets the currently executing assembly.
	/// </summary>
	/// <returns>The currently executing assembly.</returns>
	System.Reflection.Assembly Get();
}
