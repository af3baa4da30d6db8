using System;
using QuareVel.Compression.Zip.Contracts.Services;
using QuareVel.Compression.Zip.SharpZipLib.Services;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.Compression.Zip.SharpZipLib;

/// <summary>
/// Registers the password protected ZIP archive services, which are built with SharpZipLib.
/// </summary>
public static class DependencyRegistrationZipSharpZipLibCompressionServices
{
    /// <exception cref="ArgumentNullException">at least one required parameter is null</exception>
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService == null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateEnhancedZipArchiveService, EnhancedZipArchiveCreationService>();
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateEaOZipArchiveService, EaOZipArchiveCreationService>();
    }
}
