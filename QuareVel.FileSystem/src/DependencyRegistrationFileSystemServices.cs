/*
 * Binds the three file-system contracts to their implementations in this assembly, so a container
 * can supply the operations, loading and saving services; the loading service receives the
 * operations service through its constructor.
 */
using QuareVel.FileSystem.Services;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.FileSystem.Contracts;
using QuareVel.Infrastructure.IoC.Contracts.Services;
using System;

namespace QuareVel.FileSystem
{
    public static class DependencyRegistrationFileSystemServices
    {
        public static void Register([NotNull] ITypeRegistrationService typeRegistrationService)
        {
            // A null registration service fails at once, before any contract is registered.
            if (typeRegistrationService == null)
                throw new ArgumentNullException(nameof(typeRegistrationService));

            typeRegistrationService.TryRegisterTypeAsPerDependency<IProvideFileSystemOperationsService, FileSystemOperationService>();

            typeRegistrationService.TryRegisterTypeAsPerDependency<ILoadFileContentService, LoadFileContentService>();

            typeRegistrationService.TryRegisterTypeAsPerDependency<ISaveFileContentService, SaveFileContentService>();
        }
    }
}
