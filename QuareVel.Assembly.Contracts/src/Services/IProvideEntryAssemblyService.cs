using System.Reflection;

namespace QuareVel.Assembly.Contracts.Services;
/// <summary>
/// Provides access to the entry assembly.
/// </summary>
public interface IProvideEntryAssemblyService
{
	/// <summary>
	/// Gets the entry assembly of the application.
	/// </summary>
	/// <returns>The entry assembly.</returns>
	System.Reflection.Assembly Get();
}
