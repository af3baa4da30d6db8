using System;
using System.Reflection;
using QuareVel.Assembly.Contracts.Model;

namespace QuareVel.Assembly.Contracts.Services;

/// <summary>
///     Provides methods to retrieve information about an assembly.
/// </summary>
public interface IProvideAssemblyInformationService
{
	/// <summary>
	///     Gets path of the executing assembly.
	/// </summary>
	/// <param name="assembly">The assembly from which to retrieve the path.</param>
	/// <returns>The path of the assembly or null if not available.</returns>
	string? GetAssemblyExecutionPath(System.Reflection.Assembly assembly);

	/// <summary>
	///     Retrieves the title of the executing assembly.
	/// </summary>
	/// <param name="assembly">The assembly from which to retrieve the title.</param>
	/// <returns>The title of the assembly or null if not available.</returns>
	string? GetAssemblyTitle(System.Reflection.Assembly assembly);

	/// <summary>
	///     Retrieves the version of the executing assembly.
	/// </summary>
	/// <param name="assembly">The assembly from which to retrieve the version.</param>
	/// <returns>The version of the assembly or null if not available.</returns>
	string? GetAssemblyVersion(System.Reflection.Assembly assembly);

	/// <summary>
	///     Retrieves the SHA of the assembly.
	/// </summary>
	/// <param name="assembly">The assembly from which to retrieve the SHA.</param>
	/// <returns>The SHA of the assembly or null if not available.</returns>
	string? GetSha(System.Reflection.Assembly assembly);

	/// <summary>
	///     Retrieves the expiration date of the assembly.
	/// </summary>
	/// <param name="assembly">The assembly from which to retrieve the expiration date.</param>
	/// <returns>The expiration date of the assembly or null if not available.</returns>
	DateTime? GetExpirationDate(System.Reflection.Assembly assembly);

	/// <summary>
	///     Retrieves the software release type of the assembly.
	/// </summary>
	/// <param name="assembly">The assembly from which to retrieve the software release type.</param>
	/// <returns>The software release type of the assembly.</returns>
	SoftwareReleaseType GetSoftwareReleaseType(System.Reflection.Assembly assembly);
}
