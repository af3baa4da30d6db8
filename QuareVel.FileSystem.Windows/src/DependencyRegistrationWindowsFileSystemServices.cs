using QuareVel.FileSystem.Contracts.Services;
using QuareVel.FileSystem.Windows.Services;
using QuareVel.IoC.Contracts.Services;
using System;

namespace QuareVel.FileSystem.Windows
{
  /// <summary>
  /// This static class register all services of the assembly.
  /// </summary>
  public static class DependencyRegistrationWindowsFileSystemServices
  {
    /// <summary>
    /// This method registers all services of the project.
    /// </summary>
    /// <param name="typeRegistrationService">A type registration service.</param>
    /// <exception cref="ArgumentNullException">If typeRegistrationService is null.</exception>
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
    {
      // Checked before any registration so a null service fails at once instead of on the first
      // call.
      if (typeRegistrationService == null)
      {
        throw new ArgumentNullException(nameof(typeRegistrationService));
      }

      // File system services
      typeRegistrationService.TryRegisterTypeAsPerDependency<IProvideFileSystemOperationsService, FileSystemOperationService>();
      // All four services are registered per dependency, so each resolve yields a new instance;
      // none of them holds state beyond its logger.
      typeRegistrationService.TryRegisterTypeAsPerDependency<IProvideFileSystemAccessVerificationService, FileSystemAccessVerificationService>();
      typeRegistrationService.TryRegisterTypeAsPerDependency<ILoadFileContentService, LoadFileContentService>();
      typeRegistrationService.TryRegisterTypeAsPerDependency<ISaveFileContentService, SaveFileContentService>();
    }
  }
}
