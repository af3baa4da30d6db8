using QuareVel.Compression.ZLib.Contracts.Services;
using QuareVel.Compression.ZLib.SharpZipLib.Services;
using QuareVel.IoC.Contracts.Services;
using System;

namespace QuareVel.Compression.ZLib.SharpZipLib;

/// <summary>
/// Dependency injection extension methods for registering
/// the zlib compression services off this assembly.
/// </summary>
public static class DependencyRegistrationZlibCompressionServices
{
    /// <summary>
    /// Registers the various types being provided by this
    /// zlib compression/decompression with the service locator.
    /// 
    /// This method is generally called via an assembly's scan
    /// in order to determine if this assembly has any services
    /// it would like to provide.
    /// </summary>
    /// <param name="typeRegistrationService">the registration service to use.</param>
    /// <exception cref="ArgumentNullException">
    /// if <paramref name="typeRegistrationService"/> is null.
    /// </exception>
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
    {
        // The null check runs first, so a null service fails here rather than partway through
        // registration.
        if (typeRegistrationService is null) throw new ArgumentNullException(nameof(typeRegistrationService));
        
        // The TryRegister calls presumably leave an existing registration in place, so an
        // application can supply its own implementation before this scan runs; both services get
        // one instance per lifetime scope.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideZLibCompressionService, ZLibDataCompressionService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideZLibDecompressionService, ZLibDataDecompressionService>();
    }
}
