/*
 * Registers the Windows Forms image provider and save-as dialog service with a type registration
 * service, each as a lifetime-scoped mapping from its contract interface to its concrete class;
 * callers must pass a non-null registration service.
 */
using System;
using JetBrains.Annotations;
using QuareVel.IoC.Contracts.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.Dialogs;
using QuareVel.UserInterface.Contracts.Gui.Services.Images;
using QuareVel.UserInterface.WindowsForms.Gui.Services;
using QuareVel.UserInterface.WindowsForms.Gui.Services.Dialogs;

namespace QuareVel.UserInterface.WindowsForms
{
    [PublicAPI]
    public class DependencyRegistrationUserInterfaceWindowsForms
    {
        public static void RegisterFileDialogDependencies([NotNull] ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Only the System.Drawing.Image form of the image contract is registered here.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideImageService<System.Drawing.Image>, ImageProviderService>(null, null);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideFileSaveAsDialogService, FileSaveAsDialogService>();
        }
    }
}
