using QuareVel.IoC.Contracts.Services;
using QuareVel.Crc.Contracts;
using QuareVel.Crc.Services;

namespace QuareVel.Crc;

/// <summary>
/// Provides the dependency registration for this library.
/// </summary>
public static class DependencyRegistrationCrc
{
	/// <summary>
	/// Registers all services from this library, being available in other assemblies.
	/// </summary>
	/// <param name="typeRegistrationService">The type registration service for registering the service types.</param>
	public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
	{
		// Fails before any registration so that a null service never leaves the container half
		// registered.
		if (typeRegistrationService == null)
		{
			throw new ArgumentNullException(nameof(typeRegistrationService));
		}

		// Both services use a lifetime scope, so each scope gets its own instance of each.
		typeRegistrationService.TryRegisterTypeAsLifetimeScope<IComputeCrc8CheckSumService, Crc8CheckSumService>();
		// The 16-bit service is registered here too, so callers need only this one entry point.
		typeRegistrationService.TryRegisterTypeAsLifetimeScope<IComputeCrc16ChecksumService, Crc16ChecksumService>();
	}
}
